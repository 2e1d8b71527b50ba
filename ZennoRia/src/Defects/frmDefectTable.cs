/*
 * Shows the document's defect collection in a grid, lets the user add, delete, import, export,
 * paste or make defects from selected CAD geometry, and edits the selected defect's X, Y and Z
 * extents and amplitude through sliders below the grid. The grid's columns are rebuilt by
 * InitTable from the collection's column definitions, and it is bound straight to
 * Controller.Document.Defects. Choosing a row copies that defect onto the sliders. Moving a slider
 * writes the values back through SlidersChanged, takes an undo snapshot, refreshes the grid and
 * requests a render. Three flags stop grid events from reacting during rebinding, refreshing and
 * deleting. A user close only hides the form, and the constructor registers it as a clipboard
 * viewer so WndProc can enable Paste.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using System.ComponentModel;
using ZennoRia.Properties;
using SYTAREX.UI.Graphite;
using System.Drawing;

using ZennoRia.UTObjects.Base;

namespace ZennoRia.Defects
{
	/// <summary>
	/// Every action here reads and writes the defects through Controller.Document.Defects, and asks
	/// for a redraw through Controller.RequestRender after visible changes.
	/// </summary>
	public class frmDefectTable : Form
	{
		/// <summary>
		/// Win32 WM_DRAWCLIPBOARD, sent to windows registered through SetClipboardViewer whenever
		/// the clipboard content changes.
		/// </summary>
		const int MINWIDTH = 500;
		/// <summary>
		/// WndProc compares each incoming message with this value to decide when to re-check the
		/// clipboard for pasteable defects.
		/// </summary>
		const int WM_DRAWCLIPBOARD = 776;

		#region Setup

		/// <summary>
		/// Declares the user32 entry point that registers a window as a clipboard viewer; the
		/// constructor is its only caller.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
		static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);


		/// <summary>
		/// InitializeComponent must run first, because the handle, the grid and the toolbar buttons
		/// used below are all created there.
		/// </summary>
		public frmDefectTable()
		{
			InitializeComponent();
			// Reading Handle creates the window here, so registration happens before the form is
			// first shown. From then on WndProc can track whether Paste is usable. The viewer chain
			// is Win32's (user32): elsewhere, as under Mono, there is none to join.
			IntPtr handle = this.Handle;
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				SetClipboardViewer(handle);
			// With generation off, only the columns that AddColumn adds appear, even though the
			// bound Defect type has more public properties.
			gridDefects.AutoGenerateColumns = false;
			UpdateToolbarState();
			InitTable();
		}
		/// <summary>
		/// Public full refresh. UpdateView rebinds the grid and restores the selection before
		/// UpdateSliders reads SelectedDefect, so the sliders show the reselected defect.
		/// </summary>
		public void UpdateAll() 
		{
			this.UpdateToolbarState();
			this.UpdateView();
			UpdateSliders();
		}
		/// <summary>
		/// Rebuilds the table and resets the X slider range to the subject piece's width. Unlike
		/// UpdateSliders, this range may shrink.
		/// </summary>
		public void UpdateView()
		{
			// Skipped while an undo snapshot is being taken.
			if (Controller.View.IsDoingUndoSnapShot) return;
			InitTable();

			// The width range is centred on zero: a width of 200 gives -100..100.
			defectWidth.MinValue = -Controller.Document.SubjectPiece.Width/2f;
			defectWidth.MaxValue = Controller.Document.SubjectPiece.Width/2f;
		}
		/// <summary>
		/// Cast of the bound item. Null when nothing is selected, which every caller checks before
		/// using the result.
		/// </summary>
		Defect SelectedDefect
		{
			get 
			{
				// MultiSelect is off, so at most one row is selected.
				if (gridDefects.SelectedRows.Count > 0)
					return (Defect)gridDefects.SelectedRows[0].DataBoundItem;
				return null;
			}
		}
		/// <summary>
		/// Mirrors the collection's display flags onto the toggle buttons. Setting Checked from
		/// code does not raise their Click handlers, so this never writes the flags back or
		/// re-renders.
		/// </summary>
		void UpdateToolbarState()
		{
			cmdDelete.Enabled = SelectedDefect != null;
			optIndicationsVisible.Checked = Controller.Document.Defects.Visible;
			optIndicationsDimensionPosition.Checked = Controller.Document.Defects.DimensionPositionVisible;
			optIndicationsDimensionSize.Checked = Controller.Document.Defects.DimensionSizeVisible;
			optIndicationAnnotation.Checked = Controller.Document.Defects.AnnotationVisible;
			optReflective.Checked = Controller.Document.Defects.Reflective;

		}
		/// <summary>
		/// True only inside InitTable. gridDefects_SelectionChanged checks it and returns early.
		/// </summary>
		bool _isInitTable = false;
		/// <summary>
		/// Rebinds the grid from scratch: it unbinds, rebuilds the columns, binds again and
		/// reselects by UUID. It is called after anything that can change the column set or replace
		/// the collection.
		/// </summary>
		void InitTable()
		{
			try
			{
				// Set while rebinding, because clearing and rebinding raise SelectionChanged.
				// Without it the sliders, highlight and render would react to transient
				// selections.
				_isInitTable = true;

				// The selection is remembered by UUID, since rebinding drops it. After LoadDefects
				// the row with the same UUID is selected again; if none matches, nothing stays
				// selected.
				string uuid = SelectedDefect?.UUID;

				// The grid is unbound before its columns are cleared and rebuilt.
				gridDefects.DataSource = null;
				gridDefects.SuspendLayout();
				// Clearing is safe only because the grid was unbound just above.
				gridDefects.Columns.Clear();

				// ID and Amplitude are always the first two columns. User-defined columns follow
				// only when their Show flag is set.
				AddColumn(new DefectColumn(DefectColumn.DefectColumnType.String, "Name", "ID", true));
				AddColumn(new DefectColumn(DefectColumn.DefectColumnType.Double , "MaxAmplitude", "Amplitude", true));

				if (Controller.Document.Defects != null && Controller.Document.Defects.Columns != null)
				{
					foreach (DefectColumn col in Controller.Document.Defects.Columns)
					{
						if(col.Show)
							AddColumn(col);
					}
				}

				// LoadDefects suspends and resumes layout again. WinForms counts nested suspends,
				// so layout stays off until the ResumeLayout below.
				LoadDefects();

				// These selection changes happen while _isInitTable is set, so they do not reach
				// the sliders. A caller that needs the sliders to match calls UpdateSliders
				// afterwards, as UpdateAll does.
				if(uuid != null)
					foreach (DataGridViewRow row in this.gridDefects.Rows)
					{
						row.Selected = false;
						var def = row.DataBoundItem as Defect;
						if (def != null)
							if(def.UUID == uuid)
								row.Selected = true;
					}

				gridDefects.ResumeLayout();
			}
			finally
			{
				_isInitTable = false;
			}
		}
		/// <summary>
		/// Chooses the grid column class from the definition's type. It binds the column to the
		/// Defect property given by Name and shows Label as the header.
		/// </summary>
		private void AddColumn(DefectColumn defectColumn)
		{
			DataGridViewColumn newColumn = null;
			switch (defectColumn.Type)
			{
				case DefectColumn.DefectColumnType.List:
					newColumn = new DataGridViewComboBoxColumn();
					((DataGridViewComboBoxColumn)newColumn).FlatStyle = FlatStyle.Flat;

					// Both separators are trimmed from each item's ends, so stray spaces next to
					// commas never reach the combo items.
					char [] chars = new char [] {',', ' '};
			
					// For the pick list " a, b ,c, ", the outer trim gives "a, b ,c", the split
					// gives "a"," b ","c", and the per-item trim gives "a","b","c". Two adjacent
					// commas still yield an empty item.
					string [] stringlist = defectColumn.PickList.Trim(chars).Split(new char [] {','});
					List<string> newList = new List<string>();

					foreach (string str in stringlist)
					{
						newList.Add(str.Trim(chars));
					}
			
					((DataGridViewComboBoxColumn)newColumn).Items.AddRange(newList.ToArray());
					break;
				// Bool definitions become check boxes bound to the property's true or false value.
				case DefectColumn.DefectColumnType.Bool:
					newColumn = new DataGridViewCheckBoxColumn();
					break;
				// Int definitions use the numeric column with no decimals and follow the
				// definition's unit mode.
				case DefectColumn.DefectColumnType.Int:
					newColumn = new SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn();
					((SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn)newColumn).DecimalPlaces = 0;
					((SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn)newColumn).UnitMode = defectColumn.UnitMode;
					break;
				case DefectColumn.DefectColumnType.Double:
					newColumn = new SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn();
					// Shows two decimals plus the localized extra places, matching DecimalPlaces
					// below.
					newColumn.DefaultCellStyle.Format = "0.00" + StaticLocalization.ExtraDecimalPointStringHash;
					((SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn)newColumn).DecimalPlaces = 2 + StaticLocalization.ExtraDecimalPoints;
					((SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn)newColumn).UnitMode = defectColumn.UnitMode;
					break;
				case DefectColumn.DefectColumnType.String:
				// String and any type not listed above get a plain text column.
				default:
					newColumn = new DataGridViewTextBoxColumn();
					break;
			}

			newColumn.DataPropertyName = defectColumn.Name;
			newColumn.HeaderText = defectColumn.Label;
			// AllCells sizing sets each width from header and content. AutoSizeForm relies on this
			// when it sums the widths.
			newColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

			this.gridDefects.Columns.Add(newColumn);
		}
		/// <summary>
		/// Binds the grid to the live collection. A binding failure goes to
		/// Controller.HandleException and is not rethrown, and layout is resumed either way.
		/// </summary>
		void LoadDefects()
		{
			try
			{
				gridDefects.SuspendLayout();
				gridDefects.DataSource = Controller.Document.Defects;
			}
			catch (Exception exLoad)
			{
				Controller.HandleException("Error loading defects.", exLoad);
			}
			finally
			{
				gridDefects.ResumeLayout();
			}
		}
		void AutoSizeForm()
		{
			// The widths are measured from content first, so the sum reflects what is shown.
			gridDefects.AutoResizeColumns();
			int width = 0;
			foreach (DataGridViewColumn col in gridDefects.Columns)
			{
				width += col.Width;
			}
			if( width < MINWIDTH) width = MINWIDTH;
			// For columns of 180 and 120, the total is 300, which is raised to 500; the width
			// becomes 520. The designer MinimumSize of 700 then raises the form's width to 700.
			Width = width + 20;
		}
		/// <summary>
		/// It runs before commands that change, save or snapshot the collection, so a cell still in
		/// edit mode is written to its Defect first.
		/// </summary>
		void CompleteEdits()
		{
			// Force the data bindings to update.
			gridDefects.EndEdit();
		}
		/// <summary>
		/// The table is rebuilt because the numeric columns read UnitMode only when they are
		/// created. The sliders on the form are then told to re-read their unit state.
		/// </summary>
		public void UpdateReadoutUnits()
		{
			InitTable();
			UpdateReadoutUnits(this);
		}
		/// <summary>
		/// Walks the control tree recursively. A SpinSlider's own children are not visited.
		/// </summary>
		static void UpdateReadoutUnits(Control parent)
		{
			// update slider controls on this form
			foreach (Control control in parent.Controls)
			{
				if (control is SYTAREX.UI.Graphite.SpinSlider)
				{
					(control as SYTAREX.UI.Graphite.SpinSlider).UpdateUnitState();
					(control as SYTAREX.UI.Graphite.SpinSlider).Invalidate();
				}
				else
					UpdateReadoutUnits(control);
			}
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Restores the saved form settings, localizes the text, sizes the form to the columns
		/// built by the constructor, then refreshes the view.
		/// </summary>
		private void frmDefectTable_Load(object sender, EventArgs e)
		{
			sytarexRegistry.FormSetting.Load(this);
			StaticLocalization.LocalizeControls(this, this.toolTipProvider);
			SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);

			// Replaces the designer maximum of 100.
			valAmplitude.Max = 150;

			AutoSizeForm();
			UpdateView();
		}
		private void frmDefectTable_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.CompleteEdits();
			// A snapshot is taken on every close, even when nothing was edited.
			Controller.View.UndoSnapshot("Indication Edits");
			sytarexRegistry.FormSetting.Save(this);
			// A user close is cancelled and the form is only hidden, so the same instance is
			// reused. Other close reasons let the form close. Edits are committed and snapshotted
			// in both cases.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
				// Lets the main controller refresh its toolbar now that the table is hidden.
				Controller.UpdateToolbarState();
			}
		}
		/// <summary>
		/// Commits one grid edit: the sliders are synced to the edited values, an undo step is
		/// tagged with the defect's UUID, and then the grid and the view are refreshed.
		/// </summary>
		void gridDefects_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Skipped during a delete and during the refresh in UpdateDataGrid, so that ending an
            // edit there does not snapshot or re-render a second time.
            if (this._deletingDefect) return;
            if (_ignoreDGUpdates) return;
			UpdateSliders();
			Controller.View.UndoSnapshot("Edit Defect", SelectedDefect?.UUID);
            // ResetBindings makes the grid re-read every cell from the bound defects, not just the
            // edited one.
            gridDefects.ResetBindings();
			Controller.RequestRender();
		}
		/// <summary>
		/// Removes the selected defect and records an undo step. Nothing happens when no row is
		/// selected.
		/// </summary>
		void cmdDelete_Click(object sender, EventArgs e)
		{
			this.CompleteEdits();
			Defect selDefect = this.SelectedDefect;
			if (selDefect != null)
			{
				try
				{
					// Guards CellEndEdit while the bound row is being removed. The flag is cleared
					// in finally even if Remove throws.
					this._deletingDefect = true;
					Controller.Document.Defects.Remove(selDefect);
				}
				finally
				{
					this._deletingDefect = false;
				}
				((CurrencyManager)this.BindingContext[Controller.Document.Defects]).Refresh();
				Controller.View.UndoSnapshot("Delete Defect");
			}
		}

		/// <summary>
		/// Appends a default defect with empty text fields, then records an undo step.
		/// </summary>
		private void cmdAdd_Click(object sender, EventArgs e)
		{
			this.CompleteEdits();
			// Argument order as in cmdMakeFromGeometry: X -5..5, Y 0..5, Z 0..5, amplitude 50.
			Controller.Document.Defects.Add(new Defect("", -5, 5, 0, 5, 0, 5, 50.0, ""));
			Controller.View.UndoSnapshot("Defect Added");
            // DefectChanged refreshes the grid so the new row shows. The sliders follow whichever
            // row is selected, which is not necessarily the new one.
            DefectChanged();
            Controller.RequestRender();
            UpdateToolbarState();
		}
        
        /// <summary>
        /// The column editor is modal. The table is rebuilt afterwards whatever the dialog
        /// returned.
        /// </summary>
        private void cmdColumns_Click(object sender, EventArgs e)
		{
			this.CompleteEdits();
			frmDefectColumnsTable showForm = new frmDefectColumnsTable(Controller.Document.Defects);
			showForm.ShowDialog(this);	
			this.InitTable();

		}
		/// <summary>
		/// Order: toolbar first, so Delete reflects the new selection, then the sliders, then the
		/// highlight, then one render.
		/// </summary>
		private void gridDefects_SelectionChanged(object sender, EventArgs e)
		{
			if (_isInitTable) return;
			UpdateToolbarState();
			UpdateSliders();

			UpdateHighlight();
			Controller.RequestRender();
		}
		/// <summary>
		/// Loads defects from a chosen file into the collection. Cancelling still rebinds the grid.
		/// </summary>
		private void cmdOpenPiece_Click(object sender, EventArgs e)
		{
			this.CompleteEdits();
			// Unbound before loading so the grid does not track the collection while it is
			// replaced. InitTable rebinds even if the dialog is cancelled.
			gridDefects.DataSource = null;
			if(dlgFileOpen.ShowDialog()== DialogResult.OK)
				Controller.Document.Defects.XMLFileLoad(dlgFileOpen.FileName);
			this.InitTable();
		}
		/// <summary>
		/// Writes the collection to a chosen file. The grid is left untouched.
		/// </summary>
		private void cmdSavePiece_Click(object sender, EventArgs e)
		{
			this.CompleteEdits();
			if(dlgFileSave.ShowDialog()== DialogResult.OK)
				Controller.Document.Defects.XMLFileSave(dlgFileSave.FileName);
		}
		/// <summary>
		/// The non-short-circuit | evaluates both index checks. The result is the same as with ||.
		/// </summary>
		private void gridDefects_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// A header cell reports -1 for its row or column. For other cells, one click puts the
			// cell straight into edit mode unless the column is read-only.
			if (e.RowIndex < 0 | e.ColumnIndex < 0) return;
			if (gridDefects.Columns[e.ColumnIndex].ReadOnly) return;
			gridDefects.CurrentCell = gridDefects.Rows[e.RowIndex].Cells[e.ColumnIndex];
			gridDefects.BeginEdit(true);
		}
		/// <summary>
		/// Parses the clipboard text as XML and loads any DefectCollection node into the
		/// collection. Text that does not parse, or has no such node, returns without any change or
		/// snapshot.
		/// </summary>
		private void cmdPaste_Click(object sender, EventArgs e)
		{
			this.CompleteEdits();

			string clipText = System.Windows.Forms.Clipboard.GetText();
			XmlDocument xmlDoc = new XmlDocument();
			try
			{
				xmlDoc.LoadXml(clipText);
			}
			catch (Exception) {return;}

			XmlElement nodeDefs = sytarexXML.FindNode(xmlDoc, "DefectCollection", false);
			if(nodeDefs == null) return;
			Controller.Document.Defects.XMLLoad(nodeDefs);
			this.InitTable();
			Controller.View.UndoSnapshot("Defects pasted");
		}
		/// <summary>
		/// Keeps cmdPaste in step with the clipboard each time a WM_DRAWCLIPBOARD arrives, using
		/// the same checks that cmdPaste_Click applies.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			// The message handling runs after base.WndProc. Paste is disabled first and re-enabled
			// only when the clipboard text parses as XML containing a DefectCollection node.
			// Non-text or unparsable content leaves it disabled.
			if(m.Msg == WM_DRAWCLIPBOARD)
			{
				IDataObject iData = Clipboard.GetDataObject();
				cmdPaste.Enabled = false;
				if(iData.GetDataPresent(DataFormats.Text)==true)
				{
					string clipText = System.Windows.Forms.Clipboard.GetText();
					XmlDocument xmlDoc = new XmlDocument();
					try
					{
						xmlDoc.LoadXml(clipText);
					}
					catch (Exception) {return;}

					XmlElement nodeDefs = sytarexXML.FindNode(xmlDoc, "DefectCollection", false);
					if(nodeDefs != null)
						cmdPaste.Enabled = true;
				}
			}
		}
		/// <summary>
		/// Sets the collection-wide flag and copies it onto each defect.
		/// </summary>
		private void optIndicationsVisible_Click(object sender, EventArgs e)
		{
			Controller.Document.Defects.Visible = optIndicationsVisible.Checked;
			foreach (Defect def in Controller.Document.Defects)
			{
				// The toggle is pushed to every defect, overriding each one's own Visible flag.
				def.Visible = optIndicationsVisible.Checked;
			}
			Controller.RequestRender();
		}
		/// <summary>
		/// The size, position and annotation toggles each write one collection flag and request a
		/// render; none of them takes an undo snapshot.
		/// </summary>
		private void optIndicationsDimensionSize_Click(object sender, EventArgs e)
		{
			Controller.Document.Defects.DimensionSizeVisible = optIndicationsDimensionSize.Checked;
			Controller.RequestRender();
		}
		private void optIndicationsDimensionPosition_Click(object sender, EventArgs e)
		{
			Controller.Document.Defects.DimensionPositionVisible = optIndicationsDimensionPosition.Checked;
			Controller.RequestRender();
		}
		private void optIndicationAnnotation_Click(object sender, EventArgs e)
		{
			Controller.Document.Defects.AnnotationVisible = optIndicationAnnotation.Checked;
			Controller.RequestRender();
		}

		/// <summary>
		/// Adds a drawing of the subject piece's side and top views to the drawing set and
		/// activates it. It does nothing if NewDrawing returns null.
		/// </summary>
		private void cmdAddDrawingset_Click(object sender, EventArgs e)
		{
			Drawing drawing = Controller.Document.DrawingSet.NewDrawing("Indications", "Visualization of indications.", false, false, false, true, "Indications");
			
			if (drawing != null)
			{
				RenderDrawing(Controller.View.CadSurface.RenderSurface, Controller.Document.SubjectPiece);
				// A clone is taken after RenderDrawing, so the drawing holds the composed side and
				// top views.
				drawing.Layers = Controller.View.CadSurface.Layers.Clone();
				Controller.ActivateDrawing(drawing);
			}
		}

		/// <summary>
		/// Renders Piece's side and top views onto renderSurface and replaces the surface's layers
		/// with two layers: side items, then top items below them.
		/// </summary>
		void RenderDrawing(MiraRa.RenderSurface renderSurface, PieceBase Piece)
		{
			PieceBase curPiece = Controller.Document.CurrentPiece;
			// CurrentPiece is swapped so the views render Piece, then restored afterwards.
			Controller.Document.CurrentPiece = Piece;

			// Both temporary layers are built empty and then filled from SystemLayer after each
			// render.
			MiraRa.esgLayer sideViewItems = new MiraRa.esgLayer("");
			MiraRa.esgLayer topViewItems = new MiraRa.esgLayer("");

			Controller.View.RenderSideView(renderSurface);
			// Each render fills SystemLayer. The side-view items are moved out before the top view
			// is rendered so they are not mixed with the top-view items.
			sideViewItems.MoveGeometries(renderSurface.Layers.SystemLayer);
			// The piece's own side-view geometry layers are appended after the rendered items.
			sideViewItems.Append(Piece.SideViewGeometryLayers);

			Controller.View.RenderTopView(renderSurface);
			topViewItems.MoveGeometries(renderSurface.Layers.SystemLayer);
			topViewItems.Append(Piece.TopViewGeometryLayers);

			// Extents are refreshed so Height includes the geometry just moved in. A side view 40
			// units high shifts the top view by 40 along Y.
			sideViewItems.RefreshExtents();
			// The top view is placed directly after the side view by shifting it by the side
			// view's height.
			topViewItems.Move(0, sideViewItems.Extents.Height);

			// CurrentPiece is put back before the surface's layers are replaced.
			Controller.Document.CurrentPiece = curPiece;
			// The surface's layers are replaced by exactly the two composed layers.
			renderSurface.Layers = new MiraRa.esgLayers();
			sideViewItems.ClearSelection();
			topViewItems.ClearSelection();

			renderSurface.Layers.Add(sideViewItems);
			renderSurface.Layers.Add(topViewItems);
		}

		/// <summary>
		/// Runs once more after the form first appears, so the toggles match the collection's
		/// flags.
		/// </summary>
		private void frmDefectTable_Shown(object sender, EventArgs e)
		{
			UpdateToolbarState();
		}

		#endregion

		#region Defect sliders

		/// <summary>
		/// Clears every highlight, then sets it on the selected defect, so at most one defect is
		/// highlighted.
		/// </summary>
		void UpdateHighlight()
        {
			foreach (var def in Controller.Document.Defects)
				def.Highlighted = false;
			if (SelectedDefect != null)
				SelectedDefect.Highlighted = true;
		}

		/// <summary>
		/// Writes the three slider ranges and the amplitude into the selected defect. Nothing
		/// happens when no row is selected.
		/// </summary>
		void UpdateDefect()
		{
			if (SelectedDefect == null) return;

			SelectedDefect.SetPosition(
				defectWidth.Start, defectWidth.End,
				defectHeight.Start, defectHeight.End,
				defectDepth.Start, defectDepth.End);

			// Rounds to two decimals: 37.456 becomes 37.46.
			SelectedDefect.MaxAmplitude = Math.Round(valAmplitude.Value * 100) / 100;

		}
		/// <summary>
		/// Copies the selected defect onto the sliders as floats, then widens the slider ranges so
		/// the values fit.
		/// </summary>
		void UpdateSliders()
		{
			if (SelectedDefect == null) return;

			defectWidth.Start = (float)SelectedDefect.X1;
			defectWidth.End = (float)SelectedDefect.X2;
			defectHeight.Start = (float)SelectedDefect.Y1;
			defectHeight.End = (float)SelectedDefect.Y2;
			defectDepth.Start = (float)SelectedDefect.Z1;
			defectDepth.End = (float)SelectedDefect.Z2;
			valAmplitude.Value = (float)SelectedDefect.MaxAmplitude;

			// The ranges here are only ever widened, never narrowed. The second group also
			// stretches them to contain the current start and end values.
			defectWidth.MinValue = Math.Min(defectWidth.MinValue, -Controller.Document.SubjectPiece.Width / 2f);
			defectWidth.MaxValue = Math.Max(defectWidth.MaxValue, Controller.Document.SubjectPiece.Width / 2f);
			defectHeight.MinValue = Math.Min(defectHeight.MinValue, Controller.Document.SubjectPiece.Thickness);
			defectHeight.MaxValue = Math.Max(defectHeight.MaxValue, -Controller.Document.SubjectPiece.Thickness);
			defectDepth.MinValue = Math.Min(defectDepth.MinValue, (float)Controller.Document.SubjectPiece.ExtrudeDepth);
			defectDepth.MaxValue = Math.Max(defectDepth.MaxValue, -(float)Controller.Document.SubjectPiece.ExtrudeDepth);

			// A start of -180 on a range of -150..150 lowers the minimum to -180.
			defectWidth.MinValue = Math.Min(defectWidth.MinValue, defectWidth.Start);
			defectWidth.MaxValue = Math.Max(defectWidth.MaxValue, defectWidth.End);
			defectHeight.MinValue = Math.Min(defectHeight.MinValue, defectHeight.Start);
			defectHeight.MaxValue = Math.Max(defectHeight.MaxValue, defectHeight.End);
			defectDepth.MinValue = Math.Min(defectDepth.MinValue, defectDepth.Start);
			defectDepth.MaxValue = Math.Max(defectDepth.MaxValue, defectDepth.End);
		}

		/// <summary>
		/// Set by UpdateDataGrid while it refreshes. gridDefects_CellEndEdit checks it and returns
		/// early.
		/// </summary>
		bool _ignoreDGUpdates = false;
        /// <summary>
        /// Set only while cmdDelete_Click removes a defect.
        /// </summary>
        bool _deletingDefect = false;

		/// <summary>
		/// Commits any edit, then repaints the grid, re-reads the collection through its
		/// CurrencyManager and repaints the form.
		/// </summary>
		void UpdateDataGrid()
        {
            try
            {
                if (!_ignoreDGUpdates)
                {
                        // Re-entrancy guard so the refresh calls below do not reach this method
                        // again through grid events.
                        _ignoreDGUpdates = true;

                    this.CompleteEdits();
                    this.gridDefects.Refresh();
                    ((CurrencyManager)this.BindingContext[Controller.Document.Defects]).Refresh();

                    this.Refresh();
                }
            }
            finally
            {
                _ignoreDGUpdates = false;
            }
		}
		/// <summary>
		/// Used after a defect is added. It takes no snapshot, because its callers take one
		/// themselves.
		/// </summary>
		void DefectChanged()
		{
			UpdateSliders();
			UpdateDataGrid();
			Controller.RequestRender();
		}
		/// <summary>
		/// Shared by all four slider Changed handlers below. Each slider move therefore produces
		/// its own undo step.
		/// </summary>
		void SlidersChanged()
		{
			// The slider values are written to the defect before the snapshot, so the undo state
			// records the new position.
			UpdateDefect();
			Controller.View.UndoSnapshot("Edit Defect", SelectedDefect?.UUID);
			UpdateDataGrid();
			Controller.RequestRender();
		}
		/// <summary>
		/// Each of these handlers only forwards to SlidersChanged. The amplitude slider's handler
		/// is spinSlider1_Changed.
		/// </summary>
		private void defectWidth_Changed(object sender, EventArgs e)
		{
			SlidersChanged();
		}

		private void defectHeight_Changed(object sender, EventArgs e)
		{
			SlidersChanged();
		}

		private void defectDepth_Changed(object sender, EventArgs e)
		{
			SlidersChanged();
		}

		private void spinSlider1_Changed(object sender, EventArgs e)
		{
			SlidersChanged();
		}
		#endregion

		/// <summary>
		/// Rounds to a number of decimal places by scaling, rounding and scaling back. With places
		/// 3, 1.23456 becomes 1234.56, then 1235, then 1.235.
		/// </summary>
		private double RoundDouble(double d, int? places = null)
        {
			// Defaults to 2 plus the localized extra places. Math.Round rounds halves to even, so
			// with 2 places 0.125 becomes 12.5, then 12, then 0.12.
			double scalar = Math.Pow(10, (places ?? (StaticLocalization.ExtraDecimalPoints + 2)));
			d *= scalar;
			d = Math.Round(d);
			d /= scalar;
			return d;
		}
		/// <summary>
		/// Turns the first selected CAD graphic into a defect and removes the graphic. Nothing
		/// happens if no graphic is selected.
		/// </summary>
		private void cmdMakeFromGeometry_Click(object sender, EventArgs e)
		{
			var geometry = Controller.View.CadSurface.Layers.FirstSelected;
			if (geometry == null)
				return;

			this.CompleteEdits();
			// Moves the selected geometry into plate coordinates in place before its bounds are
			// read.
			var t = Defect.FromDisplayToPlate(geometry.Center);
			geometry.Transform(t);
			var bounds = geometry.BoundingRectangle();
			Defect defect = new Defect("", 0, 0, 0, 0, 0, 0, 50.0, "");
			if (Controller.ViewMode == ViewModes.Side)
			{
				// A NaN Z1 becomes 0. A missing or equal Z2 becomes Z1 + 5, so the defect never
				// has zero length.
				double z = double.IsNaN(geometry.Z1) ? 0 : geometry.Z1;
				// With no extra places, bounds Left 1.234 and Right 3.456 give X 1.23 and 3.46.
				// Top 2 and Bottom 5 give Y -2 and -5.
				defect = new Defect("",
					RoundDouble(bounds.Left), RoundDouble(bounds.Right),
					RoundDouble(-bounds.Top), RoundDouble(-bounds.Bottom),
					z,
					double.IsNaN(geometry.Z2) || geometry.Z2 == z ? (z + 5) : geometry.Z2,
					50.0, "");
				// The shape is stored relative to the defect's centre by translating it so that
				// CenterForPlate lands at the origin.
				defect.DefectGeometry = geometry.Polyline() ?? geometry.Clone();
				// Polyline() is preferred. When it returns null, a clone of the graphic is stored
				// instead.
				defect.DefectGeometry.Transform(MiraRa.Matrix2.CreateTranslate(MiraRa.esgPoint.Origin00 - defect.CenterForPlate));
			}
			else if (Controller.ViewMode == ViewModes.Top)
			{
			}

			// The source graphic is taken off the CAD layers; the defect replaces it.
			Controller.View.CadSurface.Layers.RemoveGraphic(geometry);
			Controller.Document.Defects.Add(defect);
			Controller.View.UndoSnapshot("Defect Added");
			// The new defect is already in the collection and snapshotted, so this only refreshes
			// the sliders, the grid and the view.
			DefectChanged();
			UpdateToolbarState();
		}

		#region Designer stuff
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private SYTAREX.UI.Popups.SuperTooltip toolTipProvider;
		private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
		private System.Windows.Forms.ToolStripButton cmdAdd;
		private System.Windows.Forms.ToolStripButton cmdDelete;
		private SYTAREX.UI.DataGridView.DataGridViewDoubleBuffered gridDefects;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		protected System.Windows.Forms.HelpProvider theHelpProvider;
		private System.Windows.Forms.ToolStripButton cmdColumns;
		/// <summary>
		/// The designer binds the grid to this source, but InitTable replaces that binding with the
		/// defect collection.
		/// </summary>
		private System.Windows.Forms.BindingSource bindingSource;
		private System.Windows.Forms.ToolStripButton cmdOpenPiece;
		private System.Windows.Forms.ToolStripButton cmdSavePiece;
		private System.Windows.Forms.ToolStripLabel toolStripSeparator1;
		private System.Windows.Forms.SaveFileDialog dlgFileSave;
		private System.Windows.Forms.OpenFileDialog dlgFileOpen;
		private ToolStripButton cmdPaste;
		private ToolStripLabel toolStripLabel2;
		protected internal ToolStripButton optIndicationsVisible;
		private ToolStripButton cmdAddDrawingset;
		protected internal ToolStripButton optIndicationsDimensionSize;
		protected internal ToolStripButton optIndicationsDimensionPosition;
		protected internal ToolStripButton optIndicationAnnotation;
		private ToolStripLabel toolStripSeparator4;
		private ToolStripLabel toolStripSeparator2;
		private ToolStripLabel toolStripSeparator3;
		private ToolStripButton cmdMakeFromGeometry;
		private Panel pnlSliders;
		private Label label1;
		/// <summary>
		/// Start and End of the three DefectDimension controls hold X1/X2, Y1/Y2 and Z1/Z2.
		/// </summary>
		private DefectDimension defectWidth;
		private DefectDimension defectHeight;
		private DefectDimension defectDepth;
		private Panel panelAmp;
		private PictureBox pictureBox1;
		/// <summary>
		/// Amplitude slider with a percent unit. Its designer maximum of 100 is raised in
		/// frmDefectTable_Load.
		/// </summary>
		private SpinSlider valAmplitude;
		private ToolStripButton cmdShowProperties;
		private ToolStripButton optReflective;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns bindingSource and toolTipProvider, which were both created with it,
			// so disposing it releases them.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.theHelpProvider = new System.Windows.Forms.HelpProvider();
            this.dlgFileSave = new System.Windows.Forms.SaveFileDialog();
            this.dlgFileOpen = new System.Windows.Forms.OpenFileDialog();
            this.gridDefects = new SYTAREX.UI.DataGridView.DataGridViewDoubleBuffered();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdColumns = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdOpenPiece = new System.Windows.Forms.ToolStripButton();
            this.cmdSavePiece = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.optIndicationsVisible = new System.Windows.Forms.ToolStripButton();
            this.optReflective = new System.Windows.Forms.ToolStripButton();
            this.cmdShowProperties = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdDelete = new System.Windows.Forms.ToolStripButton();
            this.cmdAdd = new System.Windows.Forms.ToolStripButton();
            this.cmdMakeFromGeometry = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripLabel();
            this.optIndicationsDimensionPosition = new System.Windows.Forms.ToolStripButton();
            this.optIndicationsDimensionSize = new System.Windows.Forms.ToolStripButton();
            this.optIndicationAnnotation = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripLabel();
            this.cmdPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripLabel();
            this.cmdAddDrawingset = new System.Windows.Forms.ToolStripButton();
            this.toolTipProvider = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.pnlSliders = new System.Windows.Forms.Panel();
            this.defectWidth = new ZennoRia.Defects.DefectDimension();
            this.defectHeight = new ZennoRia.Defects.DefectDimension();
            this.defectDepth = new ZennoRia.Defects.DefectDimension();
            this.panelAmp = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.valAmplitude = new SYTAREX.UI.Graphite.SpinSlider();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDefects)).BeginInit();
            this.toolbar.SuspendLayout();
            this.pnlSliders.SuspendLayout();
            this.panelAmp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // theHelpProvider
            // 
            this.theHelpProvider.HelpNamespace = "ZennoRia.chm";
            // 
            // dlgFileSave
            // 
            this.dlgFileSave.DefaultExt = "ebi";
            this.dlgFileSave.Filter = "Eclipse Beam Indications file (*.ebi)|*.ebi";
            this.dlgFileSave.Title = "Export Indications";
            // 
            // dlgFileOpen
            // 
            this.dlgFileOpen.Filter = "Eclipse Beam Indications file (*.ebi)|*.ebi";
            this.dlgFileOpen.Title = "Import Indications";
            // 
            // gridDefects
            // 
            this.gridDefects.AllowUserToAddRows = false;
            this.gridDefects.AllowUserToDeleteRows = false;
            this.gridDefects.AllowUserToOrderColumns = true;
            this.gridDefects.AllowUserToResizeRows = false;
            this.gridDefects.AutoGenerateColumns = false;
            this.gridDefects.BackgroundColor = System.Drawing.Color.White;
            this.gridDefects.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridDefects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDefects.DataSource = this.bindingSource;
            this.gridDefects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDefects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridDefects.Location = new System.Drawing.Point(0, 30);
            this.gridDefects.MultiSelect = false;
            this.gridDefects.Name = "gridDefects";
            this.gridDefects.RowHeadersVisible = false;
            this.gridDefects.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridDefects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridDefects.Size = new System.Drawing.Size(694, 514);
            this.gridDefects.TabIndex = 3;
            this.toolTipProvider.SetToolTipImage(this.gridDefects, null);
            this.gridDefects.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridDefects_CellClick);
            this.gridDefects.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridDefects_CellEndEdit);
            this.gridDefects.SelectionChanged += new System.EventHandler(this.gridDefects_SelectionChanged);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdColumns,
            this.toolStripLabel1,
            this.cmdOpenPiece,
            this.cmdSavePiece,
            this.toolStripLabel2,
            this.optIndicationsVisible,
            this.optReflective,
            this.cmdShowProperties,
            this.toolStripSeparator1,
            this.cmdDelete,
            this.cmdAdd,
            this.cmdMakeFromGeometry,
            this.toolStripSeparator4,
            this.optIndicationsDimensionPosition,
            this.optIndicationsDimensionSize,
            this.optIndicationAnnotation,
            this.toolStripSeparator2,
            this.cmdPaste,
            this.toolStripSeparator3,
            this.cmdAddDrawingset});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.ExplorerBarRenderer;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.ShowItemToolTips = false;
            this.toolbar.Size = new System.Drawing.Size(694, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "plasticToolStrip1";
            this.toolTipProvider.SetToolTipImage(this.toolbar, null);
            // 
            // cmdColumns
            // 
            this.cmdColumns.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdColumns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdColumns.Image = global::ZennoRia.Properties.Resources.Columns;
            this.cmdColumns.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdColumns.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdColumns.Name = "cmdColumns";
            this.cmdColumns.Size = new System.Drawing.Size(23, 22);
            this.cmdColumns.Text = "$1686 Columns";
            this.toolTipProvider.SetToolTip(this.cmdColumns, "$1681 Columns");
            this.toolTipProvider.SetToolTipImage(this.cmdColumns, null);
            this.cmdColumns.Click += new System.EventHandler(this.cmdColumns_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(17, 22);
            this.toolStripLabel1.Text = "   ";
            this.toolTipProvider.SetToolTipImage(this.toolStripLabel1, null);
            // 
            // cmdOpenPiece
            // 
            this.cmdOpenPiece.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdOpenPiece.Image = global::ZennoRia.Properties.Resources.FileOpen;
            this.cmdOpenPiece.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdOpenPiece.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdOpenPiece.Name = "cmdOpenPiece";
            this.cmdOpenPiece.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.cmdOpenPiece.Size = new System.Drawing.Size(23, 22);
            this.cmdOpenPiece.Text = "$1099 Import";
            this.toolTipProvider.SetToolTip(this.cmdOpenPiece, "$1278 Import...");
            this.toolTipProvider.SetToolTipImage(this.cmdOpenPiece, null);
            this.cmdOpenPiece.ToolTipText = "$1278 Import...";
            this.cmdOpenPiece.Click += new System.EventHandler(this.cmdOpenPiece_Click);
            // 
            // cmdSavePiece
            // 
            this.cmdSavePiece.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdSavePiece.Image = global::ZennoRia.Properties.Resources.FileSave;
            this.cmdSavePiece.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSavePiece.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSavePiece.Name = "cmdSavePiece";
            this.cmdSavePiece.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.cmdSavePiece.Size = new System.Drawing.Size(23, 22);
            this.cmdSavePiece.Text = "$1100 Export";
            this.toolTipProvider.SetToolTip(this.cmdSavePiece, "$1402 Export...");
            this.toolTipProvider.SetToolTipImage(this.cmdSavePiece, null);
            this.cmdSavePiece.ToolTipText = "$1402 Export...";
            this.cmdSavePiece.Click += new System.EventHandler(this.cmdSavePiece_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripLabel2.Size = new System.Drawing.Size(17, 22);
            this.toolStripLabel2.Text = "   ";
            this.toolTipProvider.SetToolTipImage(this.toolStripLabel2, null);
            // 
            // optIndicationsVisible
            // 
            this.optIndicationsVisible.Checked = true;
            this.optIndicationsVisible.CheckOnClick = true;
            this.optIndicationsVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.optIndicationsVisible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optIndicationsVisible.Image = global::ZennoRia.Properties.Resources.VisibilityVisible;
            this.optIndicationsVisible.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optIndicationsVisible.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optIndicationsVisible.Name = "optIndicationsVisible";
            this.optIndicationsVisible.Size = new System.Drawing.Size(23, 22);
            this.optIndicationsVisible.Text = "$2151 Show Indications";
            this.toolTipProvider.SetToolTip(this.optIndicationsVisible, "$2151 Show Indications");
            this.toolTipProvider.SetToolTipImage(this.optIndicationsVisible, null);
            this.optIndicationsVisible.Click += new System.EventHandler(this.optIndicationsVisible_Click);
            // 
            // optReflective
            // 
            this.optReflective.CheckOnClick = true;
            this.optReflective.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optReflective.Image = global::ZennoRia.Properties.Resources.ReflectOffDefect;
            this.optReflective.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optReflective.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optReflective.Name = "optReflective";
            this.optReflective.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.optReflective, "$2200 Reflect Off Of Indications\nToggle whether or not beams will reflect off of indic" +
        "ations.");
            this.toolTipProvider.SetToolTipImage(this.optReflective, null);
            this.optReflective.Click += new System.EventHandler(this.cmdReflective_Click);
            // 
            // cmdShowProperties
            // 
            this.cmdShowProperties.Checked = true;
            this.cmdShowProperties.CheckOnClick = true;
            this.cmdShowProperties.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmdShowProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowProperties.Image = global::ZennoRia.Properties.Resources.Properties;
            this.cmdShowProperties.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowProperties.Name = "cmdShowProperties";
            this.cmdShowProperties.Size = new System.Drawing.Size(23, 22);
            this.cmdShowProperties.Text = "toolStripButton1";
            this.toolTipProvider.SetToolTip(this.cmdShowProperties, "Show Indication Properties");
            this.toolTipProvider.SetToolTipImage(this.cmdShowProperties, null);
            this.cmdShowProperties.CheckStateChanged += new System.EventHandler(this.cmdShowProperties_CheckStateChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripSeparator1.Size = new System.Drawing.Size(17, 22);
            this.toolStripSeparator1.Text = "   ";
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator1, null);
            // 
            // cmdDelete
            // 
            this.cmdDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdDelete.Image = global::ZennoRia.Properties.Resources.DefectRemove;
            this.cmdDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.cmdDelete.Size = new System.Drawing.Size(23, 22);
            this.cmdDelete.Text = "$1664 Remove Indication";
            this.toolTipProvider.SetToolTip(this.cmdDelete, "$1680 Remove Indication");
            this.toolTipProvider.SetToolTipImage(this.cmdDelete, null);
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            // 
            // cmdAdd
            // 
            this.cmdAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAdd.Image = global::ZennoRia.Properties.Resources.DefectAdd;
            this.cmdAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.cmdAdd.Size = new System.Drawing.Size(23, 22);
            this.cmdAdd.Text = "$1663 Add Indication";
            this.toolTipProvider.SetToolTip(this.cmdAdd, "$1678 Add Indication");
            this.toolTipProvider.SetToolTipImage(this.cmdAdd, null);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // cmdMakeFromGeometry
            // 
            this.cmdMakeFromGeometry.Image = global::ZennoRia.Properties.Resources.crack;
            this.cmdMakeFromGeometry.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdMakeFromGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdMakeFromGeometry.Name = "cmdMakeFromGeometry";
            this.cmdMakeFromGeometry.Size = new System.Drawing.Size(148, 22);
            this.cmdMakeFromGeometry.Text = "Make from geometry";
            this.toolTipProvider.SetToolTipImage(this.cmdMakeFromGeometry, null);
            this.cmdMakeFromGeometry.Click += new System.EventHandler(this.cmdMakeFromGeometry_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(17, 22);
            this.toolStripSeparator4.Text = "   ";
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator4, null);
            // 
            // optIndicationsDimensionPosition
            // 
            this.optIndicationsDimensionPosition.CheckOnClick = true;
            this.optIndicationsDimensionPosition.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optIndicationsDimensionPosition.Image = global::ZennoRia.Properties.Resources.tbrDimensionPosition;
            this.optIndicationsDimensionPosition.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optIndicationsDimensionPosition.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optIndicationsDimensionPosition.Name = "optIndicationsDimensionPosition";
            this.optIndicationsDimensionPosition.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.optIndicationsDimensionPosition, "$2148 Position Dimensions");
            this.toolTipProvider.SetToolTipImage(this.optIndicationsDimensionPosition, null);
            this.optIndicationsDimensionPosition.Click += new System.EventHandler(this.optIndicationsDimensionPosition_Click);
            // 
            // optIndicationsDimensionSize
            // 
            this.optIndicationsDimensionSize.CheckOnClick = true;
            this.optIndicationsDimensionSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optIndicationsDimensionSize.Image = global::ZennoRia.Properties.Resources.tbrDimensionSize;
            this.optIndicationsDimensionSize.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optIndicationsDimensionSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optIndicationsDimensionSize.Name = "optIndicationsDimensionSize";
            this.optIndicationsDimensionSize.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.optIndicationsDimensionSize, "$2149 Size Dimensions");
            this.toolTipProvider.SetToolTipImage(this.optIndicationsDimensionSize, null);
            this.optIndicationsDimensionSize.Click += new System.EventHandler(this.optIndicationsDimensionSize_Click);
            // 
            // optIndicationAnnotation
            // 
            this.optIndicationAnnotation.CheckOnClick = true;
            this.optIndicationAnnotation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optIndicationAnnotation.Image = global::ZennoRia.Properties.Resources.tbrDimensionAnnotation;
            this.optIndicationAnnotation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optIndicationAnnotation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optIndicationAnnotation.Name = "optIndicationAnnotation";
            this.optIndicationAnnotation.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.optIndicationAnnotation, "$2150 ID Annotations");
            this.toolTipProvider.SetToolTipImage(this.optIndicationAnnotation, null);
            this.optIndicationAnnotation.Click += new System.EventHandler(this.optIndicationAnnotation_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripSeparator2.Size = new System.Drawing.Size(17, 22);
            this.toolStripSeparator2.Text = "   ";
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator2, null);
            // 
            // cmdPaste
            // 
            this.cmdPaste.Enabled = false;
            this.cmdPaste.Image = global::ZennoRia.Properties.Resources.EditPaste;
            this.cmdPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPaste.Name = "cmdPaste";
            this.cmdPaste.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.cmdPaste.Size = new System.Drawing.Size(97, 22);
            this.cmdPaste.Text = "$2147 Paste";
            this.toolTipProvider.SetToolTip(this.cmdPaste, "Paste from EvdaNor");
            this.toolTipProvider.SetToolTipImage(this.cmdPaste, null);
            this.cmdPaste.ToolTipText = "$2146 Paste from EvdaNor";
            this.cmdPaste.Click += new System.EventHandler(this.cmdPaste_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(17, 22);
            this.toolStripSeparator3.Text = "   ";
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator3, null);
            // 
            // cmdAddDrawingset
            // 
            this.cmdAddDrawingset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddDrawingset.Image = global::ZennoRia.Properties.Resources.DrawingAdd;
            this.cmdAddDrawingset.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAddDrawingset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddDrawingset.Name = "cmdAddDrawingset";
            this.cmdAddDrawingset.Size = new System.Drawing.Size(23, 22);
            this.cmdAddDrawingset.Text = "$1858 Add Drawingset";
            this.toolTipProvider.SetToolTip(this.cmdAddDrawingset, "$1858 Add Drawingset");
            this.toolTipProvider.SetToolTipImage(this.cmdAddDrawingset, null);
            this.cmdAddDrawingset.Click += new System.EventHandler(this.cmdAddDrawingset_Click);
            // 
            // toolTipProvider
            // 
            this.toolTipProvider.InitialDelay = 1000;
            this.toolTipProvider.ShowDelay = 10000;
            // 
            // pnlSliders
            // 
            this.pnlSliders.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlSliders.Controls.Add(this.defectWidth);
            this.pnlSliders.Controls.Add(this.defectHeight);
            this.pnlSliders.Controls.Add(this.defectDepth);
            this.pnlSliders.Controls.Add(this.panelAmp);
            this.pnlSliders.Controls.Add(this.label1);
            this.pnlSliders.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSliders.Location = new System.Drawing.Point(0, 368);
            this.pnlSliders.Name = "pnlSliders";
            this.pnlSliders.Size = new System.Drawing.Size(694, 176);
            this.pnlSliders.TabIndex = 9;
            this.toolTipProvider.SetToolTipImage(this.pnlSliders, null);
            this.pnlSliders.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSliders_Paint);
            // 
            // defectWidth
            // 
            this.defectWidth.BackColor = System.Drawing.Color.WhiteSmoke;
            this.defectWidth.Center = 35F;
            this.defectWidth.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.defectWidth.End = 60F;
            this.defectWidth.EndText = "X2";
            this.defectWidth.Glyph = global::ZennoRia.Properties.Resources.DefectAxisX;
            this.defectWidth.Location = new System.Drawing.Point(0, 22);
            this.defectWidth.MaxValue = 100F;
            this.defectWidth.MinValue = -100F;
            this.defectWidth.Name = "defectWidth";
            this.defectWidth.Size = new System.Drawing.Size(694, 39);
            this.defectWidth.SizeText = "$1185 Width";
            this.defectWidth.Start = 10F;
            this.defectWidth.StartText = "X1";
            this.defectWidth.TabIndex = 5;
            this.toolTipProvider.SetToolTipImage(this.defectWidth, null);
            this.defectWidth.TopBorderColor = System.Drawing.Color.Silver;
            this.defectWidth.Changed += new System.EventHandler(this.defectWidth_Changed);
            // 
            // defectHeight
            // 
            this.defectHeight.BackColor = System.Drawing.Color.WhiteSmoke;
            this.defectHeight.Center = 35F;
            this.defectHeight.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.defectHeight.End = 60F;
            this.defectHeight.EndText = "Y2";
            this.defectHeight.Glyph = global::ZennoRia.Properties.Resources.DefectAxisY;
            this.defectHeight.Location = new System.Drawing.Point(0, 61);
            this.defectHeight.MaxValue = 100F;
            this.defectHeight.MinValue = -10F;
            this.defectHeight.Name = "defectHeight";
            this.defectHeight.Size = new System.Drawing.Size(694, 39);
            this.defectHeight.SizeText = "$1187 Height";
            this.defectHeight.Start = 10F;
            this.defectHeight.StartText = "Y1";
            this.defectHeight.TabIndex = 6;
            this.toolTipProvider.SetToolTipImage(this.defectHeight, null);
            this.defectHeight.TopBorderColor = System.Drawing.Color.Silver;
            this.defectHeight.Changed += new System.EventHandler(this.defectHeight_Changed);
            // 
            // defectDepth
            // 
            this.defectDepth.BackColor = System.Drawing.Color.WhiteSmoke;
            this.defectDepth.Center = 35F;
            this.defectDepth.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.defectDepth.End = 60F;
            this.defectDepth.EndText = "Z2";
            this.defectDepth.Glyph = global::ZennoRia.Properties.Resources.DefectAxisZ;
            this.defectDepth.Location = new System.Drawing.Point(0, 100);
            this.defectDepth.MaxValue = 100F;
            this.defectDepth.MinValue = -100F;
            this.defectDepth.Name = "defectDepth";
            this.defectDepth.Size = new System.Drawing.Size(694, 39);
            this.defectDepth.SizeText = "$1184 Length";
            this.defectDepth.Start = 10F;
            this.defectDepth.StartText = "Z1";
            this.defectDepth.TabIndex = 7;
            this.toolTipProvider.SetToolTipImage(this.defectDepth, null);
            this.defectDepth.TopBorderColor = System.Drawing.Color.Silver;
            this.defectDepth.Changed += new System.EventHandler(this.defectDepth_Changed);
            // 
            // panelAmp
            // 
            this.panelAmp.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelAmp.Controls.Add(this.pictureBox1);
            this.panelAmp.Controls.Add(this.valAmplitude);
            this.panelAmp.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelAmp.Location = new System.Drawing.Point(0, 139);
            this.panelAmp.Name = "panelAmp";
            this.panelAmp.Size = new System.Drawing.Size(694, 37);
            this.panelAmp.TabIndex = 9;
            this.toolTipProvider.SetToolTipImage(this.panelAmp, null);
            this.panelAmp.Paint += new System.Windows.Forms.PaintEventHandler(this.panelAmp_Paint);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZennoRia.Properties.Resources.DefectAmp;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            this.toolTipProvider.SetToolTipImage(this.pictureBox1, null);
            // 
            // valAmplitude
            // 
            this.valAmplitude.AllowMouseScrollWheel = true;
            this.valAmplitude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valAmplitude.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Top;
            this.valAmplitude.CaptionWidth = 0;
            this.valAmplitude.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valAmplitude.FillVisible = true;
            this.valAmplitude.Format = "0.00";
            this.valAmplitude.Image = null;
            this.valAmplitude.HardMax = 1E+07F;
            this.valAmplitude.HardMin = -1E+07F;
            this.valAmplitude.HideDisabledText = false;
            this.valAmplitude.Increment = 1F;
            this.valAmplitude.Key = null;
            this.valAmplitude.Location = new System.Drawing.Point(43, 8);
            this.valAmplitude.Max = 100F;
            this.valAmplitude.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valAmplitude.Min = 0F;
            this.valAmplitude.MinimumSize = new System.Drawing.Size(80, 15);
            this.valAmplitude.Name = "valAmplitude";
            this.valAmplitude.OverrideMax = true;
            this.valAmplitude.ScaleValue = 0F;
            this.valAmplitude.ShowDisabledValue = true;
            this.valAmplitude.Size = new System.Drawing.Size(656, 15);
            this.valAmplitude.TabIndex = 8;
            this.valAmplitude.Text = null;
            this.valAmplitude.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valAmplitude, null);
            this.valAmplitude.UnitLabel = "%";
            this.valAmplitude.UnitMode = SYTAREX.UI.UnitModes.Percent;
            this.valAmplitude.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valAmplitude.UnitWidth = 45;
            this.valAmplitude.Value = 0F;
            this.valAmplitude.ValueCM = 0F;
            this.valAmplitude.ValueDM = 0F;
            this.valAmplitude.ValueFT = 0F;
            this.valAmplitude.ValueIN = 0F;
            this.valAmplitude.ValueM = 0F;
            this.valAmplitude.ValueMM = 0F;
            this.valAmplitude.Changed += new System.EventHandler(this.spinSlider1_Changed);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 14);
            this.label1.TabIndex = 10;
            this.label1.Text = "Indication Properties";
            this.toolTipProvider.SetToolTipImage(this.label1, null);
            // 
            // frmDefectTable
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(694, 544);
            this.Controls.Add(this.pnlSliders);
            this.Controls.Add(this.gridDefects);
            this.Controls.Add(this.toolbar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.theHelpProvider.SetHelpKeyword(this, "Indications_Table.htm");
            this.theHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.MinimumSize = new System.Drawing.Size(700, 376);
            this.Name = "frmDefectTable";
            this.theHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "$1665 Indication Table";
            this.toolTipProvider.SetToolTipImage(this, null);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDefectTable_FormClosing);
            this.Load += new System.EventHandler(this.frmDefectTable_Load);
            this.Shown += new System.EventHandler(this.frmDefectTable_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDefects)).EndInit();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.pnlSliders.ResumeLayout(false);
            this.pnlSliders.PerformLayout();
            this.panelAmp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Draws a silver line along the panel's top edge. Width is the form's, which is at least
		/// as wide as the docked panel.
		/// </summary>
		private void panelAmp_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawLine(Pens.Silver, 0, 0, Width, 0);
		}

		/// <summary>
		/// Draws a black line across the top edge of the slider panel.
		/// </summary>
		private void pnlSliders_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawLine(Pens.Black, 0, 0, Width, 0);
		}

		/// <summary>
		/// Hiding the docked slider panel lets the Fill-docked grid take its space.
		/// </summary>
		private void cmdShowProperties_CheckStateChanged(object sender, EventArgs e)
		{
			pnlSliders.Visible = cmdShowProperties.Checked;
		}

        /// <summary>
        /// Writes the Reflective flag for the whole collection and requests a render. No undo
        /// snapshot is taken.
        /// </summary>
        private void cmdReflective_Click(object sender, EventArgs e)
        {
			Controller.Document.Defects.Reflective = optReflective.Checked;
			Controller.RequestRender();
		}
        #endregion

    }
}
