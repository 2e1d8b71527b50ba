/*
 * A fixed message dialog whose Add-on Manager button closes the dialog first and then asks the
 * main view, if there is one, to open the add-on manager.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
	/// <summary>
	/// Shown when a ZONAL feature is used without the ZONAL add-on on the key: says so and
	/// offers the add-on manager.
	/// </summary>
	public class frmZonal : Form
	{
		private Label lblMessage;
		private Button cmdAddOns;
		private Button cmdClose;

		public frmZonal()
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

			lblMessage.Text = "This feature needs the ZONAL add-on, which is not on the attached hardware key.";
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
			Text = "ZONAL";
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
