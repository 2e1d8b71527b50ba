/*
 * A horizontal strip of selectable caption buttons that keeps at most one item selected and can
 * draw a suffix text after them. Adding items, setting the selection and changing the ordering
 * flags all run LayoutItems, which gives each item its region rectangle and then repaints. OnPaint
 * draws each region as a button. The mouse handlers hit-test the last tracked pointer position
 * against the same regions to change the selection and raise Changed. With HideInactiveOptions
 * set, the strip shows only the selected caption until the pointer moves over it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace SYTAREX.UI.Graphite
{
	public class RowList : Control
	{
		/// <summary>
		/// Raised only by a mouse click that lands on an item; setting SelectedItem in code does
		/// not raise it.
		/// </summary>
		public event SimpleEventHandler Changed;

		/// <summary>
		/// Drawn to the right of the buttons, or after the selected caption when collapsed; an
		/// empty value draws nothing.
		/// </summary>
		public string Suffix { get; set; } = "";

		private List<RowListItem> _items = new List<RowListItem>();

		/// <summary>
		/// Null means nothing is selected, and SelectedItem then reads as an empty string.
		/// </summary>
		private RowListItem _selectedItem = null;

		/// <summary>
		/// Last pointer position over the control. PointF.Empty means the pointer is outside, which
		/// turns off hover styling and lets the collapsed view show.
		/// </summary>
		private PointF _ptMouse = PointF.Empty;
		private bool _isMouseDown = false;

		private Color _colorNormal = Color.AliceBlue;
		private Color _colorHilight = Color.FromArgb(255, 220, 80);
		private Color _colorSelected = Color.FromArgb(255, 185, 40);
		private bool _showSelectedFirst = true;
		private bool _showBorder = false;
		private bool _hideInactiveOptions = false;
		private bool _allowEmptySelection = false;
		private CaptionAlignments _alignment = CaptionAlignments.Left;
		/// <summary>
		/// Values below 1 mean each item is sized to its caption instead of using a fixed width.
		/// </summary>
		private int _fixedWidth = -1;
		private int _buttonPadding = 6;
		private bool _isReadOnly = false;

		public RowList()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			InitializeComponent();
		}


		public Color ColorNormal
		{
			get { return _colorNormal; }
			set { _colorNormal = value; }
		}

		public Color ColorHilight
		{
			get { return _colorHilight; }
			set { _colorHilight = value; }
		}

		public Color ColorSelected
		{
			get { return _colorSelected; }
			set { _colorSelected = value; }
		}


		/// <summary>
		/// Takes effect on the next LayoutItems call; the setter itself does not re-layout.
		/// </summary>
		public CaptionAlignments Alignment
		{
			get { return _alignment; }
			set { _alignment = value; }
		}

		public int Count
		{
			get { return _items.Count; }
		}

		/// <summary>
		/// Takes effect on the next LayoutItems call; the setter itself does not re-layout.
		/// </summary>
		public int FixedWidth
		{
			get { return _fixedWidth; }
			set { _fixedWidth = value; }
		}

		public bool ShowBorder
		{
			get { return _showBorder; }
			set
			{
				_showBorder = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Horizontal gap between items; takes effect on the next layout.
		/// </summary>
		public int ButtonPadding
		{
			get { return _buttonPadding; }
			set { _buttonPadding = value; }
		}

		/// <summary>
		/// When set, mouse moves, presses and clicks are ignored, so hover never updates and a
		/// collapsed list stays collapsed.
		/// </summary>
		public bool ReadOnly
		{
			get { return _isReadOnly; }
			set { _isReadOnly = value; }
		}


		/// <summary>
		/// The caption doubles as the key, so SelectedItem must be set to the caption to select
		/// this item.
		/// </summary>
		public void AddItem(string caption, Image image = null)
		{
			_items.Add(new RowListItem(caption, caption, image));
			LayoutItems();
		}

		public void AddItem(string key, string caption, Image image = null)
		{
			_items.Add(new RowListItem(caption, key, image));
			LayoutItems();
		}

		public string SelectedItem
		{
			get
			{
				return _selectedItem == null ? "" : _selectedItem.Key;
			}
			// An unknown key clears the selection, and with duplicate keys the first matching item
			// wins.
			set
			{
				_selectedItem = null;
				foreach(var item in _items)
				{
					if (item.Key == value)
					{
						_selectedItem = item;
						break;
					}
				}
				LayoutItems();
			}
		}

		public bool ShowSelectedFirst
		{
			get { return _showSelectedFirst; }
			set
			{
				_showSelectedFirst = value;
				LayoutItems();
			}
		}

		public bool HideInactiveOptions
		{
			get { return _hideInactiveOptions; }
			set
			{
				_hideInactiveOptions = value;
				LayoutItems();
			}
		}

		public bool AllowEmptySelection
		{ get => _allowEmptySelection; set => _allowEmptySelection = value; }


		/// <summary>
		/// Places each item's region from left to right, shifts them all for centered alignment,
		/// then repaints. Reading Handle creates the window handle if it does not exist yet.
		/// </summary>
		public void LayoutItems()
		{
			int xPos = 0 ;

			using (var g = Graphics.FromHwnd(Handle))
			using (var boldFont = new Font(Font, FontStyle.Bold))
			{
				//---------------------------------------------------------
				//	Calc Layout for Selected Item (if not null)
				//---------------------------------------------------------
				if (_selectedItem != null)
				{
					// The selected item goes first when either flag is set, and hidden options
					// also give it a 6 px inset. Its width is not measured here; it keeps the
					// width from the pass that last laid it out as a normal item.
					if (_showSelectedFirst || _hideInactiveOptions)
					{
						if (_hideInactiveOptions)
						{
							xPos += 6;
						}

						_selectedItem.region.X = xPos;
						xPos += ((int)_selectedItem.region.Width + _buttonPadding);
					}
				}

				//---------------------------------------------------------
				//	Calc Layout for Other Items
				//---------------------------------------------------------
				foreach(var item in _items)
				{
					// Skips the selected item only when it was already placed first above.
					if ((!_showSelectedFirst && !_hideInactiveOptions) || _selectedItem != item)
					{
						if (_fixedWidth < 1)
						{
							// Measured in bold so the button fits its selected style. For example,
							// a 40.5 px caption with no image gives a width of 46.5, and with
							// padding 6 the next item starts at 46 + 6 = 52 because the width is
							// truncated.
							item.region = new RectangleF(xPos, 0, g.MeasureString(item.Caption, boldFont).Width + item.ImagePadding + 6, Height);
						}
						else
						{
							item.region = new RectangleF(xPos, 0, _fixedWidth, Height);
						}
						xPos += ((int)item.region.Width + _buttonPadding);
					}
				}

				//---------------------------------------------------------
				//	Set Horizontal Offset for Centered Rows
				//---------------------------------------------------------
				if (_alignment == CaptionAlignments.Center)
				{
					//---------------------------------------------------------
					//	Calc total Width
					//---------------------------------------------------------
					float width = 0;
					// The rightmost edge serves as the content width, since items are placed from
					// 0 upward.
					foreach (var item in _items)
					{
						if (item.region.Right > width)
						{
							width = item.region.Right;
						}
					}

					//---------------------------------------------------------
					//	Nudge all items to the right by that value 
					//---------------------------------------------------------
					float offsetX = (Width - width) / 2;
					// Half the spare width goes on the left: a control 200 wide with content
					// ending at 120 shifts every item by 40. Content wider than the control gives
					// a negative shift.
					foreach (var item in _items)
					{
						item.region.X += offsetX;
					}
				}
			}

			Invalidate();
		}


		protected override void OnResize(EventArgs e)
		{
			// Any alignment other than Left re-runs the layout so the centering offset follows the
			// new Width.
			if (Alignment != CaptionAlignments.Left)
			{
				LayoutItems();
			}
			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Rectangle rectText;

			var gr = e.Graphics;
			gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			using (var boldFont = new Font(Font, FontStyle.Bold))
			{
				using (var regularFont = new Font(Font, FontStyle.Regular))
				{
					using (var fmt = new StringFormat())
					{
						fmt.LineAlignment = StringAlignment.Center;

						// Collapsed view: only the selected caption and the suffix are drawn. With
						// no selection, only the optional border appears.
						if (_hideInactiveOptions && _ptMouse.IsEmpty)
						{
							if (_selectedItem != null)
							{
								rectText = ClientRectangle;
								rectText.Inflate(-10, 0);

								if (_selectedItem.Image != null)
								{
									gr.DrawImageCenterLeft(_selectedItem.Image, ClientRectangle);
									// The caption starts after the image width plus 4 px.
									rectText = rectText.NudgeLeftSide(_selectedItem.ImagePadding);
								}

								gr.DrawString(_selectedItem.Caption, regularFont, Brushes.Black, rectText, fmt);

								rectText = ClientRectangle;
								rectText.Width--;
								rectText.Height--;

								if (!string.IsNullOrEmpty(Suffix))
								{
									var size = gr.MeasureString(_selectedItem.Caption, boldFont);
									// The suffix is placed after the caption measured in bold,
									// plus 10 px and the image padding, while the caption itself
									// is drawn in the regular font.
									rectText = rectText.NudgeLeftSide((int)size.Width + 10 + (_selectedItem.Image != null ? _selectedItem.ImagePadding : 0));

									gr.DrawString(Suffix, regularFont, Brushes.Black, rectText, fmt);
								}

							}
						}
						else
						{
							int xRight = 0;

							fmt.Alignment = StringAlignment.Center;
							foreach (var btn in _items)
							{
								// Hover and pressed states come from the stored pointer, so the
								// pressed look only shows on the item under the pointer while a
								// button is held.
								Plastic.ControlRenderHelper.DrawCombo(e.Graphics, btn.region.ToRectangle(),
									Plastic.ControlRenderHelper.StyleFromFlags(btn.IsMouseOver(_ptMouse), Enabled, btn.IsMouseOver(_ptMouse) && _isMouseDown, btn == _selectedItem, false),
									btn.Image,
									btn.Caption,
									btn == _selectedItem ? boldFont : Font, false, StringAlignment.Center);


								// After the loop this holds the right edge of the rightmost
								// item, and the suffix is drawn after it.
								xRight = Math.Max(xRight, (int)btn.region.Right);
							}
							if (!string.IsNullOrEmpty(Suffix))
							{
								fmt.Alignment = StringAlignment.Near;
								rectText = new Rectangle(xRight + 10, 0, Width, Height);

								gr.DrawString(Suffix, regularFont, Brushes.Black, rectText, fmt);
							}
						}

						//---------------------------------------------------------
						//	Draw Border last
						//---------------------------------------------------------
						if (_showBorder)
						{
							// Width and height are reduced by 1 so the right and bottom edges of
							// the outline fall inside the client area.
							var r = ClientRectangle;
							r.Width--;
							r.Height--;
							e.Graphics.DrawRectangle(Pens.DimGray, r);
						}
					}
				}
			}
		}


		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!_isReadOnly)
			{
				_ptMouse = e.Location;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Clearing the point removes hover styling and, with hidden options, collapses the
			// strip again.
			_ptMouse = PointF.Empty;
			Invalidate();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);

			if (!_isReadOnly)
			{
				// Clearing first means a click on empty space leaves nothing selected; without
				// this flag such a click keeps the old selection.
				if (_allowEmptySelection)
				{
					_selectedItem = null;
				}

				if (!_ptMouse.IsEmpty)
				{
					foreach (var item in _items)
					{
						// Tests the last move position rather than the click location. The first
						// matching item becomes selected and Changed fires, even if that item was
						// already selected.
						if (item.region.Contains(_ptMouse))
						{
							_selectedItem = item;
							Changed?.Invoke(this);
							break;
						}
					}
				}
				// Re-layout is needed because the newly selected item may move to the front.
				LayoutItems();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (!_isReadOnly)
			{
				_isMouseDown = true;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (!_isReadOnly)
			{
				_isMouseDown = false;
				Invalidate();
			}
		}

		/// <summary>
		/// Does not re-layout or raise Changed.
		/// </summary>
		public void Clear()
		{
			_selectedItem = null;
			_items.Clear();
			Invalidate();
		}

		/// <summary>
		/// Keys are returned in insertion order.
		/// </summary>
		public string[] GetKeyItems()
		{
			return _items.Select(i=>i.Key).ToArray();
		}

		protected override void Dispose(bool disposing)
		{
			// Any exception from base disposal is caught and discarded.
			try
			{
				base.Dispose(disposing);
			}
			catch
			{
			}
		}


		private void InitializeComponent()
		{
		}
	}

}
