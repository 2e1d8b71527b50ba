using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI;
using SYTAREX.UI.Plastic.Gallery;
using SYTAREX.UI.Services;

namespace ZennoRia
{
	/// <summary>
	/// A tool-strip button that picks one value from a gallery; the button shows the picked
	/// value's image and caption. Bound like a field through ObjectBinder (Value), and reports a
	/// pick the user makes with BoundPropertyChanged. Gallery items carry their value as Tag.
	/// </summary>
	public class ToolStripGenericPicker<T> : ToolStripDropDownButton, IObjectBinderColumn, IObjectBinderChangeNotification
	{
		private readonly Dictionary<T, Image> _images;
		private readonly Dictionary<T, string> _captions;
		private T _currValue;

		public event SimpleEventHandler BoundPropertyChanged;

		public ToolStripGenericPicker(T initialValue, Func<ItemClickedHandler, GalleryDropDown> gallery, Dictionary<T, Image> images, Dictionary<T, string> captions)
		{
			_images = images;
			_captions = captions;
			DropDown = gallery(OnItemClicked);
			CurrValue = initialValue;
		}

		/// <summary>
		/// The picked value; setting it from code does not raise BoundPropertyChanged.
		/// </summary>
		public T CurrValue
		{
			get { return _currValue; }
			set
			{
				_currValue = value;
				if (_images != null && value != null && _images.TryGetValue(value, out Image image))
					Image = image;
				if (_captions != null && value != null && _captions.TryGetValue(value, out string caption))
					Text = ToolTipText = caption;
			}
		}

		public object Value
		{
			get { return CurrValue; }
			set { CurrValue = (T)value; }
		}

		private void OnItemClicked(object sender, string key)
		{
			GalleryItem item = (DropDown as GalleryDropDown)?.Item(key);
			if (item == null || !(item.Tag is T))
				return;
			CurrValue = (T)item.Tag;
			BoundPropertyChanged?.Invoke(this);
		}
	}
}
