/*
 * Builds a small modal form in code with a prompt, one text box, a description line and OK and
 * Cancel buttons, and shows it over the main view. The typed text is copied back through the ref
 * parameter. The returned DialogResult tells the caller whether that copy happened. Enter and
 * Escape act as the two buttons.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.Misc_Forms
{
	/// <summary>
	/// Asks for one line of text. The value passed in is the text shown first; it is replaced
	/// only when the user presses OK.
	/// </summary>
	public static class InputBox
	{
		public static DialogResult ShowDialog(string title, string prompt, ref string value, string description, string okText, string cancelText)
		{
			using (var form = new Form())
			{
				var lblPrompt = new Label() { Text = prompt, AutoSize = true, Location = new Point(12, 12) };
				// A null value starts the box empty, and because value is written only on OK, a
				// null passed in is still null after Cancel.
				var txtValue = new TextBox() { Text = value ?? "", Location = new Point(12, 34), Width = 360 };
				var lblDescription = new Label() { Text = description ?? "", Location = new Point(12, 62), Size = new Size(360, 30) };
				var cmdOK = new Button() { Text = okText, DialogResult = DialogResult.OK, Location = new Point(216, 96) };
				var cmdCancel = new Button() { Text = cancelText, DialogResult = DialogResult.Cancel, Location = new Point(297, 96) };
				form.Controls.AddRange(new Control[] { lblPrompt, txtValue, lblDescription, cmdOK, cmdCancel });
				form.Text = title;
				form.AcceptButton = cmdOK;
				form.CancelButton = cmdCancel;
				form.ClientSize = new Size(384, 130);
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MaximizeBox = false;
				form.MinimizeBox = false;
				form.ShowInTaskbar = false;
				form.StartPosition = FormStartPosition.CenterParent;
				DialogResult result = form.ShowDialog(Controller.View);
				if (result == DialogResult.OK)
					value = txtValue.Text;
				return result;
			}
		}
	}
}
