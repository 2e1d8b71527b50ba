/*
 * Lists every beamset of every phased-array probe in the document and shows the given OnScale
 * settings object in a property grid. It then runs OnScaleModelCreator's check and build for the
 * selected beamset on the current piece. Build runs the check first and stops, showing the
 * message, when the beamset cannot be simulated. Otherwise it asks for a folder, remembers that
 * folder in the registry and writes the model files, which are named after the beamset.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI.Services;
using ZennoRia.PA;

namespace ZennoRia.Modules.OnScale
{
	/// <summary>
	/// Tools > OnScale: picks a phased-array beamset, edits the workspace's OnScale settings,
	/// checks that the beamset can be simulated and writes the OnScale model (.jfp and its
	/// variables file) into a folder.
	/// </summary>
	public class frmOnScale : Form
	{
		private readonly OnScaleSettings _settings;
		private ComboBox cboBeamset;
		private PropertyGrid gridSettings;
		private Label lblCheck;
		private Button cmdCheck;
		private Button cmdBuild;
		private Button cmdClose;
		private FlowLayoutPanel panelButtons;

		public frmOnScale(OnScaleSettings settings)
		{
			_settings = settings;
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
			foreach (PAProbe probe in Controller.Document.PAProbes)
				foreach (PABeamset beamset in probe.Beamsets)
					cboBeamset.Items.Add(new BeamsetItem(probe, beamset));
			if (cboBeamset.Items.Count > 0)
				cboBeamset.SelectedIndex = 0;
			// The grid edits the caller's settings object itself, not a copy, so every edit takes
			// effect immediately, with no OK or Cancel step.
			gridSettings.SelectedObject = _settings;
			UpdateButtons();
		}

		private class BeamsetItem
		{
			public readonly PAProbe Probe;
			public readonly PABeamset Beamset;

			public BeamsetItem(PAProbe probe, PABeamset beamset)
			{
				Probe = probe;
				Beamset = beamset;
			}

			public override string ToString()
			{
				return Probe.Name + " - " + Beamset.Label;
			}
		}

		private PABeamset SelectedBeamset
		{
			get { return (cboBeamset.SelectedItem as BeamsetItem)?.Beamset; }
		}

		private void InitializeComponent()
		{
			cboBeamset = new ComboBox();
			gridSettings = new PropertyGrid();
			lblCheck = new Label();
			cmdCheck = new Button();
			cmdBuild = new Button();
			cmdClose = new Button();
			panelButtons = new FlowLayoutPanel();
			SuspendLayout();

			cboBeamset.Dock = DockStyle.Top;
			cboBeamset.DropDownStyle = ComboBoxStyle.DropDownList;
			cboBeamset.SelectedIndexChanged += (o, e) => { lblCheck.Text = ""; UpdateButtons(); };
			gridSettings.Dock = DockStyle.Fill;
			gridSettings.ToolbarVisible = false;
			lblCheck.Dock = DockStyle.Bottom;
			lblCheck.Height = 40;

			cmdCheck.Text = "Check";
			cmdCheck.Click += cmdCheck_Click;
			cmdBuild.Text = "Build Model...";
			cmdBuild.AutoSize = true;
			cmdBuild.Click += cmdBuild_Click;
			cmdClose.Text = "Close";
			cmdClose.DialogResult = DialogResult.Cancel;
			panelButtons.FlowDirection = FlowDirection.RightToLeft;
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Height = 34;
			panelButtons.Controls.Add(cmdClose);
			panelButtons.Controls.Add(cmdBuild);
			panelButtons.Controls.Add(cmdCheck);

			CancelButton = cmdClose;
			Text = "OnScale";
			ClientSize = new Size(440, 520);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(gridSettings);
			Controls.Add(cboBeamset);
			Controls.Add(lblCheck);
			Controls.Add(panelButtons);
			ResumeLayout(false);
		}

		private void UpdateButtons()
		{
			// Both buttons need a selected beamset; if the document has no phased-array beamsets,
			// the combo stays empty and both buttons stay disabled.
			cmdCheck.Enabled = cmdBuild.Enabled = SelectedBeamset != null;
		}

		private bool CheckModel()
		{
			var result = OnScaleModelCreator.CheckModel(_settings, SelectedBeamset, Controller.Document.CurrentPiece);
			lblCheck.Text = result.canSim ? "The beamset can be simulated." : result.message;
			return result.canSim;
		}

		private void cmdCheck_Click(object sender, EventArgs e)
		{
			CheckModel();
		}

		private void cmdBuild_Click(object sender, EventArgs e)
		{
			if (!CheckModel())
				return;
			using (var dlg = new FolderBrowserDialog())
			{
				dlg.Description = "Folder for the OnScale model";
				dlg.SelectedPath = sytarexRegistry.AppSetting.Load("OnScaleFolder", Controller.DataPath ?? "");
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				sytarexRegistry.AppSetting.Save("OnScaleFolder", dlg.SelectedPath);
				// Characters not allowed in file names are dropped, and the remaining pieces are
				// joined with underscores; for example, a label "A/B" becomes "A_B".
				string name = string.Join("_", SelectedBeamset.Label.Split(Path.GetInvalidFileNameChars()));
				OnScaleModelCreator.BuildCurrentModel(SelectedBeamset, Controller.Document.CurrentPiece, dlg.SelectedPath,
					name + ".jfp", name + ".csv", _settings);
				Controller.Document.Changed = true;
				lblCheck.Text = "The model was written to " + dlg.SelectedPath + ".";
			}
		}
	}
}
