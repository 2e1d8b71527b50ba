/*
 * A fixed message dialog whose layout is built directly in the constructor. OK is both the accept
 * button and the cancel button, so Enter, Escape and a click all close it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Services;

namespace ZennoRia.Modules.NDTDataImport
{
	/// <summary>
	/// Shown when the Minoza NDT data reader fails on a scan file (.opd/.oud/.rdt) although its key
	/// was found.
	/// </summary>
	public class frmNDTImportMinozaError : Form
	{
		public frmNDTImportMinozaError()
		{
			SuspendLayout();
			var lblMessage = new Label()
			{
				Text = "The scan file could not be read by the Minoza NDT Data Access library. Check that the file is a valid Minoza data file and that the library is installed.",
				Location = new Point(12, 12),
				Size = new Size(360, 60)
			};
			var cmdOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(297, 78) };
			Controls.Add(lblMessage);
			Controls.Add(cmdOK);
			AcceptButton = cmdOK;
			CancelButton = cmdOK;
			Text = "NDT Data Import";
			ClientSize = new Size(384, 112);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
			// Localization runs after the label and button have been added, so their texts are
			// included.
			StaticLocalization.LocalizeControls(this, null);
		}
	}
}
