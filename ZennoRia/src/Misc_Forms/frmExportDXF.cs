/*
 * Offers five export check boxes as public fields, which the caller reads after the dialog closes.
 * The constructor fills them from app settings, with Swap X and Y off and the rest on when nothing
 * is stored. OK writes them back, so each opening starts from the last accepted choices.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
	/// <summary>
	/// What File > Export > Simplified DXF writes: piece, annotations, probes, with X and Y
	/// swapped or simplified geometry. The choices are remembered.
	/// </summary>
	public class frmExportDXF : Form
	{
		public CheckBox ExportPiece;
		public CheckBox ExportAnnotations;
		public CheckBox ExportProbes;
		public CheckBox SwapXY;
		public CheckBox SimplifiedGeometry;
		private Button cmdOK;
		private Button cmdCancel;

		public frmExportDXF()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
			ExportPiece.Checked = sytarexRegistry.AppSetting.LoadBool("DXFExportPiece", true);
			ExportAnnotations.Checked = sytarexRegistry.AppSetting.LoadBool("DXFExportAnnotations", true);
			ExportProbes.Checked = sytarexRegistry.AppSetting.LoadBool("DXFExportProbes", true);
			SwapXY.Checked = sytarexRegistry.AppSetting.LoadBool("DXFSwapXY", false);
			SimplifiedGeometry.Checked = sytarexRegistry.AppSetting.LoadBool("DXFSimplifiedGeometry", true);
		}

		/// <summary>
		/// Creates an auto-sized check box at the left margin, top pixels down, and adds it to the
		/// form; the geometry options sit after a wider gap.
		/// </summary>
		private CheckBox AddCheckBox(string text, int top)
		{
			var box = new CheckBox() { Text = text, AutoSize = true, Location = new Point(12, top) };
			Controls.Add(box);
			return box;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			ExportPiece = AddCheckBox("Piece", 12);
			ExportAnnotations = AddCheckBox("Annotations", 36);
			ExportProbes = AddCheckBox("Probes", 60);
			SwapXY = AddCheckBox("Swap X and Y", 92);
			SimplifiedGeometry = AddCheckBox("Simplified geometry", 116);
			cmdOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(52, 148) };
			cmdOK.Click += cmdOK_Click;
			cmdCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(133, 148) };
			Controls.Add(cmdOK);
			Controls.Add(cmdCancel);
			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			Text = "Export DXF";
			ClientSize = new Size(220, 184);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Runs only for OK, by click or Enter; Cancel skips it, so changed boxes are not
		/// remembered.
		/// </summary>
		private void cmdOK_Click(object sender, EventArgs e)
		{
			sytarexRegistry.AppSetting.SaveBool("DXFExportPiece", ExportPiece.Checked);
			sytarexRegistry.AppSetting.SaveBool("DXFExportAnnotations", ExportAnnotations.Checked);
			sytarexRegistry.AppSetting.SaveBool("DXFExportProbes", ExportProbes.Checked);
			sytarexRegistry.AppSetting.SaveBool("DXFSwapXY", SwapXY.Checked);
			sytarexRegistry.AppSetting.SaveBool("DXFSimplifiedGeometry", SimplifiedGeometry.Checked);
		}
	}
}
