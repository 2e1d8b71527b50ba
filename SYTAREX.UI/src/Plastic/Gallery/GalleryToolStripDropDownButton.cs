/*
 * Provides a menu-strip button whose drop-down is a gallery, and the GalleryDropDown that hosts a
 * GalleryList in a ToolStripControlHost. A click in the list closes the drop-down and then raises
 * its ItemClicked, which the button passes on as its own ItemClicked. With RefreshOnSelect, the
 * button also copies the item's image and caption onto its face. Before each opening the drop-down
 * resizes its host to the item width and the list height, capped at the smallest screen height.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;

namespace SYTAREX.UI.Plastic.Gallery
{
	[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.MenuStrip)]
	public class GalleryDropDownButton : SYTAREX.UI.Plastic.ToolStripDropDownButtonEx
	{
		public event ItemClickedHandler ItemClicked;
		
		bool _doRefreshOnSelect = false;
		
		public GalleryDropDownButton() : base()
		{
			// The click handler is subscribed inside the drop-down constructor, so clicks reach
			// GalleryItemClicked from the first opening.
			base.DropDown = new GalleryDropDown(GalleryItemClicked);
		}

		void GalleryItemClicked(object Sender, string Key)
		{
			GalleryDropDown MenuDropDown = this.DropDown;
			if (this.DropDown != null) {
				GalleryItem mnuItem = MenuDropDown.Item(Key);
				if (ItemClicked != null)
					ItemClicked(this, Key);
				if (_doRefreshOnSelect) {
					SelectItem(Key);
				}
			}
		}
		
		public new GalleryDropDown DropDown {
			// Returns null when base.DropDown holds a drop-down of another type, which is why
			// callers check for null.
			get { return base.DropDown as GalleryDropDown; }
		}
		
		public GalleryItem GalleryItem(string key)
		{
			GalleryDropDown ddn = this.DropDown;
			if (DropDown != null) {
				return ddn.Item(key);
			}
			return null;
		}

		/// <summary>
		/// If true the just selected item will be placed on the button face
		/// </summary>
		public bool RefreshOnSelect {
			get { return _doRefreshOnSelect; }
			set { _doRefreshOnSelect = value; }
		}
		
		/// <summary>
		///  Does a direct selection setup on the buttons image and caption
		///  from the given key or []
		/// </summary>
		/// <param name="key"></param>
		public void SelectItem(string key)
		{
			GalleryItem mnuItem = GalleryItem(key);
			if (mnuItem != null) {
				this.Image = mnuItem.Image;
				this.Text = mnuItem.Caption;
			}
		}
	}
	
	public class GalleryDropDown : ToolStripDropDown
	{
		
		public event ItemClickedHandler ItemClicked;
		
		public  GalleryList List = new GalleryList();
		ToolStripControlHost _host;
		
		public GalleryDropDown() : base()
		{
			Init();
		}
		
		public GalleryDropDown(ItemClickedHandler ItemClicked) : base ()
		{
			Init();
			if (ItemClicked != null)
				this.ItemClicked += ItemClicked;
		}
		
		/// <summary>
		/// Width in pixels of the list and of the drop-down, applied by ResizeContents.
		/// </summary>
		int _intItemWidth = 400;
		private void Init()
		{
			List.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			List.Size = new Size(400, 400);
			
			List.ItemClicked += ListItemClicked;
			_host = new ToolStripControlHost(List);
			
			_host.Padding = _host.Margin = Padding.Empty;
			this.Margin = this.Padding = Padding.Empty;
			
			ResizeContents();
			
			// When the list is disposed, the drop-down drops its reference to it and disposes
			// itself as well.
			List.Disposed += delegate (object o, EventArgs e) {
				List = null;
				this.Dispose(true);
			};
			
		}

		void ListItemClicked(object Sender, string Key)
		{
			// Closing comes before the event, so handlers run with the drop-down already closed.
			Close();
			OnItemClicked(Sender, Key);
		}
		
		protected virtual void OnItemClicked(object Sender, string Key)
		{
			if (ItemClicked != null)
				ItemClicked(Sender, Key);
		}
		
		#region "Properites and members"

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new Collection<GalleryItem> Items {
			get { return List._colItems; }
		}
		
		public GalleryItem Item(string Key)
		{
			foreach (GalleryItem item in List._colItems) {
				// An exact, case-sensitive match; the first item with the key is returned, or null
				// when there is none.
				if (string.Compare(item.Key, Key) == 0)
					return item;
			}
			return null;
		}
		
		public bool AlternatingBackground {
			get { return List._blnAlternatingBackground; }
			set { List._blnAlternatingBackground = value; }
		}
		
		public int ItemWidth {
			get { return _intItemWidth; }
			set { _intItemWidth = value;
				ResizeContents();
			}
		}
		
		public bool ShowScrollBar {
			get { return List.ShowScrollBar; }
			set { List.ShowScrollBar = value; }
		}
		
		public Size ImagePadding {
			get { return List.ImagePadding; }
			set { List.ImagePadding = value; }
		}
		#endregion
		
		#region "Public Functions"
		/// <summary>
		/// Removes the host, sizes the list, host and drop-down to ItemWidth by the capped list
		/// height, then adds the host back. Example: ItemWidth 400, a list height of 900 and a
		/// smallest screen 768 high give a 400 by 768 list. Setting the minimum, maximum and size
		/// together pins the list to exactly that size.
		/// </summary>
		public void ResizeContents()
		{
			// unhook the host
			base.Items.Remove(_host);
			
			// never taller than the smallest screen

			int H1 = List.ListHeight;
			if (H1 > SYTAREX.Services.sytarexScreen.MinScreenHeight())
				H1 = SYTAREX.Services.sytarexScreen.MinScreenHeight();
				
			List.Size = List.MaximumSize = List.MinimumSize = new Size(_intItemWidth, H1);
			
			_host.Size = List.Size;
			this.Size = List.Size;
			List.Location = Point.Empty;

			// and rehook it
			base.Items.Add(_host);
			UpdateRegion();
			// The size is set once more after the host is re-added and the region updated, so the
			// final size is the list size.
			this.Size = List.Size;
		}
		
		protected void UpdateRegion()
		{
			// The old region is disposed before it is replaced, and the list's region shape is
			// copied only when the list has one.
			if (this.Region != null) {
				this.Region.Dispose();
				this.Region = null;
			}
			if (List.Region != null) {
				this.Region = List.Region.Clone();
			}
		}

		
		public void LayoutList()
		{
			List.LayoutList();
		}
		
		public void ClearItems()
		{
			List.Clear();
		}
		
		// We add GalleryItem  with all param's - but give some defaults, to simplyfy the
		// call in the most common instance
		public virtual GalleryItem AddItem(string Key, string Caption, string Descrtiption, 
			Image Image = null, bool Active = true, EventHandler OnClick = null, 
			object Tag = null)
		{
			return List.AddItem(Key, Caption, Descrtiption, Image, Active, Tag, OnClick);
		}
		
		// this is provided for completeness - AddItem() above also available
		public void AddItem(GalleryItem item)
		{
			List.AddItem(item);
		}
		#endregion
		
		protected override void  OnOpening(CancelEventArgs e)
		{
			base.OnOpening(e);
			// Measures again on each opening, so items added since the last opening are fitted.
			ResizeContents();
		}
	}
}
