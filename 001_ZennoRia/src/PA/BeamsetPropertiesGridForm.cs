using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Services;
using ZennoRia.UTObjects.PhasedArray;

namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a beamset type that has no form of its own design: the beamset's
	/// settings in a property grid, with focal law export. Like frmBSLinear2 it is kept by the
	/// beamset and hidden when closed.
	/// </summary>
	public class BeamsetPropertiesGridForm : Form, IBeamForm
	{
		private IContainer components = null;
		private ToolStrip toolbar;
		private ToolStripButton cmdExportFocalLaw;
		private PropertyGrid gridProperties;
		private PABeamset _beamset;

		public BeamsetPropertiesGridForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			components = new Container();
			toolbar = new ToolStrip();
			cmdExportFocalLaw = new ToolStripButton();
			gridProperties = new PropertyGrid();
			SuspendLayout();

			cmdExportFocalLaw.Text = "Export Focal Laws...";
			cmdExportFocalLaw.Click += (o, e) => Beamset.SaveFocalLaw();
			toolbar.Items.Add(cmdExportFocalLaw);
			toolbar.Dock = DockStyle.Top;
			gridProperties.Dock = DockStyle.Fill;
			gridProperties.ToolbarVisible = false;
			gridProperties.PropertyValueChanged += (o, e) => RequestRender();

			ClientSize = new Size(360, 520);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Controls.Add(gridProperties);
			Controls.Add(toolbar);
			FormClosing += BeamsetPropertiesGridForm_FormClosing;
			ResumeLayout(false);
			PerformLayout();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			StaticLocalization.LocalizeControls(this, null);
			StaticLocalization.LocalizeComponents(components);
			LoadBeamsetProperties();
		}

		public PABeamset Beamset
		{
			get { return _beamset; }
			set
			{
				_beamset = value;
				gridProperties.SelectedObject = _beamset;
			}
		}

		private void BeamsetPropertiesGridForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!this.Disposing)
				Controller.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters", Beamset.Label), null);
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
				Controller.Focus();
			}
		}

		public void RequestRender()
		{
			Controller.RequestRender();
			UpdateCalculatedProperties();
		}

		public void LoadBeamsetProperties()
		{
			gridProperties.Refresh();
		}

		public void SaveBeamsetProperties()
		{
		}

		public void UpdateCalculatedProperties()
		{
			gridProperties.Refresh();
		}

		public void UpdateParameterBounds()
		{
			Beamset.FitToTransducer();
			LoadBeamsetProperties();
		}

		public void UpdateReadoutUnits()
		{
			gridProperties.Refresh();
		}

		public void UpdateReadoutUnits(Control Parent)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
