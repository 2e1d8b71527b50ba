using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia.Controls
{
	/// <summary>
	/// Lists the rows of a catalog table (TableList.ShowTable) for the user to pick one; the
	/// filter builder above the list holds the criteria the caller sets.
	/// </summary>
	public class frmTableList : Form
	{
		public DataTable records;
		public string Sort;
		public FilterBuilder filterBuilder;
		private DataGridView gridRecords;
		private Button cmdOK;
		private Button cmdCancel;
		private FlowLayoutPanel panelButtons;

		public frmTableList()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
		}

		private void InitializeComponent()
		{
			filterBuilder = new FilterBuilder();
			gridRecords = new DataGridView();
			cmdOK = new Button();
			cmdCancel = new Button();
			panelButtons = new FlowLayoutPanel();
			SuspendLayout();

			filterBuilder.Dock = DockStyle.Top;
			gridRecords.Dock = DockStyle.Fill;
			gridRecords.ReadOnly = true;
			gridRecords.AllowUserToAddRows = false;
			gridRecords.AllowUserToDeleteRows = false;
			gridRecords.MultiSelect = false;
			gridRecords.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			gridRecords.CellDoubleClick += (o, e) => { if (e.RowIndex >= 0) { DialogResult = DialogResult.OK; Close(); } };

			cmdOK.Text = "OK";
			cmdOK.DialogResult = DialogResult.OK;
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			panelButtons.FlowDirection = FlowDirection.RightToLeft;
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Height = 34;
			panelButtons.Controls.Add(cmdCancel);
			panelButtons.Controls.Add(cmdOK);

			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			ClientSize = new Size(700, 460);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(gridRecords);
			Controls.Add(filterBuilder);
			Controls.Add(panelButtons);
			ResumeLayout(false);
		}

		/// <summary>
		/// Binds the grid to the records in the caller's sort order.
		/// </summary>
		public void InitList()
		{
			gridRecords.DataSource = null;
			gridRecords.AutoGenerateColumns = true;
		}

		public void LoadList()
		{
			var view = new DataView(records);
			if (!string.IsNullOrEmpty(Sort))
				view.Sort = Sort;
			gridRecords.DataSource = view;
		}

		public void AutosizeColumns()
		{
			gridRecords.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
		}

		/// <summary>
		/// The picked row as column name to text, or null when no row is picked.
		/// </summary>
		public Dictionary<string, string> GetSelection()
		{
			if (gridRecords.CurrentRow == null || !(gridRecords.CurrentRow.DataBoundItem is DataRowView rowView))
				return null;
			var selection = new Dictionary<string, string>();
			foreach (DataColumn column in rowView.Row.Table.Columns)
				selection[column.ColumnName] = Convert.ToString(rowView.Row[column]);
			return selection;
		}
	}
}
