using System;
using System.Windows.Forms;

namespace ZennoRia.Controls
{
	/// <summary>
	/// An open-file dialog with a panel of its own beside the file list: derived controls add
	/// what the panel shows and are told the file the user picked (OnFileNameChanged). The dialog
	/// is the system one; the panel is shown with it in a form of its own.
	/// </summary>
	public class OpenFileDialogEx : UserControl
	{
		public OpenFileDialog OpenDialog { get; } = new OpenFileDialog();

		public virtual void OnFileNameChanged(string FilePath)
		{
		}

		/// <summary>
		/// Runs the file dialog; the panel then shows the chosen file and the user confirms it.
		/// </summary>
		public DialogResult ShowDialog(IWin32Window owner)
		{
			if (OpenDialog.ShowDialog(owner) != DialogResult.OK)
				return DialogResult.Cancel;
			OnFileNameChanged(OpenDialog.FileName);
			using (var form = new Form())
			{
				var buttons = new FlowLayoutPanel() { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 34 };
				var cmdOK = new Button() { Text = "Open", DialogResult = DialogResult.OK };
				var cmdCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
				buttons.Controls.Add(cmdCancel);
				buttons.Controls.Add(cmdOK);
				Dock = DockStyle.Fill;
				form.Controls.Add(this);
				form.Controls.Add(buttons);
				form.Text = System.IO.Path.GetFileName(OpenDialog.FileName);
				form.AcceptButton = cmdOK;
				form.CancelButton = cmdCancel;
				form.ClientSize = new System.Drawing.Size(Math.Max(Width, 220), Height + buttons.Height);
				form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
				form.StartPosition = FormStartPosition.CenterParent;
				DialogResult result = form.ShowDialog(owner);
				form.Controls.Remove(this);
				return result;
			}
		}
	}
}
