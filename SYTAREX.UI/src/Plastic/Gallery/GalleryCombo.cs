/*
 * Shows the caption of one selected gallery item in a combo-style box and opens a GalleryDropDown
 * of items below it on click. A click in the drop-down comes back with the item's key, which is
 * looked up to become the selection; then OnGalleryItemChanged runs, the box repaints and Changed
 * fires, in that order. Items live in the drop-down, so selecting by key only finds items already
 * added there. The designer class adds a text baseline snap line.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using SYTAREX.Services;
using SYTAREX.UI.Popups;

namespace SYTAREX.UI.Plastic.Gallery
{
	[Designer(typeof(GalleryComboDesigner))]
	public class GalleryCombo : System.Windows.Forms.UserControl
	{
		public bool ReadOnly;
		
		bool _isMouseDown = false;
		bool _isMouseOver = false;
		
		public event SimpleEventHandler Changed;
		
		internal GalleryDropDown _dropDown;
		
		/// <summary>
		/// Starts as an empty item rather than null, so SelectedKey returns an empty key until
		/// something is chosen.
		/// </summary>
		GalleryItem _selectedItem = new GalleryItem();
		

		#region "Constructor Destructor"
		
		public GalleryCombo() 
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			InitializeComponent();
			
			_dropDown = new GalleryDropDown();
			_dropDown.ItemClicked += GalleryItemClicked;
		}

		void GalleryItemClicked(object Sender, string Key)
		{
			_selectedItem = _dropDown.Item(Key);
			OnGalleryItemChanged(Key);
			
			Invalidate();
			if (Changed != null)
				Changed(this);
		}

		protected virtual void OnGalleryItemChanged(string Key)
		{
		}
		
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// GalleryCombo
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.MaximumSize = new System.Drawing.Size(2000, 23);
			this.MinimumSize = new System.Drawing.Size(21, 23);
			this.Name = "GalleryCombo";
			this.Size = new System.Drawing.Size(150, 21);
			this.ResumeLayout(false);
		}
		#endregion
		
		public bool ShowScrollBar {
			get { return _dropDown.ShowScrollBar; }
			set { _dropDown.ShowScrollBar = value; }
		}
		
		public GalleryItem SelectedItem {
			get {
				return _selectedItem;
			}
			set {
				_selectedItem = value;
				Invalidate();
			}
		}

		public string SelectedKey {
			get {
				if (_selectedItem == null)
					return "";
				return _selectedItem.Key;
			}
			set {
				// The lookup is case-sensitive through GalleryDropDown.Item, and an unknown key
				// leaves the selection null and the box blank.
				_selectedItem = _dropDown.Item(value);
				Invalidate();
			}
		}
		
		private void ShowDropDown()
		{
			var S = sytarexScreen.GetControlScreen(this);
			
			// The list is clipped to the height of the screen that holds this control. If its
			// content is then taller, the scroll bar is switched on, and nothing here switches it
			// back off.
			if (_dropDown.List.Height > S.Bounds.Height) {
				_dropDown.List.Height = S.Bounds.Height;
			}
			if (_dropDown.List.ListHeight > _dropDown.List.Height)
				_dropDown.ShowScrollBar = true;
				
			_dropDown.Show(this, 0, Height);
		}
		
		public GalleryItem AddItem(string Key, string Caption, string Description, Image Image = null, bool Active = true)
		{
			return _dropDown.AddItem(Key, Caption, Description, Image: Image, Active: Active);
		}

		protected virtual void BeforeDropDown()
		{
			
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// With a null selection the null-conditional passes no caption, so the box is drawn
			// empty.
			ControlRenderHelper.DrawCombo(e.Graphics, this.ClientRectangle, ControlRenderHelper.StyleFromFlags(_isMouseOver, Enabled, _isMouseDown, false, false), null, _selectedItem?.Caption, Font, true, StringAlignment.Near);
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
			if (ReadOnly)
				return;
			ShowDropDown();
			return;
		}
		
	}

	internal class GalleryComboDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		//Snap the controls baseline to the cobos text baseline
		public override System.Collections.IList SnapLines {
			get {
				System.Collections.IList snapLines = base.SnapLines;
				snapLines.Add(new System.Windows.Forms.Design.Behavior.SnapLine(System.Windows.Forms.Design.Behavior.SnapLineType.Baseline, 15));
				return snapLines;
			}
		}
	}

}
