/*
 * Holds one RowList entry: its key, caption, optional image and the region rectangle that
 * RowList's layout assigns and that its paint and hit-test code read.
 */
using System;
using System.Linq;
using System.Drawing;

namespace SYTAREX.UI.Graphite
{
	class RowListItem
	{
		internal string Key = "";
		internal string Caption = "";
		internal RectangleF region;
		internal Image Image;

		public RowListItem(string caption, string key, Image image = null)
		{
			Caption = caption;
			Key = key;
			Image = image;
		}

		public int ImagePadding
		{
			get
			{
				return Image == null ? 0 : Image.Width + 4;
			}
		}

		public bool IsMouseOver(PointF _ptMouse)
		{
			return _ptMouse.IsEmpty == false && region.Contains(_ptMouse);
		}
	}
}
