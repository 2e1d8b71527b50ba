/*
 * Represents one gallery entry with a key, a caption, a description and an optional image, and
 * sizes and draws itself. Its Client rectangle is its layout slot: the owning list sets X, Y and
 * Width, and each change of width, image or image padding recomputes the height through SetHeight.
 * Paint draws the background, the image, a bold caption, a wrapped description and a separator
 * inside that slot, shifted by a vertical scroll offset.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using SYTAREX.Services;

namespace SYTAREX.UI.Plastic.Gallery
{
	public class GalleryItem : IDisposable
	{
		Size _sizeImagePad = new Size(0, 0);
		
		object _tag;
		string _strKey = "";
		string _strCaption = "";
		string _strDesciption = "";
		bool _blnActive = true;
		Image _imgImage = null;
		
		Color _BackColor = System.Drawing.Color.White;
		
		/// <summary>
		/// When set, the owning list invokes this on mouse-up instead of raising its own
		/// ItemClicked event.
		/// </summary>
		internal EventHandler OnClick;
		
		
		
		/// <summary>
		/// A 32 by 32 slot until a width is assigned. Y is the item's offset inside the whole list,
		/// not inside the visible area.
		/// </summary>
		internal Rectangle Client = new Rectangle(0, 0, 32, 32);

		public GalleryItem(){
		}
		
		public GalleryItem(string Key, string Caption, string Descrtiption, Image Image = null, bool Active = true, 
			object Tag = null, EventHandler OnClick = null)
		{
			_strKey = Key;
			_strCaption = Caption;
			_strDesciption = Descrtiption;
			this.Image = Image;
			_BackColor = BackColor;
			_blnActive = Active;
			_tag = Tag;
			this.OnClick = OnClick;
		}
		
		public object Tag {
			get { return _tag; }
			set { _tag = value; }
		}
		
		public Image Image {
			get { return _imgImage; }
			set { _imgImage = value; SetHeight(); }
		}
		
		public string Caption {
			get { return _strCaption; }
			set { _strCaption = value; }
		}
		
		public string Description {
			get { return _strDesciption; }
			set { _strDesciption = value; }
		}
		
		public Size ImagePad {
			get { return _sizeImagePad; }
			set { _sizeImagePad = value; SetHeight(); }
		}
		
		public string Key {
			get { return _strKey; }
			set { _strKey = value; }
		}
		
		public int Width {
			get { return Client.Width;}
			set 
			{
				Client.Width = value;
				SetHeight();
			}
		}
		public Color BackColor {
			get { return _BackColor;}
			set { _BackColor = value; }
		}
		
		/// <summary>
		/// The height is the larger of two values: the image height plus padding above and below,
		/// and the measured caption plus description height plus 6. Example: a 32-pixel image with
		/// padding 3 gives 38, and text measuring 14 and 26 gives 46, so the height is 46. The
		/// description wraps at the width minus one padding and the image width.
		/// </summary>
		internal void SetHeight(){
			int H1 = 0;
			int H2 = 0;
			
			if (_imgImage != null)
				H2 = _imgImage.Height + (int)(_sizeImagePad.Height * 2);
			
			// work out the text size
			using(var fDescription = new Font("Tahoma", 8))
			{
				using(var fCaption = new Font(fDescription, FontStyle.Bold))
				{
					// A temporary Label provides a Graphics for measuring outside of painting, and
					// both are disposed once measuring is done.
					var l = new Label();
					var g = l.CreateGraphics();
					var s1 = g.MeasureString(_strCaption, fCaption, Client.Width);
					
					SizeF s2 = new SizeF(0,0);
					
					if (_imgImage != null)
						s2 = g.MeasureString(_strDesciption, fDescription, Client.Width - _sizeImagePad.Width - _imgImage.Width);
					else
						s2 = g.MeasureString(_strDesciption, fDescription, Client.Width);
					H1 = (int)(s1.Height + s2.Height) + 6;
					g.Dispose();
					l.Dispose();
				}
			}
			
			Client.Height = (H1 > H2) ? H1 : H2;
		}
		
		public void Paint(PaintEventArgs e, bool MouseOver, bool MouseDown, Color BackColor, Color SeperatorColor, bool Selected, bool ShowSelectionHilight, int OffsetY)
		{
			
			// P is the slot moved by OffsetY, which the list passes as the negative scroll value,
			// and it always starts at X 0.
			var P = new Rectangle(0, Client.Y + OffsetY, Client.Width, Client.Height); // top left,
			
			Brush br = Brushes.Black;
			
			// The hover highlight takes priority over the selected fill. Inactive items, or a
			// highlight that is switched off, fall back to the selected or plain background.
			if (MouseOver && _blnActive && ShowSelectionHilight) {
				
				if (MouseDown)
					PlasticGradientRenderer.DrawGradientRectangle(e.Graphics, P, PlasticGradientRenderer.ColorsPressed, ButtonBorders.Full);
				else
					PlasticGradientRenderer.DrawGradientRectangle(e.Graphics, P, PlasticGradientRenderer.ColorsSelected, ButtonBorders.Full);
					
			} else {
				
				if (Selected) {
					e.Graphics.FillRectangle(Brushes.RoyalBlue, P);
	                br = Brushes.White;
				} else
					e.Graphics.FillRectangle(new SolidBrush(BackColor), P);				
			}

			int Adj1 = 0; // the left edge of the text
			
			// Draw the image and offset the text accordingly
			
			if (_imgImage != null) {
				// put the image at the far left with Pad on top and bottom
				e.Graphics.DrawImage(_imgImage, P.X + _sizeImagePad.Width, P.Y + _sizeImagePad.Height);
				// Text starts after the image and the padding on both sides, e.g. 32 + 3 * 2 = 38
				// pixels in.
				Adj1 = _imgImage.Width + _sizeImagePad.Width * 2;
			}

			// Draw the text
			using(var fDescription = new Font("Tahoma", 8))
			{
				using(var fCaption = new Font(fDescription, FontStyle.Bold))
				{
					var szC = e.Graphics.MeasureString(_strCaption, fCaption, P.Width);
					if (_strCaption.Length > 0) {
						e.Graphics.DrawString(_strCaption, fCaption, br, P.X + Adj1, P.Y + 2);
						// only draw the desciption if there is a caption
						if (_strDesciption.Length > 0) {
							// The description box starts below the measured caption and keeps 4
							// pixels clear on the right and bottom, so the text wraps inside the
							// item.
							Rectangle R = new Rectangle(P.X + Adj1, P.Y + 2, P.Width - Adj1 - 4, P.Height - 4);
							R.Y += (int)(szC.Height);
							R.Height -= (int)szC.Height;
							e.Graphics.DrawString(_strDesciption, fDescription, br, R);
						}
					}
				}
			}
			
			// paint the separator
			if (SeperatorColor != System.Drawing.Color.Empty) {
				// A separator colour of Color.Empty means no line; any other colour draws a line
				// on the item's last pixel row.
				e.Graphics.DrawLine(new Pen(SeperatorColor), P.X, P.Bottom - 1, P.Right, P.Bottom - 1);
			}
		}
		
		public void Dispose()
		{
			if (_imgImage != null)
				_imgImage.Dispose();
		}
	}
}
