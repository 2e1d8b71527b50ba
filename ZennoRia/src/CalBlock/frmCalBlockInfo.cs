/*
 * Edits a calibration block's Details as a name/value grid. Setting ZonalCalBlock fills the rows.
 * OK rebuilds a dictionary from the rows, assigns it back and flags the document as changed.
 * Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Services;

namespace ZennoRia.CalBlock
{
	/// <summary>
	/// The zonal calibration block's details (title, project, block number, revision...), the
	/// name/value list its report and drawings show. OK writes the list back.
	/// </summary>
	public class frmCalBlockInfo : Form
	{
		private ZonalCalBlock _calBlock;
		private DataGridView gridDetails;
		private Button cmdOK;
		private Button cmdCancel;
		private FlowLayoutPanel panelButtons;

		public frmCalBlockInfo()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
		}

		public ZonalCalBlock ZonalCalBlock
		{
			get { return _calBlock; }
			set
			{
				_calBlock = value;
				// Clearing first stops a second assignment from appending to the earlier rows.
				gridDetails.Rows.Clear();
				foreach (KeyValuePair<string, string> detail in _calBlock.Details)
					gridDetails.Rows.Add(detail.Key, detail.Value);
			}
		}

		private void InitializeComponent()
		{
			gridDetails = new DataGridView();
			cmdOK = new Button();
			cmdCancel = new Button();
			panelButtons = new FlowLayoutPanel();
			SuspendLayout();

			gridDetails.Dock = DockStyle.Fill;
			gridDetails.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			gridDetails.Columns.Add("Name", "Name");
			gridDetails.Columns.Add("Value", "Value");

			cmdOK.Text = "OK";
			cmdOK.DialogResult = DialogResult.OK;
			cmdOK.Click += cmdOK_Click;
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			panelButtons.FlowDirection = FlowDirection.RightToLeft;
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Height = 34;
			panelButtons.Controls.Add(cmdCancel);
			panelButtons.Controls.Add(cmdOK);

			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			Text = "Calibration Block Information";
			ClientSize = new Size(420, 360);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(gridDetails);
			Controls.Add(panelButtons);
			ResumeLayout(false);
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			// Commits a cell still being edited, so its typed value is read below.
			gridDetails.EndEdit();
			var details = new Dictionary<string, string>();
			foreach (DataGridViewRow row in gridDetails.Rows)
			{
				string name = row.Cells[0].Value as string;
				// Blank names are dropped and names are trimmed. A repeated name keeps the last
				// row's value, and an empty value becomes "".
				if (!string.IsNullOrWhiteSpace(name))
					details[name.Trim()] = (row.Cells[1].Value as string) ?? "";
			}
			// ZonalCalBlock must be set before OK is clicked. The whole Details dictionary is
			// replaced, not merged.
			_calBlock.Details = details;
			Controller.Document.Changed = true;
		}
	}
}
