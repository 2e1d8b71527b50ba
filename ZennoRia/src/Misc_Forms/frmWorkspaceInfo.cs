/*
 * Lets the user edit a workspace's information on a clone, so Cancel leaves the original
 * untouched. Setting DrawingInfo clones the value and binds the clone to the property grid and the
 * logo preview. The logo buttons change only the clone, and OK copies the clone back with CopyFrom
 * and sets Changed. DrawingInfo must be set before the logo buttons or OK are used, because they
 * all work on the clone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Services;

namespace ZennoRia
{
	/// <summary>
	/// Edits the workspace's document information (File > Document Info): the title-block and
	/// report fields, the instrument and the company logo. OK copies the edits into DrawingInfo
	/// and sets Changed.
	/// </summary>
	public class frmWorkspaceInfo : Form
	{
		private IContainer components = null;
		private PropertyGrid grid;
		private PictureBox picLogo;
		private Button cmdLogo;
		private Button cmdClearLogo;
		private Button cmdOK;
		private Button cmdCancel;
		private FlowLayoutPanel panelButtons;
		private WorkspaceInformation _drawingInfo;
		private WorkspaceInformation _edit;

		public bool Changed { get; private set; }

		public frmWorkspaceInfo()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
			StaticLocalization.LocalizeComponents(components);
		}

		private void InitializeComponent()
		{
			components = new Container();
			grid = new PropertyGrid();
			picLogo = new PictureBox();
			cmdLogo = new Button();
			cmdClearLogo = new Button();
			cmdOK = new Button();
			cmdCancel = new Button();
			panelButtons = new FlowLayoutPanel();
			SuspendLayout();

			grid.Dock = DockStyle.Fill;
			grid.ToolbarVisible = false;
			grid.PropertySort = PropertySort.Categorized;

			picLogo.Size = new Size(60, 28);
			picLogo.SizeMode = PictureBoxSizeMode.Zoom;
			picLogo.BorderStyle = BorderStyle.FixedSingle;
			cmdLogo.Text = "Logo...";
			cmdLogo.Click += cmdLogo_Click;
			cmdClearLogo.Text = "No Logo";
			cmdClearLogo.Click += (o, e) => { _edit.CompanyLogo.Image = null; picLogo.Image = null; };
			cmdOK.Text = "OK";
			cmdOK.DialogResult = DialogResult.OK;
			cmdOK.Click += cmdOK_Click;
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			panelButtons.FlowDirection = FlowDirection.RightToLeft;
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Height = 36;
			panelButtons.Controls.Add(cmdCancel);
			panelButtons.Controls.Add(cmdOK);
			panelButtons.Controls.Add(cmdClearLogo);
			panelButtons.Controls.Add(cmdLogo);
			panelButtons.Controls.Add(picLogo);

			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			Text = "Document Information";
			ClientSize = new Size(460, 480);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(grid);
			Controls.Add(panelButtons);
			ResumeLayout(false);
		}

		/// <summary>
		/// The information edited; the form works on a copy until OK.
		/// </summary>
		public WorkspaceInformation DrawingInfo
		{
			get { return _drawingInfo; }
			set
			{
				_drawingInfo = value;
				_edit = value.Clone();
				grid.SelectedObject = _edit;
				picLogo.Image = _edit.CompanyLogo.Image;
			}
		}

		/// <summary>
		/// In trial mode the information can be read but not changed.
		/// </summary>
		public void UpdateTrialMode()
		{
			// Disabling OK means its click handler cannot run, so CopyFrom never runs in trial
			// mode and Cancel is the only way to close.
			grid.Enabled = !Controller.TrialMode;
			cmdLogo.Enabled = !Controller.TrialMode;
			cmdClearLogo.Enabled = !Controller.TrialMode;
			cmdOK.Enabled = !Controller.TrialMode;
		}

		private void cmdLogo_Click(object sender, EventArgs e)
		{
			using (var dlg = new OpenFileDialog())
			{
				dlg.Title = "Company Logo";
				dlg.Filter = "Images (*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				// The loaded image is copied into a new Bitmap and then disposed, so the picked
				// file is not held locked by the image.
				using (var image = Image.FromFile(dlg.FileName))
					_edit.CompanyLogo.Image = new Bitmap(image);
				picLogo.Image = _edit.CompanyLogo.Image;
			}
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			// This runs before the dialog closes, because cmdOK's DialogResult closes the form
			// only after the click handler has run.
			_drawingInfo.CopyFrom(_edit);
			Changed = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
