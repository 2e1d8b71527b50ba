/*
 * Shows a combo-style box whose text is the comma-joined list of the checked entries of a checkbox
 * ListView, and drops that ListView down in a popup below the box when clicked. Value and the
 * check marks are synced both ways: opening the popup sets the checks from Value, and each check
 * change rebuilds Value and repaints. The mouse-over and mouse-down flags only choose the painted
 * combo style.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using SYTAREX.UI.Popups;
using SYTAREX.Services;

namespace SYTAREX.UI.Plastic.Gallery
{
	[Designer(typeof(GalleryComboDesigner))]
	public class DropDownListView : System.Windows.Forms.UserControl
	{
		
		public bool ReadOnly;
		
		bool _isMouseDown = false;
		bool _isMouseOver = false;
		int _dropDownHeight = 400;
		
		Popup _dropDown;
		
		ListView _listView;
		
		string _value = "";

		#region "Constructor and Destructor"
		public DropDownListView() 
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.InitializeComponent();
			
			_listView = new ListView();
			_listView.View = View.List;
			_listView.CheckBoxes = true;
			
			// Each check change rewrites Value, so while the popup is open Value stays equal to
			// the comma-joined checked texts.
			_listView.ItemChecked += ListItemChecked;
			
			// These sizes, set after InitializeComponent, raise its 21-pixel minimum width to 100,
			// while the height stays fixed at 23.
			MinimumSize = new Size(100, 23);
			MaximumSize = new Size(2000, 23);
		}

		void ListItemChecked(object sender, ItemCheckedEventArgs e)
		{
			ListToValue();
			Invalidate();
		}
		
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			_listView.ItemChecked -= ListItemChecked;
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// DropDownListView
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.MaximumSize = new System.Drawing.Size(2000, 23);
			this.MinimumSize = new System.Drawing.Size(21, 23);
			this.Name = "DropDownListView";
			this.Size = new System.Drawing.Size(392, 21);
			this.ResumeLayout(false);
		}
		#endregion
		
		public int DropDownHeight {
			get { return _dropDownHeight; }
			set { _dropDownHeight = value; }
		}

		[Browsable(false)]
		public ListView List {
			get { return _listView; }
		}
		
		public string Value {
			get {
				return _value;
			}
			set {
				_value = value;
				Invalidate();
			}
		}

		public void Add(string text)
		{
			List.Items.Add(text);
		}

		private void ListToValue()
		{
			var values = new List<string>();
			foreach (ListViewItem item in _listView.Items) {
				if (item.Checked)
					values.Add(item.Text);
			}
			// Example: checked items A and C give "A,C", and no checked items give an empty
			// string.
			Value = string.Join(",", values);
		}
		private void ValueToList()
		{
			// Empty parts are dropped, so "A,,C" checks A and C. Matching is exact and
			// case-sensitive, and an item text that contains a comma is split apart here and never
			// matches.
			var values = new List<string>(Value.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries));
			foreach (ListViewItem item in _listView.Items) {
				item.Checked = values.Contains(item.Text);
			}
		}
		
		
		
		private void ShowDropDown()
		{
			// The list takes the control's current width on every open, while the popup wrapping
			// it is created once and then reused.
			_listView.Size = new Size(Width, _dropDownHeight);
			
			if (_dropDown == null)
				_dropDown = new Popup(_listView);
			ValueToList();
			_dropDown.Show(this, 0, Height);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			ControlRenderHelper.DrawCombo(e.Graphics, this.ClientRectangle, ControlRenderHelper.StyleFromFlags(_isMouseOver, Enabled, _isMouseDown, false, false), null, _value, Font, true, StringAlignment.Near);
		}
		
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			_isMouseOver = true;
			Invalidate();
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_isMouseOver = false;
			Invalidate();
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			_isMouseDown = true;
			Invalidate();
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_isMouseDown = false;
			Invalidate();
		}
		
		protected override void OnClick(EventArgs e)
		{
			// A click while the popup is visible only closes it, even when ReadOnly is set.
			if ((_dropDown != null) && _dropDown.Visible) {
				_dropDown.Close();
				return;
			}
			if (ReadOnly)
				return;
			ShowDropDown();
			return;	
		}
		
		
	}
}
