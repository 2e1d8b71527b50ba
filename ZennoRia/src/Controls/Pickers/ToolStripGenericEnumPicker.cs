using System;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Plastic.Gallery;
using SYTAREX.UI.Services;

namespace ZennoRia
{
	/// <summary>
	/// A tool-strip button that picks a value of an enum from a gallery whose item keys are the
	/// enum's names; the button shows the picked item's image and caption. Bound through
	/// ObjectBinder (Value); a pick the user makes raises BoundPropertyChanged.
	/// </summary>
	public class ToolStripGenericEnumPicker<T> : ToolStripDropDownButton, IObjectBinderColumn, IObjectBinderChangeNotification
		where T : struct, IConvertible
	{
		private T _currValue;

		public event SimpleEventHandler BoundPropertyChanged;

		public ToolStripGenericEnumPicker(T initialValue, Func<ItemClickedHandler, GalleryDropDown> gallery)
		{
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
				GalleryItem item = (DropDown as GalleryDropDown)?.Item(value.ToString());
				if (item != null)
				{
					Image = item.Image;
					Text = ToolTipText = item.Caption;
				}
				else
					Text = ToolTipText = value.ToString();
			}
		}

		public object Value
		{
			get { return CurrValue; }
			set
			{
				if (value is T t)
					CurrValue = t;
				else if (Enum.TryParse(SafeDataCaster.ToString(value, ""), out T parsed))
					CurrValue = parsed;
			}
		}

		private void OnItemClicked(object sender, string key)
		{
			if (!Enum.TryParse(key, out T value))
				return;
			CurrValue = value;
			BoundPropertyChanged?.Invoke(this);
		}
	}
}
