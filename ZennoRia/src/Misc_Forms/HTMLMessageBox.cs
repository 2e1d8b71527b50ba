using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.Misc_Forms
{
	/// <summary>
	/// A message box whose text is HTML, so it can hold links; links open in the browser or mail
	/// program.
	/// </summary>
	public static class HTMLMessageBox
	{
		public static DialogResult Show(string html, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string styles, string footer)
		{
			using (var form = new Form())
			using (var browser = new WebBrowser())
			{
				browser.Dock = DockStyle.Fill;
				browser.IsWebBrowserContextMenuEnabled = false;
				browser.AllowWebBrowserDrop = false;
				browser.DocumentText = "<html><head><style>body{font-family:Tahoma;font-size:10pt;}" + styles + "</style></head><body>" + html + footer + "</body></html>";
				browser.Navigating += (o, e) =>
				{
					// The message itself loads as about:blank; any link goes to the system.
					if (e.Url.ToString() == "about:blank") return;
					e.Cancel = true;
					Process.Start(new ProcessStartInfo(e.Url.ToString()) { UseShellExecute = true });
				};
				var panelButtons = new FlowLayoutPanel() { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 34 };
				foreach (DialogResult result in ButtonResults(buttons))
				{
					var button = new Button() { Text = result.ToString(), DialogResult = result };
					panelButtons.Controls.Add(button);
					// The last button added (the leftmost: OK, Yes, Abort) is the default.
					form.AcceptButton = button;
				}
				form.Controls.Add(browser);
				form.Controls.Add(panelButtons);
				form.Text = caption;
				form.ClientSize = new Size(460, 200);
				form.ShowInTaskbar = false;
				form.StartPosition = FormStartPosition.CenterParent;
				return form.ShowDialog(Controller.View);
			}
		}

		/// <summary>
		/// The buttons right to left, as the button panel lays them out.
		/// </summary>
		private static DialogResult[] ButtonResults(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel: return new[] { DialogResult.Cancel, DialogResult.OK };
				case MessageBoxButtons.YesNo: return new[] { DialogResult.No, DialogResult.Yes };
				case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
				case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Cancel, DialogResult.Retry };
				case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
				default: return new[] { DialogResult.OK };
			}
		}
	}
}
