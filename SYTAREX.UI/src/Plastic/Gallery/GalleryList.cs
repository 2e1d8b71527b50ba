/*
 * Draws an owner-painted vertical stack of GalleryItem entries, with optional alternating rows,
 * separators, a hover highlight, click selection and a vertical scroll bar. LayoutItems gives each
 * item the client width (less the scroll bar when it is shown) and the padding, which makes the
 * item recompute its height, and sums those heights into the list height. LayoutList then decides
 * on the scroll bar and repaints. Mouse moves find the hovered item by adding the scroll value to
 * the mouse position, and mouse-up sends that item to its own OnClick or else to ItemClicked with
 * its key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using SYTAREX.Services;

namespace SYTAREX.UI.Plastic.Gallery
{
	public class GalleryList : System.Windows.Forms.UserControl
	{
		internal Collection<GalleryItem> _colItems = new Collection<GalleryItem>();
		/// <summary>
		/// The item under the mouse, used for the hover highlight and for clicks. It is separate
		/// from _selectedItem, which holds the lasting selection.
		/// </summary>
		GalleryItem _itemSelected;
		bool _isMouseDown = false;
		
		internal bool _blnAlternatingBackground = false;
		/// <summary>
		/// Toggled for each item during OnPaint and reset at its start, so the first row is always
		/// white and every second row uses the alternate colour.
		/// </summary>
		bool _blnBackColorOdd = false;
		bool _blnAllowSelection = false;
		bool _blnShowScrollBar = false;
		Size _sizeImagePad = new Size(3, 3);
		
		Color _colorAlternateRow = Color.WhiteSmoke;
		
		Color _colorSeperator = System.Drawing.Color.Empty;
		
		bool _blnShowSelectionHilight = true;
		
		GalleryItem _selectedItem = null;
		
		VScrollBar scrollBar;
		
		int _intListHeight = 0;
		
		public event ItemClickedHandler ItemClicked;
		public event SimpleEventHandler SelectionChanged;
		
		#region "Constructor / Destructor"
		public GalleryList() {
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer , true);
			InitializeComponent();
		}
		#endregion
		
		private void InitializeComponent() {
			this.scrollBar = new System.Windows.Forms.VScrollBar();
			this.SuspendLayout();
			// 
			// scrollBar
			// 
			this.scrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.scrollBar.Location = new System.Drawing.Point(270, 0);
			this.scrollBar.Name = "scrollBar";
			this.scrollBar.Size = new System.Drawing.Size(17, 164);
			this.scrollBar.TabIndex = 0;
			this.scrollBar.Visible = false;
			this.scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollBar_Scroll);
			this.scrollBar.ValueChanged += new System.EventHandler(this.scrollBar_ValueChanged);
			// 
			// GalleryList
			// 
			this.Controls.Add(this.scrollBar);
			this.Name = "GalleryList";
			this.Size = new System.Drawing.Size(287, 164);
			this.ResumeLayout(false);
		}
		
		#region "Properties"
	
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Collection<GalleryItem> Items {
			get { return _colItems; }
		}
		
		public bool AlternatingBackground {
			get { return _blnAlternatingBackground; }
			set { _blnAlternatingBackground = value; }
		}
		
		public Size ImagePadding {
			get { return _sizeImagePad; }
			set { _sizeImagePad = value; LayoutList(); Invalidate(); }
		}
		
		/// <summary>
		/// Returns the Height of the list in pixels
		/// </summary>
		public int ListHeight {
			// An empty list reports 32. Otherwise every item is laid out again, so each read costs
			// a full measuring pass.
			get { if (_colItems.Count == 0) return 32; LayoutItems(); return _intListHeight; }
		}

		public Color AlternateRowColor {
			get { return _colorAlternateRow; }
			set { _colorAlternateRow = value; }
		}
		
		public Color SeperatorColor {
			get { return _colorSeperator; }
			set { _colorSeperator = value; }
		}
		
		public bool AllowSelection {
			get { return _blnAllowSelection; }
			set { _blnAllowSelection = value; }
		}
		
		public GalleryItem SelectedItem {
			get { return _selectedItem; }
			set { _selectedItem = value; }
		}
		
		public bool ShowSelectionHilight {
			get { return _blnShowSelectionHilight; }
			set { _blnShowSelectionHilight = value; }
		}
		
		public bool ShowScrollBar {
			get { return _blnShowScrollBar; }
			set 
			{ 
				_blnShowScrollBar = value; 
				LayoutList();
			}
		}		
		#endregion
		
		#region "Public Functions"
		public void Clear()
		{
			_selectedItem = null;
			Items.Clear();
		}
		
		public GalleryItem AddItem(string Key, string Caption, string Descrtiption, Image Image, bool Active = true,
			object Tag = null, EventHandler OnClick = null)
		{
			GalleryItem item = new GalleryItem(Key, Caption, Descrtiption, Image, Active, Tag, OnClick);
			_colItems.Add(item);
			return item;
		}
		
		public void AddItem(GalleryItem item)
		{
			_colItems.Add(item);
		}
		
		public GalleryItem GetItem(string key)
		{
			foreach (GalleryItem item in _colItems) {
				// Keys match case-insensitively here, unlike GalleryDropDown.Item, and the first
				// match wins when keys repeat.
				if (string.Compare(item.Key, key, true) == 0)
					return item;
			}
			return null;
		}
		
		public void CloneFromGallery(GalleryList source)
		{
			Clear();
			foreach (GalleryItem item in source._colItems) {
				// The same item objects are added, so both lists share them, and a change to one
				// item shows in both lists.
				_colItems.Add(item);
			}
			LayoutList();
		}
		
		public void LayoutList()
		{	
			if (_colItems.Count == 0) {
				// With no items the scroll bar follows the setting and goes back to the top, and no
				// layout is done.
				scrollBar.Visible = _blnShowScrollBar;
				scrollBar.Value = 0;
				return;
			}
			
			LayoutItems();
			
			if (_blnShowScrollBar) {
				scrollBar.Visible = true;
				// The scroll range covers the full list height, with one page equal to the control
				// height. With a list 500 high and a control 400 high, the thumb can reach 500 -
				// 400 + 1 = 101.
				if (_intListHeight > this.ClientSize.Height) {
					scrollBar.Enabled = true;
					scrollBar.Maximum = this._intListHeight;
					scrollBar.LargeChange = this.Height;
					scrollBar.SmallChange = 32;
				} else {
					scrollBar.Enabled = false;
					scrollBar.Value = 0;
				}
			} else {
				scrollBar.Visible = false;
				scrollBar.Value = 0;
			}
			
			Invalidate();
		}
		internal void LayoutItems()
		{
			int W = this.ClientSize.Width;
			_intListHeight = 0;
			foreach (GalleryItem item in _colItems) {
				item.Client.X = 0;
				item.Client.Y = _intListHeight;
				// Setting Width and then ImagePad each makes the item recompute its height, so
				// Client.Height is current before it is added to the running total.
				item.Width = (_blnShowScrollBar ?  W - this.scrollBar.Width : W);
				item.ImagePad = _sizeImagePad;
				_intListHeight += item.Client.Height;
			}
			_intListHeight += 2; // a bit of padding so the borders show
		}
		
		#endregion
		
		#region "Paint and Mouse Handling "
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutList();
		}
		protected override void OnPaint(PaintEventArgs e)
		{

			Color BC = Color.White;
			_blnBackColorOdd = false;

			// clear the background
			e.Graphics.FillRectangle(Brushes.White, this.ClientRectangle);
			
			foreach (GalleryItem item in _colItems) {
				if (_blnAlternatingBackground) {
					_blnBackColorOdd = !_blnBackColorOdd;
					if (_blnBackColorOdd)
						BC = Color.White;
					else
						BC = _colorAlternateRow;
				}
				// The hovered item gets MouseOver, and the scroll value is passed as a negative
				// offset so items draw at their scrolled position.
				item.Paint(e, (item == _itemSelected), _isMouseDown, BC, _colorSeperator, (_selectedItem == item), _blnShowSelectionHilight,
					0 - scrollBar.Value);
			}
		}
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Fast path: while the mouse stays inside the hovered item's slot (converted to list
			// coordinates with the scroll value), no search or repaint is needed.
			if (_itemSelected != null && _itemSelected.Client.Contains(e.X, e.Y + scrollBar.Value))
				return;
				
			// Hit rectangles are built in visible coordinates by subtracting the scroll value, and
			// they span the full control width, including the scroll bar.
			Rectangle rectitem = new Rectangle(0, 0, this.Width, 32);
			
			foreach (GalleryItem item in _colItems) {
				rectitem.Y = item.Client.Y - scrollBar.Value;
				rectitem.Height = item.Client.Height;
				if (rectitem.Contains(e.Location)) {
					_itemSelected = item;
					Invalidate();
					return;
				}
			}
			
			// When the mouse is over no item, the hover is cleared, with a repaint only if
			// something was hovered.
			if (_itemSelected != null) {
				_itemSelected = null;
				Invalidate();
			}
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_itemSelected = null;
			Invalidate();
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			_isMouseDown = true;
			if (_itemSelected != null)
				Invalidate();
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_isMouseDown = false;
			if (_itemSelected != null)
				Invalidate();
				
			// The item's own handler, when it has one, takes the click and ItemClicked is not
			// raised. The item is the sender in both cases.
			if (_itemSelected != null) {
				if (_itemSelected.OnClick != null) {
					_itemSelected.OnClick.Invoke(_itemSelected, null);
				} else if (ItemClicked != null)
					ItemClicked(_itemSelected, _itemSelected.Key);
			}
		}
		
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (_blnAllowSelection) {
				// With selection allowed, a click over empty space sets the selection to null and
				// still raises SelectionChanged.
				_selectedItem = _itemSelected;
				if (SelectionChanged != null)
					SelectionChanged(this);
				Invalidate();
			}
		}
		#endregion
		
		void scrollBar_ValueChanged(object sender, EventArgs e)
		{
		}
		
		void scrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// Repaints on scroll because every drawing offset comes from scrollBar.Value.
			this.Invalidate();
		}
	}
}
