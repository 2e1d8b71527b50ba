/*
 * A horizontal range selector: a bar from Start to Start + Length inside Min..Max that can be
 * dragged as a whole or resized from either end. CalcLayout turns the values into pixel rectangles
 * and requests a repaint. OnMouseDown hit-tests those rectangles to choose a drag mode.
 * OnMouseMove converts the pointer back to values with ScreenToValue, updates Start and Length,
 * re-lays out and raises Changed. Setting the public properties only re-lays out, with no range
 * checks and no Changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
	public class ScaleScrollBarH : Control
	{
		public event SimpleEventHandler Changed;

		private int _Min = 0;
		private int _Max = 100;
		private int _Start = 10;
		private int _Length = 50;

		private RectangleF _rectBar;
		private RectangleF _rectHandleLeft;
		private RectangleF _rectHandleRight;
		private RectangleF _rectClient;

		/// <summary>
		/// Point.Empty means no button is held; OnMouseMove only drags while a press point is
		/// stored.
		/// </summary>
		private Point _ptMouseDown = Point.Empty;
		private ScrollEditModes _ScrollEditMode;
		/// <summary>
		/// Pixel distance between the pointer and the grabbed handle or bar edge at press time, so
		/// that point keeps its place relative to the pointer during the drag.
		/// </summary>
		private float _offsetMouse;

		public ScaleScrollBarH()
		{
			SetStyle(
				  ControlStyles.ResizeRedraw
				| ControlStyles.SupportsTransparentBackColor
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer
				, true);

			CalcLayout();
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			_ptMouseDown = e.Location;

			// The end zones are squares of the client height at each end of the bar. The left one
			// is tested first, so it wins when the bar is shorter than two zones.
			if (new RectangleF(_rectBar.Left, 0, _rectClient.Height, _rectClient.Height).Contains(_ptMouseDown))
			{
				_ScrollEditMode = ScrollEditModes.SizeLeft;
				_offsetMouse = _rectHandleLeft.X - e.Location.X;
				return;
			}

			if (new RectangleF(_rectBar.Right - _rectClient.Height, 0, _rectClient.Height, _rectClient.Height).Contains(_ptMouseDown))
			{
				_ScrollEditMode = ScrollEditModes.SizeRight;
				_offsetMouse = _rectBar.Right - e.Location.X;
				return;
			}

			if (_rectBar.Contains(_ptMouseDown))
			{
				_ScrollEditMode = ScrollEditModes.Position;
				_offsetMouse = e.Location.X - _rectBar.Left;
				return;
			}

			_ScrollEditMode = ScrollEditModes.None;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_ptMouseDown = Point.Empty;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (new RectangleF(_rectBar.Left, 0, _rectClient.Height, _rectClient.Height).Contains(e.Location))
			{
				Cursor = Cursors.PanWest;
			}
			else if (new RectangleF(_rectBar.Right - _rectClient.Height, 0, _rectClient.Height, _rectClient.Height).Contains(e.Location))
			{
				Cursor = Cursors.PanEast;
			}
			else if (_rectBar.Contains(e.Location))
			{
				Cursor = Cursors.SizeWE;
			}
			else
			{
				Cursor = Cursors.Default;
			}

			if (!_ptMouseDown.IsEmpty)
			{
				if (_ScrollEditMode == ScrollEditModes.SizeLeft)
				{
					// Start and Length shift by the same amount, so End stays fixed. The move is
					// dropped if Start would go below Min or Length would reach 0.
					int diff = ScreenToValue(e.Location.X + _offsetMouse) - _Start;
					if (_Start + diff >= _Min && _Length - diff > 0)
					{
						_Start += diff;
						_Length -= diff;
					}

					CalcLayout();
					// Changed fires on every drag move, even when the move was dropped.
					RaiseChanged();
					return;
				}

				if (_ScrollEditMode == ScrollEditModes.SizeRight)
				{
					int diff = ScreenToValue(e.Location.X + _offsetMouse) - End;
					// Accepted only while the new end stays within Max and above Start. The Length
					// setter already re-lays out before the call below.
					if (Start + Length + diff <= Max && Start + Length + diff > Start)
					{
						Length += diff;
					}

					CalcLayout();
					RaiseChanged();
					return;
				}

				if (_ScrollEditMode == ScrollEditModes.Position)
				{
					// The value under the bar's new left edge, clamped so the whole bar stays
					// within Min..Max.
					int diff = ScreenToValue(e.Location.X - _offsetMouse);
					if (diff < _Min)
					{
						_Start = _Min;
					}
					else if (_Length + diff > _Max)
					{
						_Start = _Max - _Length;
					}
					else
					{
						_Start = diff;
					}
					CalcLayout();
					RaiseChanged();
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			CalcLayout();
		}

		private int ValueToScreen(int Value)
		{
			return (Width / Max) * (Value - Min);
		}


		/// <summary>
		/// Truncates toward zero: with Width 200, Min 0 and Max 100, X = 51 maps to 25.
		/// </summary>
		private int ScreenToValue(float X) { return (int)((X * (Max - Min)) / Width) + _Min; }

		private void RaiseChanged()
		{
			Changed?.Invoke(this);
		}

		public int Min { get { return _Min; } set { _Min = value; CalcLayout(); } }
		public int Max { get { return _Max; } set { _Max = value; CalcLayout(); } }
		public int Start { get { return _Start; } set { _Start = value; CalcLayout(); } }
		public int End { get { return _Start + _Length; } set { _Length = value - _Start; CalcLayout(); } }
		public int Length { get { return _Length; } set { _Length = value; CalcLayout(); } }

		/// <summary>
		/// Width 203 gives a 200 px client, so with Min 0 and Max 100 the scale is 2, and Start 10
		/// with Length 50 gives a bar starting at X 20 that is 100 px wide. The round handles are
		/// squares inset 2 px at each end. ForcePaint repaints at once through Refresh; otherwise
		/// Invalidate queues a repaint.
		/// </summary>
		private void CalcLayout(bool Invalidate = true, bool ForcePaint = false)
		{
			_rectClient = new RectangleF(1,
				0,
				Width - 3,
				Height - 1);

			float scale = _rectClient.Width / (Max - Min);

			_rectBar = new RectangleF((_Start - _Min) * scale,
				0,
				_Length * scale,
				_rectClient.Height);

			_rectHandleLeft = new RectangleF(_rectBar.X + 2,
				_rectBar.Y + 2,
				_rectBar.Height - 4,
				_rectBar.Height - 4);

			_rectHandleRight = new RectangleF(_rectBar.Right - _rectHandleLeft.Width - 2,
				_rectHandleLeft.Y,
				_rectHandleLeft.Width,
				_rectHandleLeft.Height);

			if (ForcePaint) Refresh();
			else if (Invalidate) { this.Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			var gr = e.Graphics;
			gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			gr.DrawBox(_rectClient, Color.Gray, Color.DimGray, _rectClient.Height / 2, 1);
			gr.DrawBox(_rectBar, Color.LightGray, Color.DarkGray, _rectBar.Height / 2, 1);


			gr.FillEllipse(Brushes.DimGray, _rectHandleLeft);
			gr.FillEllipse(Brushes.DimGray, _rectHandleRight);
		}

		/// <summary>
		/// Sets the bar to the full range without raising Changed.
		/// </summary>
		public void ResetBar()
		{
			_Start = _Min;
			_Length = _Max - _Min;
			CalcLayout();
		}

		private enum ScrollEditModes { None, Position, SizeLeft, SizeRight }
	}
}
