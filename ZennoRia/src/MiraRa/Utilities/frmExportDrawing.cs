/*
 * Shows two spin boxes preloaded with the last saved size, or 1600 by 1200 when none is saved. OK
 * saves both values back and Cancel saves nothing; the caller reads ExportWidth and ExportHeight
 * afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace MiraRa.Utilities
{
	/// <summary>
	/// The pixel size of an exported drawing image (File > Export > Export Drawing). The last
	/// size is remembered.
	/// </summary>
	public class frmExportDrawing : Form
	{
		private NumericUpDown valWidth;
		private NumericUpDown valHeight;
		private Button cmdOK;
		private Button cmdCancel;

		public frmExportDrawing()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
			// NumericUpDown throws on a value outside its 16..20000 range, so a stored value is
			// clamped first; for example, 50000 becomes 20000.
			valWidth.Value = Math.Max(valWidth.Minimum, Math.Min(valWidth.Maximum, sytarexRegistry.AppSetting.LoadInt("ExportWidth", 1600)));
			valHeight.Value = Math.Max(valHeight.Minimum, Math.Min(valHeight.Maximum, sytarexRegistry.AppSetting.LoadInt("ExportHeight", 1200)));
		}

		public int ExportWidth
		{
			get { return (int)valWidth.Value; }
		}

		public int ExportHeight
		{
			get { return (int)valHeight.Value; }
		}

		private void InitializeComponent()
		{
			valWidth = new NumericUpDown() { Minimum = 16, Maximum = 20000, Location = new Point(80, 12), Width = 90 };
			valHeight = new NumericUpDown() { Minimum = 16, Maximum = 20000, Location = new Point(80, 40), Width = 90 };
			cmdOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(14, 74) };
			cmdOK.Click += (o, e) =>
			{
				sytarexRegistry.AppSetting.SaveInt("ExportWidth", ExportWidth);
				sytarexRegistry.AppSetting.SaveInt("ExportHeight", ExportHeight);
			};
			cmdCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(95, 74) };
			SuspendLayout();
			Controls.Add(new Label() { Text = "Width", AutoSize = true, Location = new Point(12, 14) });
			Controls.Add(new Label() { Text = "Height", AutoSize = true, Location = new Point(12, 42) });
			Controls.Add(valWidth);
			Controls.Add(valHeight);
			Controls.Add(cmdOK);
			Controls.Add(cmdCancel);
			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			Text = "Export Drawing";
			ClientSize = new Size(184, 110);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
