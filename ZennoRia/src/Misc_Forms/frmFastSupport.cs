/*
 * Collects a problem description and hands a mail to the system's mail program through a mailto
 * link. The body is the typed text, then product, version and hardware key ID, and the workspace
 * XML when the box is checked. The dialog closes only if starting the link succeeds; otherwise the
 * error is reported and it stays open.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
	/// <summary>
	/// Help > Fast Support: writes a message to support with the program version and the current
	/// workspace attached as text, and opens it in the mail program.
	/// </summary>
	public class frmFastSupport : Form
	{
		private const string SupportAddress = "support@vendor.example";

		private Label lblInfo;
		private TextBox txtMessage;
		private CheckBox chkAttachWorkspace;
		private Button cmdSend;
		private Button cmdCancel;

		public frmFastSupport()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
		}

		private void InitializeComponent()
		{
			lblInfo = new Label();
			txtMessage = new TextBox();
			chkAttachWorkspace = new CheckBox();
			cmdSend = new Button();
			cmdCancel = new Button();
			SuspendLayout();

			lblInfo.Text = "Describe the problem. The message goes to " + SupportAddress + ".";
			lblInfo.Location = new Point(12, 9);
			lblInfo.Size = new Size(420, 20);
			txtMessage.Multiline = true;
			txtMessage.ScrollBars = ScrollBars.Vertical;
			txtMessage.Location = new Point(12, 32);
			txtMessage.Size = new Size(420, 180);
			chkAttachWorkspace.Text = "Attach the current workspace";
			chkAttachWorkspace.Checked = true;
			chkAttachWorkspace.AutoSize = true;
			chkAttachWorkspace.Location = new Point(12, 222);
			cmdSend.Text = "Send";
			cmdSend.Location = new Point(276, 218);
			cmdSend.Click += cmdSend_Click;
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(357, 218);

			CancelButton = cmdCancel;
			Text = "Fast Support";
			ClientSize = new Size(444, 254);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(lblInfo);
			Controls.Add(txtMessage);
			Controls.Add(chkAttachWorkspace);
			Controls.Add(cmdSend);
			Controls.Add(cmdCancel);
			ResumeLayout(false);
			PerformLayout();
		}

		private void cmdSend_Click(object sender, EventArgs e)
		{
			string body = txtMessage.Text + Environment.NewLine + Environment.NewLine
				+ sytarexRegistry.ProductName + " " + sytarexRegistry.ProductVersion + ", HASP # " + HASP.HASPService.KeyID;
			if (chkAttachWorkspace.Checked)
				body += Environment.NewLine + Environment.NewLine + Controller.Document.WorkspaceXML;
			try
			{
				// Subject and body are percent-encoded so spaces, line breaks and XML characters
				// survive in the link; UseShellExecute lets the shell pick the handler.
				Process.Start(new ProcessStartInfo("mailto:" + SupportAddress
					+ "?subject=" + Uri.EscapeDataString(sytarexRegistry.ProductName + " support")
					+ "&body=" + Uri.EscapeDataString(body)) { UseShellExecute = true });
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Controller.HandleException("Unable to start the mail program.", ex, true);
			}
		}
	}
}
