/*
 * Shows one tip from a fixed list at a time, translated when shown, with buttons that step round
 * the list both ways. The position is stored as LastTip after each step, so the next opening
 * starts at the tip after the last one seen. The startup check box is saved as soon as it changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
	/// <summary>
	/// Help > Application Tips, also shown at start while the "ShowTipsOnStartup" app setting is
	/// on: one tip at a time, with Previous/Next.
	/// </summary>
	public class frmUsageTips : Form
	{
		/// <summary>
		/// Each English tip is also the key passed to GetLocalizedString.
		/// </summary>
		private static readonly string[] Tips =
		{
			"Double-click a probe's title bar to rename the probe.",
			"Edit > Undo keeps the last ten steps; the Undo button's drop-down undoes several steps at once.",
			"Tools > Command Prompt (Ctrl+9) lets you type CAD commands; type ? for the list.",
			"Tools > Geometry Inspector (Ctrl+0) shows and edits the selected geometry's values.",
			"The probe bar can be compact, full or at the side: use the Probe Bar button on the toolbar.",
			"Drawings > Add keeps a named drawing with its own layers inside the workspace, for printing and reports.",
			"File > Document Info fills the title block of printed drawings and reports.",
		};

		private Label lblTip;
		private CheckBox chkShowOnStartup;
		private Button cmdPrevious;
		private Button cmdNext;
		private Button cmdClose;
		private int _tipIndex;

		public frmUsageTips()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
			// With nothing stored, the default of -1 makes the first opening start at tip 0.
			_tipIndex = sytarexRegistry.AppSetting.LoadInt("LastTip", -1) + 1;
			ShowTip();
		}

		private void InitializeComponent()
		{
			lblTip = new Label();
			chkShowOnStartup = new CheckBox();
			cmdPrevious = new Button();
			cmdNext = new Button();
			cmdClose = new Button();
			SuspendLayout();

			lblTip.Font = new Font("Tahoma", 10F);
			lblTip.Location = new Point(12, 12);
			lblTip.Size = new Size(400, 90);

			chkShowOnStartup.Text = "Show tips at startup";
			chkShowOnStartup.AutoSize = true;
			chkShowOnStartup.Location = new Point(12, 118);
			chkShowOnStartup.Checked = sytarexRegistry.AppSetting.LoadBool("ShowTipsOnStartup", true);
			chkShowOnStartup.CheckedChanged += (o, e) => sytarexRegistry.AppSetting.SaveBool("ShowTipsOnStartup", chkShowOnStartup.Checked);

			cmdPrevious.Text = "<";
			cmdPrevious.Size = new Size(30, 24);
			cmdPrevious.Location = new Point(236, 114);
			cmdPrevious.Click += (o, e) => { _tipIndex--; ShowTip(); };
			cmdNext.Text = ">";
			cmdNext.Size = new Size(30, 24);
			cmdNext.Location = new Point(270, 114);
			cmdNext.Click += (o, e) => { _tipIndex++; ShowTip(); };
			cmdClose.Text = "Close";
			cmdClose.Location = new Point(337, 114);
			cmdClose.Click += (o, e) => Close();

			CancelButton = cmdClose;
			Text = "Application Tips";
			ClientSize = new Size(424, 150);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			Controls.Add(lblTip);
			Controls.Add(chkShowOnStartup);
			Controls.Add(cmdPrevious);
			Controls.Add(cmdNext);
			Controls.Add(cmdClose);
			ResumeLayout(false);
			PerformLayout();
		}

		private void ShowTip()
		{
			// Wraps the index into 0 to Tips.Length-1 in both directions: with seven tips, -1
			// becomes 6 and 7 becomes 0.
			_tipIndex = ((_tipIndex % Tips.Length) + Tips.Length) % Tips.Length;
			lblTip.Text = StaticLocalization.GetLocalizedString(Tips[_tipIndex]);
			sytarexRegistry.AppSetting.SaveInt("LastTip", _tipIndex);
		}
	}
}
