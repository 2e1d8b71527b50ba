/*
 * Keeps a floating item's bounds in one rectangle that Location, Size and Region all read and
 * write. Setting Location or Size changes only that part of the stored rectangle. FloatButton adds
 * text, an image and a display style to these bounds.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic.FloatUI
{
	public class FloatItem
	{
		protected Rectangle _rect;

		public Point Location
		{
			get
			{
				return this._rect.Location; 
			}
			set
			{
				this._rect.Location = value;
			}
		}

		public Size Size
		{
			get
			{
				return this._rect.Size; 
			}
			set
			{
				this._rect.Size = value;
			}
		}

		public Rectangle Region
		{
			get
			{
				return this._rect;
			}
			set
			{
				_rect = value;
			} 
		}
	}

	public class FloatButton : FloatItem
	{
		public string Text { get; set; } = "";
		public Image Image { get; set; }
		public ToolStripItemDisplayStyle DisplayStyle { get; set; }

		internal void Paint(Graphics g, Point? cursorPosition, bool isMouseDown)
		{

		}
	}
}
