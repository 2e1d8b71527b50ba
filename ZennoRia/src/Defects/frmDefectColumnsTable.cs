using System;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Services;

namespace ZennoRia.Defects
{
	/// <summary>
	/// The indication table's columns: which are shown, their captions and pick lists. Edits go
	/// straight to the collection's columns; the table rebuilds itself after the dialog.
	/// </summary>
	public class frmDefectColumnsTable : Form
	{
		private readonly DefectCollection _defects;
		private DataGridView gridColumns;
		private Button cmdClose;

		public frmDefectColumnsTable(DefectCollection defects)
		{
			_defects = defects;
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
			gridColumns.DataSource = new BindingSource() { DataSource = _defects.Columns };
		}

		private void InitializeComponent()
		{
			gridColumns = new DataGridView();
			cmdClose = new Button();
			SuspendLayout();

			gridColumns.Dock = DockStyle.Fill;
			gridColumns.AllowUserToAddRows = false;
			gridColumns.AllowUserToDeleteRows = false;
			gridColumns.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			gridColumns.DataBindingComplete += gridColumns_DataBindingComplete;

			cmdClose.Text = "Close";
			cmdClose.DialogResult = DialogResult.OK;
			cmdClose.Dock = DockStyle.Bottom;

			AcceptButton = cmdClose;
			CancelButton = cmdClose;
			Text = "Indication Table Columns";
			ClientSize = new Size(520, 380);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(gridColumns);
			Controls.Add(cmdClose);
			ResumeLayout(false);
		}

		/// <summary>
		/// Only the caption, visibility and pick list are the user's to change; a column's name
		/// ties it to a property of Defect.
		/// </summary>
		private void gridColumns_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			foreach (DataGridViewColumn column in gridColumns.Columns)
			{
				column.ReadOnly = column.DataPropertyName != "Label" && column.DataPropertyName != "Show" && column.DataPropertyName != "PickList";
				column.Visible = column.DataPropertyName == "Name" || !column.ReadOnly;
			}
		}
	}
}
