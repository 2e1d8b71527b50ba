/*
 * Shows a modal report for an unhandled exception and can send it to support. ShowException stores
 * the exception in the static LastException, fills the message and details text, and opens the
 * form. The button handlers and report builders read LastException back, so it must be set before
 * they run. Sending goes through SendToSupport, which switches the form into a sending state,
 * builds the report from the user's input and LastException, and posts it to a web API, ignoring
 * failures of the post itself. The details box is shown and hidden by resizing the form around it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

using SYTAREX.Services;
using SYTAREX.UI.HTML;
using SYTAREX.UI.Popups;

namespace SYTAREX.UI.Dialogs
{


	public class ErrorMessage : Form
	{

		public enum SendErrorBy
		{
			Outlook,
			SMTP
		}

		private readonly string PangeaWebApiUri =
			"https://telemetry.vendor.example";

		private SendErrorBy SendErrorTransport = SendErrorBy.SMTP;

		/// <summary>
		/// Registry key holding the auto-send flag and the stored name, e-mail and phone that the
		/// Continue button uses.
		/// </summary>
		private const string rootKey = @"HKEY_CURRENT_USER\Software\Error\";

        private string _strSupportEMail = "support@vendor.example";

		private const string SUPPORT_EMAIL = "support@vendor.example";

		/// <summary>
		/// Width shared by the expanded and collapsed layouts.
		/// </summary>
		private const int WIDTH = 600;

		/// <summary>
		/// Set by ShowException and read by the text property, the report builders and the button
		/// handlers; those that use its members need it non-null.
		/// </summary>
		public static Exception LastException;

		public static string LastExceptionText
		{
			get
			{
				if (LastException == null)
				{
					return "";
				}

				return string.Format("{0}\n{1}", LastException.Message,
					LastException.StackTrace);
			}
		}

		public static void ShowException(Exception exception, string Details = "",
			string SupportEMail = SUPPORT_EMAIL)
		{
			LastException = exception;
			// Each pass turns three consecutive line breaks into two, so a run of four becomes
			// three and then two; longer runs can keep more than two.
			Details = Details.Replace("\r\n\r\n\r\n", "\r\n\r\n");
			Details = Details.Replace("\r\n\r\n\r\n", "\r\n\r\n");

			using (var dt = new ErrorMessage())
			{
				dt.cmdCopyException.Visible = Debugger.IsAttached;
				dt._strSupportEMail = SupportEMail;
				dt.lblMessage.Text = string.Format(
					"An unhandled exception has occured.  {0} will attempt to continue. \n\n{1}",
					sytarexRegistry.ProductName, exception.Message);

				// When extra details are given, they follow the full exception text after two
				// blank lines.
				if (Details.Length > 0)
					dt.txtDetails.Text = string.Format("{0}\r\n\r\n\r\n{1}", exception.ToString(), Details);
				else
					dt.txtDetails.Text = exception.ToString();

				dt.HideDetails();
				dt.ShowDialog();
			}
		}

		public ErrorMessage()
		{
			InitializeComponent();

			HideDetails();


			Text = $@"{sytarexRegistry.ProductName} Error";
		}

		private void ShowDetails()
		{
			txtDetails.Visible = true;
			cmdCopyException.Visible = true;
			Size = new Size(WIDTH, 512);
		}

		private void HideDetails()
		{
			txtDetails.Visible = false;
			cmdCopyException.Visible = false;
			// Shrinks the form so the client area ends 6 pixels below the top of the hidden
			// details box. With Top at 198, the client height becomes 204, plus the frame height
			// taken as Height minus the client height.
			Size = new Size(WIDTH, txtDetails.Top + (Height - ClientRectangle.Height) + 6);
		}

		private void cmdDetails_Click(object sender, EventArgs e)
		{
			if (txtDetails.Visible)
				HideDetails();
			else
				ShowDetails();
		}

		/// <summary>
		/// When ErrorAutoSend reads as true, the report is sent without asking, using the name,
		/// e-mail and phone stored in the registry. Any exception is shown in a message box, and
		/// the form closes either way.
		/// </summary>
		private void cmdOK_Click(object sender, EventArgs e)
		{
			if (SafeDataCaster.ToBool(
				Registry.GetValue(rootKey, "ErrorAutoSend", false as object), false))
				try
				{
					SendToSupport("",
						Registry.GetValue(rootKey, "ErrorUserName", "") as string
						, Registry.GetValue(rootKey, "ErrorUserEMail", "") as string
						, Registry.GetValue(rootKey, "ErrorUserPhone", "") as string);
				}
				catch
				{
					MessageBox.Show("Unable to send email to support");
				}

			Close();
		}

		private void cmdEMail_Click(object sender, EventArgs e)
		{
			// The Outlook path opens a pre-filled mail and leaves the form open. The other path
			// asks for steps and contact details and closes the form whether or not they were
			// confirmed.
			if (SendErrorTransport == SendErrorBy.Outlook)
			{
				OutlookHelper.NewEMail(_strSupportEMail, $@"{sytarexRegistry.ProductName} Support",
				string.Format(
				"Please provide a list of steps that the support team could use to reproduce this error:\n\n\n{0}\n\n{1}",
				LastException.Message, txtDetails.Text));
				return;
			}
			using (var dt = new ErrorUserInput())
			{
				if (dt.ShowDialog() == DialogResult.OK)
				{
					HideDetails();

					lblMessage.Text = @"Sending error details to support...

Thank you for helping us to improve our software!";
					lblMessage2.Visible = false;
					Height = img.Top + img.Bottom + (Height - ClientSize.Height);

					// Only WebException is caught here, so other failures from building or sending
					// the report propagate.
					try
					{
						SendToSupport(dt.txtSteps.Text, dt.txtName.Text, dt.txtEMail.Text,
							dt.txtPhone.Text);
					}
					catch (System.Net.WebException)
					{
						MessageBox.Show("Unable to send email to support");
					}
				}
				
			}

				Close();
		}

		/// <summary>
		/// Builds an HTML report: the product name and version, and a contact table. Then the
		/// exception type and message, and one ordered-list item per line of Steps. Then the
		/// details text, with line breaks turned into br tags and three section headings
		/// highlighted. Last, a table of the user name and selected Win32_OperatingSystem
		/// properties.
		/// </summary>
		public HTMLBuilder BuildHTML(string Steps = "", string UserName = "",
			string UserEMail = "", string UserPhone = "")
		{
			var sbHTML = new HTMLBuilder();

			sbHTML.HTMLStart("Error Report");

			sbHTML.P("",
				"<font size=\"3\" color=\"#000080\"><b>{0} {1}</b></font><br/>",
				sytarexRegistry.ProductName, sytarexRegistry.ProductVersion);

			sbHTML.P("", "<br><font size=\"3\" color=\"#000080\"><b>From:</b></font>");

			sbHTML.Table();

			sbHTML.TableRow();
			sbHTML.TableCell("align=\"right\" ",
				"<font size=\"2\" color=\"#505050\">Name : </font>");
			sbHTML.TableCell("",
				"<font size=\"2\" color=\"#505050\"><b>{0}</b></font>", UserName);
			sbHTML.TableRow_();

			sbHTML.TableRow();
			sbHTML.TableCell("align=\"right\" ",
				"<font size=\"2\" color=\"#505050\">eMail : </font>");
			sbHTML.TableCell("",
				"<font size=\"2\" color=\"#505050\"><b>{0}</b></font>", UserEMail);
			sbHTML.TableRow_();

			sbHTML.TableRow();
			sbHTML.TableCell("align=\"right\" ",
				"<font size=\"2\" color=\"#505050\">Phone : </font>");
			sbHTML.TableCell("",
				"<font size=\"2\" color=\"#505050\"><b>{0}</b></font>", UserPhone);
			sbHTML.TableRow_();
			sbHTML.Table_();

			sbHTML.P("", "<br><font size=\"3\" color=\"#000080\"><b>Error:</b></font>");
			sbHTML.P("",
				"<font color=\"#505050\"><b>{0}</b> - {1}</font>", LastException.GetType(),
				LastException.Message);

			sbHTML.P("", "<br><font size=\"3\" color=\"#000080\"><b>Steps to reproduce:</b></font>");

			sbHTML.ListOrdered();
			// Splitting on newline means an empty Steps still produces one empty list item.
			foreach (var line in Steps.Split('\n'))
				sbHTML.ListItem("<font color=\"#505050\">{0}</font>", line);

			sbHTML.ListOrdered_();

			var sOut = txtDetails.Text.Replace("\n", "<br>");
			sOut = sOut.Replace("Connection:",
				"<font size=\"3\" color=\"#000080\"><b>Connection:</b></font>");
			sOut = sOut.Replace("User Info:",
				"<font size=\"3\" color=\"#000080\"><b>User Info:</b></font>");
			sOut = sOut.Replace("Diagnostics Log:",
				"<font size=\"3\" color=\"#000080\"><b>Diagnostics Log:</b></font>");
			sbHTML.P("", "<br><font size=\"3\" color=\"#000080\"><b>Error Details:</b></font>");
			sbHTML.P("", "<font color=\"#505050\">{0}</font>", sOut);

			try
			{
				sbHTML.P("<font size=\"3\" color=\"#000080\"><b>Source Info:</b></font>");

				var mc = new ManagementClass("Win32_OperatingSystem");

				sbHTML.Table();

				var KeyWords = new System.Collections.Generic.List<string>
					{"Caption", "Name", "OSArchitecture", "OSLanguage", "Version"};

				// A failure while reading WMI instances becomes a table row with the exception
				// type and message; anything thrown outside this inner block is dropped by the
				// outer catch.
				try
				{
					sbHTML.TableRow();
					sbHTML.TableCell("align=\"right\" ",
						"<font size=\"2\" color=\"#505050\">UserName : </font>");
					sbHTML.TableCell("",
						"<font size=\"2\" color=\"#505050\"><b>{0}</b></font>",
						Environment.UserName);
					sbHTML.TableRow_();

					// Only properties whose names appear in KeyWords are written, one row per
					// match per instance.
					foreach (var o in mc.GetInstances())
						foreach (var n in o.Properties)
							if (KeyWords.Contains(n.Name))
							{
								sbHTML.TableRow();
								sbHTML.TableCell("align=\"right\" ",
									"<font size=\"2\" color=\"#505050\">{0} : </font>", n.Name);
								sbHTML.TableCell("",
									"<font size=\"2\" color=\"#505050\"><b>{0}</b></font>", n.Value);
								sbHTML.TableRow_();
							}
				}
				catch (Exception ex)
				{
					sbHTML.TableRow();
					sbHTML.TableCell("colspan=\"2\"",
						"Unable to output Instance Properties: {0} - {1}</font>",
						ex.GetType(), ex.Message);
					sbHTML.TableRow_();
				}

				sbHTML.Table_();
			}
			catch
			{
				// ignored
			}

			return sbHTML;
		}


		private void LogError(string steps, string userName, string userEmailAddress, string userPhoneNumber)
		{
			
		}

		/// <summary>
		/// Disables the three action buttons and repaints at once with Invalidate and Update, so
		/// the sending message shows before the blocking call below. Height is cut to the icon
		/// area: img.Top 12 plus img.Bottom 60 gives a 72-pixel client height.
		/// </summary>
		private void SendToSupport(string Steps = "", string UserName = "", string UserEMail = "",
			string UserPhone = "")
		{
			lblMessage.Text = @"Sending error details to support...

Thank you for helping us to improve our software!";
			lblMessage2.Visible = false;
			Height = img.Top + img.Bottom + (Height - ClientSize.Height);
			cmdOK.Enabled = false;
			cmdEMail.Enabled = false;
			cmdDetails.Enabled = false;
			Invalidate();
			Update();


			var sbHTML = BuildHTML(Steps, UserName, UserEMail, UserPhone);

			// pangeaWebApi error reporting
			var _container = new PangeaWebApi.Container(
					new Uri(PangeaWebApiUri));


			var errorReport =
				CreateErrorReport(Steps, UserName, UserEMail, UserPhone);

			// Only the post is guarded; an exception from building the HTML or the report object
			// escapes to the caller.
			try
			{
				_container.AddToErrorReports(errorReport);
				_container.SaveChanges();
			}
			catch (Exception)
			{
				// ignore
			}
		}

		private PangeaWebApi.ErrorReport CreateErrorReport(string Steps
			, string UserName, string UserEMail, string UserPhone)
		{
			// All three timestamps take the current time, and the key comes from a new UUID. Line
			// feeds in the steps become the platform newline, and OpInfo is appended to the
			// message only when it is non-empty.
			var errorReport = PangeaWebApi.ErrorReport.CreateErrorReport(DateTimeOffset.Now,
				DateTimeOffset.Now, DateTimeOffset.Now, Utility.NewUUID());

			errorReport.Steps = Steps.Replace("\n", Environment.NewLine);

			errorReport.UserFullName = UserName;
			errorReport.UserEmail = UserEMail;
			errorReport.UserPhoneNumber = UserPhone;
			errorReport.ProductName = sytarexRegistry.ProductName;
			errorReport.Version = sytarexRegistry.ProductVersion;
			errorReport.Status = "Reported";
			errorReport.ErrorMessage = LastException.Message;
			if (!string.IsNullOrEmpty(OperationalContext.OpInfo))
			{
				errorReport.ErrorMessage += "\r\nOpInfo: " + OperationalContext.OpInfo; 
			}
			errorReport.CallStack = LastException.ToString();
			return errorReport;
		}

		private void cmdCopyException_Click(object sender, EventArgs e)
		{
			Clipboard.Clear();
			// Copies only the full type name of LastException, replacing whatever the clipboard
			// held.
			Clipboard.SetText(LastException.GetType().FullName);
		}

		private void ExitButtonClick(object sender, EventArgs e)
		{
			// Ends the whole application rather than just closing this form.
			Application.Exit();
		}

		private void ErrorMessage_Load(object sender, EventArgs e)
		{
			cmdExitApplication.Text = @"Exit " + sytarexRegistry.ProductName;
		}

		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorMessage));
			this.lblMessage = new System.Windows.Forms.Label();
			this.txtDetails = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.lblMessage2 = new System.Windows.Forms.Label();
			this.cmdCopyException = new System.Windows.Forms.Button();
			this.cmdEMail = new System.Windows.Forms.Button();
			this.cmdDetails = new System.Windows.Forms.Button();
			this.img = new System.Windows.Forms.PictureBox();
			this.cmdExitApplication = new System.Windows.Forms.Button();
			this.tips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.img)).BeginInit();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.lblMessage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMessage.Location = new System.Drawing.Point(66, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(485, 72);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = "The teardown is complete with a few more interesting bits of information. First, the battery is very easy to remove (and thus, replace) after removing the two screws.";
			this.tips.SetToolTipImage(this.lblMessage, null);
			// 
			// txtDetails
			// 
			this.txtDetails.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.txtDetails.BackColor = System.Drawing.Color.White;
			this.txtDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDetails.Location = new System.Drawing.Point(12, 198);
			this.txtDetails.Multiline = true;
			this.txtDetails.Name = "txtDetails";
			this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtDetails.Size = new System.Drawing.Size(588, 275);
			this.txtDetails.TabIndex = 4;
			this.tips.SetToolTipImage(this.txtDetails, null);
			this.txtDetails.Visible = false;
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.cmdOK.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdOK.Location = new System.Drawing.Point(505, 169);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(95, 23);
			this.cmdOK.TabIndex = 5;
			this.cmdOK.Text = "Continue";
			this.tips.SetToolTipImage(this.cmdOK, null);
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// lblMessage2
			// 
			this.lblMessage2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.lblMessage2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMessage2.Location = new System.Drawing.Point(66, 79);
			this.lblMessage2.Name = "lblMessage2";
			this.lblMessage2.Size = new System.Drawing.Size(534, 82);
			this.lblMessage2.TabIndex = 1;
			this.lblMessage2.Text = resources.GetString("lblMessage2.Text");
			this.tips.SetToolTipImage(this.lblMessage2, null);
			// 
			// cmdCopyException
			// 
			this.cmdCopyException.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.cmdCopyException.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdCopyException.Image = global::SYTAREX.UI.Properties.Resources.EditCopy;
			this.cmdCopyException.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdCopyException.Location = new System.Drawing.Point(556, 449);
			this.cmdCopyException.Name = "cmdCopyException";
			this.cmdCopyException.Size = new System.Drawing.Size(25, 23);
			this.cmdCopyException.TabIndex = 0;
			this.cmdCopyException.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tips.SetToolTip(this.cmdCopyException, "Copy Exception\nCopy the exception type information into the clipboard.");
			this.tips.SetToolTipImage(this.cmdCopyException, null);
			this.cmdCopyException.UseVisualStyleBackColor = true;
			this.cmdCopyException.Click += new System.EventHandler(this.cmdCopyException_Click);
			// 
			// cmdEMail
			// 
			this.cmdEMail.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdEMail.Image = global::SYTAREX.UI.Properties.Resources.eMail;
			this.cmdEMail.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdEMail.Location = new System.Drawing.Point(12, 169);
			this.cmdEMail.Name = "cmdEMail";
			this.cmdEMail.Size = new System.Drawing.Size(180, 23);
			this.cmdEMail.TabIndex = 0;
			this.cmdEMail.Text = "Send Error to Support ";
			this.cmdEMail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tips.SetToolTipImage(this.cmdEMail, null);
			this.cmdEMail.UseVisualStyleBackColor = true;
			this.cmdEMail.Click += new System.EventHandler(this.cmdEMail_Click);
			// 
			// cmdDetails
			// 
			this.cmdDetails.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDetails.Image = global::SYTAREX.UI.Properties.Resources.ArrowDown;
			this.cmdDetails.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdDetails.Location = new System.Drawing.Point(198, 169);
			this.cmdDetails.Name = "cmdDetails";
			this.cmdDetails.Size = new System.Drawing.Size(72, 23);
			this.cmdDetails.TabIndex = 1;
			this.cmdDetails.Text = "Details ";
			this.cmdDetails.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tips.SetToolTipImage(this.cmdDetails, null);
			this.cmdDetails.UseVisualStyleBackColor = true;
			this.cmdDetails.Click += new System.EventHandler(this.cmdDetails_Click);
			// 
			// img
			// 
			this.img.Image = ((System.Drawing.Image)(resources.GetObject("img.Image")));
			this.img.Location = new System.Drawing.Point(12, 12);
			this.img.Name = "img";
			this.img.Size = new System.Drawing.Size(48, 48);
			this.img.TabIndex = 0;
			this.img.TabStop = false;
			this.tips.SetToolTipImage(this.img, null);
			// 
			// cmdExitApplication
			// 
			this.cmdExitApplication.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.cmdExitApplication.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdExitApplication.Location = new System.Drawing.Point(370, 169);
			this.cmdExitApplication.Name = "cmdExitApplication";
			this.cmdExitApplication.Size = new System.Drawing.Size(129, 23);
			this.cmdExitApplication.TabIndex = 7;
			this.cmdExitApplication.Text = "Exit Application";
			this.tips.SetToolTipImage(this.cmdExitApplication, null);
			this.cmdExitApplication.UseVisualStyleBackColor = true;
			this.cmdExitApplication.Click += new System.EventHandler(this.ExitButtonClick);
			// 
			// tips
			// 
			this.tips.InitialDelay = 1000;
			this.tips.ShowDelay = 10000;
			// 
			// ErrorMessage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(612, 485);
			this.ControlBox = false;
			this.Controls.Add(this.cmdCopyException);
			this.Controls.Add(this.cmdExitApplication);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.txtDetails);
			this.Controls.Add(this.cmdEMail);
			this.Controls.Add(this.cmdDetails);
			this.Controls.Add(this.lblMessage2);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.img);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ErrorMessage";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Error";
			this.tips.SetToolTipImage(this, null);
			this.Load += new System.EventHandler(this.ErrorMessage_Load);
			((System.ComponentModel.ISupportInitialize)(this.img)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private PictureBox img;
		private Label lblMessage;
		private Button cmdDetails;
		private TextBox txtDetails;
		private Button cmdEMail;
		private Button cmdOK;
		private Label lblMessage2;
		private Button cmdCopyException;
		private SuperTooltip tips;
		private Button cmdExitApplication;
	}


}
