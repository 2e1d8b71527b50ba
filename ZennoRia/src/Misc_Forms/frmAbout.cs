using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
	/// <summary>
	/// Help > About: product, version, company and copyright, and the hardware key in use.
	/// </summary>
	public class frmAbout : Form
	{
		private Label lblProduct;
		private Label lblDetails;
		private Button cmdOK;

		public frmAbout()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
		}

		private void InitializeComponent()
		{
			lblProduct = new Label();
			lblDetails = new Label();
			cmdOK = new Button();
			SuspendLayout();

			lblProduct.Font = new Font("Tahoma", 14F, FontStyle.Bold);
			lblProduct.Location = new Point(12, 12);
			lblProduct.Size = new Size(380, 30);
			lblProduct.Text = sytarexRegistry.ProductName;

			var copyright = typeof(frmAbout).Assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? "";
			lblDetails.Location = new Point(12, 48);
			lblDetails.Size = new Size(380, 90);
			lblDetails.Text = "Version " + sytarexRegistry.ProductVersion + Environment.NewLine
				+ sytarexRegistry.CompanyName + Environment.NewLine
				+ copyright + Environment.NewLine
				+ "HASP # : " + HASP.HASPService.KeyID;

			cmdOK.Text = "OK";
			cmdOK.DialogResult = DialogResult.OK;
			cmdOK.Location = new Point(317, 145);

			AcceptButton = cmdOK;
			CancelButton = cmdOK;
			Text = "About";
			ClientSize = new Size(404, 180);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(lblProduct);
			Controls.Add(lblDetails);
			Controls.Add(cmdOK);
			ResumeLayout(false);
		}
	}
}
