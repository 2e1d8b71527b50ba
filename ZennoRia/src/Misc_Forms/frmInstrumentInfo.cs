/*
 * Edits the instrument fields of a WorkspaceInformation in a modal dialog laid out on a two-column
 * table. The static ShowDialog copies the fields into the controls. On OK it copies them back,
 * marks the document changed and records the instrument in the recent-instruments list so it can
 * be picked again. Cancel leaves the information untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX;
using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace ZennoRia
{
	/// <summary>
	/// Edits the instrument of the workspace (toolbar Instrument): make, model and its PA, focal
	/// law and UT channel counts, which limit beamset apertures.
	/// </summary>
	public class frmInstrumentInfo : Form
	{
		private IContainer components = null;
		private TableLayoutPanel table;
		private TextBox txtManufacturer;
		private TextBox txtModel;
		private NumericUpDown valPAChannels;
		private NumericUpDown valLawChannels;
		private NumericUpDown valUTChannels;
		private Button cmdOK;
		private Button cmdCancel;

		public frmInstrumentInfo()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
			StaticLocalization.LocalizeComponents(components);
		}

		/// <summary>
		/// Shows the dialog over the main view; OK writes the values into the information.
		/// </summary>
		public static DialogResult ShowDialog(WorkspaceInformation drawingInfo)
		{
			using (var frm = new frmInstrumentInfo())
			{
				frm.txtManufacturer.Text = drawingInfo.InstrumentManufacturer;
				frm.txtModel.Text = drawingInfo.InstrumentModel;
				// NumericUpDown throws when Value is set outside Minimum..Maximum, so stored
				// counts are clamped first: a PA count of 0 shows as 1 and 2000 as 1024. The
				// clamped value reaches the information only on OK.
				frm.valPAChannels.Value = Math.Max(frm.valPAChannels.Minimum, Math.Min(frm.valPAChannels.Maximum, drawingInfo.InstrumentPAChannels));
				frm.valLawChannels.Value = Math.Max(frm.valLawChannels.Minimum, Math.Min(frm.valLawChannels.Maximum, drawingInfo.InstrumentLawChannels));
				frm.valUTChannels.Value = Math.Max(frm.valUTChannels.Minimum, Math.Min(frm.valUTChannels.Maximum, drawingInfo.InstrumentUTChannels));
				DialogResult result = frm.ShowDialog(Controller.View);
				if (result == DialogResult.OK)
				{
					drawingInfo.InstrumentManufacturer = frm.txtManufacturer.Text;
					drawingInfo.InstrumentModel = frm.txtModel.Text;
					drawingInfo.InstrumentPAChannels = (int)frm.valPAChannels.Value;
					drawingInfo.InstrumentLawChannels = (int)frm.valLawChannels.Value;
					drawingInfo.InstrumentUTChannels = (int)frm.valUTChannels.Value;
					Controller.Document.Changed = true;
					// Offered again in the toolbar Instrument drop-down under make and model, with
					// the values recentInstruments_ItemSelected reads back.
					var instrument = new Dictionary<string, string>
					{
						{ "Manufacturer", drawingInfo.InstrumentManufacturer },
						{ "Model", drawingInfo.InstrumentModel },
						{ "PAChannels", drawingInfo.InstrumentPAChannels.ToString() },
						{ "LawChannels", drawingInfo.InstrumentLawChannels.ToString() },
						{ "UTChannels", drawingInfo.InstrumentUTChannels.ToString() }
					};
					// The entry is keyed by make and model joined by a space and trimmed, so a
					// blank manufacturer gives just the model; its value is the dictionary's XML()
					// text.
					new RecentItemsList(Controller.View.recentInstruments.RecentItemType)
						.AccessItem((drawingInfo.InstrumentManufacturer + " " + drawingInfo.InstrumentModel).Trim(), instrument.XML());
				}
				return result;
			}
		}

		private void InitializeComponent()
		{
			components = new Container();
			table = new TableLayoutPanel();
			txtManufacturer = new TextBox();
			txtModel = new TextBox();
			valPAChannels = new NumericUpDown() { Minimum = 1, Maximum = 1024 };
			valLawChannels = new NumericUpDown() { Minimum = 1, Maximum = 1024 };
			valUTChannels = new NumericUpDown() { Minimum = 0, Maximum = 64 };
			cmdOK = new Button() { Text = "OK", DialogResult = DialogResult.OK };
			cmdCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
			SuspendLayout();

			table.Dock = DockStyle.Fill;
			table.ColumnCount = 2;
			table.Padding = new Padding(6);
			AddRow("Manufacturer", txtManufacturer);
			AddRow("Model", txtModel);
			AddRow("PA Channels", valPAChannels);
			AddRow("Focal Law Channels", valLawChannels);
			AddRow("UT Channels", valUTChannels);
			var buttons = new FlowLayoutPanel() { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
			buttons.Controls.Add(cmdCancel);
			buttons.Controls.Add(cmdOK);
			table.Controls.Add(buttons, 0, table.RowCount);
			table.SetColumnSpan(buttons, 2);

			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			Text = "Instrument";
			ClientSize = new Size(320, 210);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(table);
			ResumeLayout(false);
		}

		/// <summary>
		/// Puts a caption in column 0 and the docked control in column 1 of the row RowCount names,
		/// then advances RowCount. The first call fills row 0 and leaves RowCount at 1, so after
		/// five calls the button row goes to row 5.
		/// </summary>
		private void AddRow(string caption, Control control)
		{
			control.Dock = DockStyle.Fill;
			table.Controls.Add(new Label() { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount);
			table.Controls.Add(control, 1, table.RowCount);
			table.RowCount++;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
