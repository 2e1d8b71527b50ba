/*
 * A message dialog with no data. Close dismisses it as Cancel. The add-on button first closes the
 * dialog, then asks the controller's view, when one exists, to show the add-on manager.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Services;

namespace ZennoRia.CalBlock
{
	/// <summary>
	/// Shown when a zonal calibration block designer is opened without its add-on on the key: says so and
	/// offers the add-on manager.
	/// </summary>
	public class frmCalBlockModuleMessage : Form
	{
		private Label lblMessage;
		private Button cmdAddOns;
		private Button cmdClose;

		public frmCalBlockModuleMessage()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
		}

		private void InitializeComponent()
		{
			lblMessage = new Label();
			cmdAddOns = new Button();
			cmdClose = new Button();
			SuspendLayout();

			lblMessage.Text = "The Zonal Calibration Block Designer needs the Zonal Calibration Block add-on, which is not on the attached hardware key.";
			lblMessage.Location = new Point(12, 12);
			lblMessage.Size = new Size(360, 50);
			cmdAddOns.Text = "Add-on Manager...";
			cmdAddOns.AutoSize = true;
			cmdAddOns.Location = new Point(12, 70);
			cmdAddOns.Click += (o, e) => { Close(); Controller.View?.ShowAddonManager(); };
			cmdClose.Text = "Close";
			cmdClose.DialogResult = DialogResult.Cancel;
			cmdClose.Location = new Point(297, 70);

			CancelButton = cmdClose;
			Text = "Zonal Calibration Block Designer";
			ClientSize = new Size(384, 106);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(lblMessage);
			Controls.Add(cmdAddOns);
			Controls.Add(cmdClose);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
