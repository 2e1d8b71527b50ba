/*
 * A vertical range selector, fixed at 11 px wide, whose range runs from 0 to Max. CalcLayout maps
 * Start and Length to a bar rectangle. A press picks a drag mode from the top end, the bottom end
 * or the bar body. Mouse moves then convert the pointer back to values, update Start and Length,
 * re-lay out and raise Changed. The SizeLeft and SizeRight modes act on the top and bottom ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite {
	public class ScaleScrollBarV : Control {
		public event SimpleEventHandler Changed;

		private int _Max = 100;
		private int _Start = 10;
		private int _Length = 50;

		private RectangleF _rectBar;
		private RectangleF _rectHandleTop;
		private RectangleF _rectHandleBottom;
		private RectangleF _rectClient;

		/// <summary>
		/// Point.Empty means no button is held, and OnMouseMove only drags while a press point is
		/// stored.
		/// </summary>
		private Point _ptMouseDown = Point.Empty;
		private ScrollEditModes _ScrollEditMode;
		private float _offsetMouse;

		public ScaleScrollBarV() {
			MaximumSize = new Size(11, 1000);
			MinimumSize = new Size(11, 11);
			SetStyle(
				  ControlStyles.ResizeRedraw
				| ControlStyles.SupportsTransparentBackColor
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer
				, true);

			CalcLayout(true, false);
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);

			_ptMouseDown = e.Location;

			// The end zones are squares as wide as the client area at each end of the bar. The top
			// one is tested first, so it wins on a short bar.
			if (new RectangleF(0, _rectBar.Y, _rectClient.Width, _rectClient.Width).Contains(_ptMouseDown)) {
				_ScrollEditMode = ScrollEditModes.SizeLeft;
				_offsetMouse = _rectHandleTop.Y - e.Location.Y;
				return;
			}

			if (new RectangleF(0, _rectBar.Bottom - _rectClient.Width, _rectClient.Width, _rectClient.Width).Contains(_ptMouseDown)) {
				_ScrollEditMode = ScrollEditModes.SizeRight;
				_offsetMouse = _rectBar.Bottom - e.Location.Y;
				return;
			}

			if (_rectBar.Contains(_ptMouseDown)) {
				_ScrollEditMode = ScrollEditModes.Position;
				// Unlike the horizontal bar, the grab offset here is stored in value units, not
				// pixels.
				_offsetMouse = ScreenToValue(e.Location.Y - _rectBar.Top);
				return;
			}

			_ScrollEditMode = ScrollEditModes.None;
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			_ptMouseDown = Point.Empty;
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);

			if (new RectangleF(0, _rectBar.Y, _rectClient.Width, _rectClient.Width).Contains(e.Location)) {
				Cursor = Cursors.PanNorth;
			}
			else if (new RectangleF(0, _rectBar.Bottom - _rectClient.Width, _rectClient.Width, _rectClient.Width).Contains(e.Location)) {
				Cursor = Cursors.PanSouth;
			}
			else if (_rectBar.Contains(e.Location)) {
				Cursor = Cursors.SizeNS;
			}
			else {
				Cursor = Cursors.Default;
			}

			if (!_ptMouseDown.IsEmpty) {
				if (_ScrollEditMode == ScrollEditModes.SizeLeft) {
					int diff = ScreenToValue(e.Location.Y + _offsetMouse) - _Start;
					// Start and Length shift together, so End stays fixed. The move is dropped if
					// Start would go below 0 or Length would fall to 20 or less.
					if (_Start + diff >= 0 && _Length - diff > 20) {
						_Start += diff;
						_Length -= diff;
					}

					CalcLayout(true);
					RaiseChanged();
					return;
				}

				if (_ScrollEditMode == ScrollEditModes.SizeRight) {
					int diff = ScreenToValue(e.Location.Y + _offsetMouse) - End;
					// Accepted only while the new end stays within Max and above Start. The Length
					// setter re-lays out before the call below.
					if (Start + Length + diff <= Max && Start + Length + diff > Start) {
						Length += diff;
					}

					CalcLayout(true);
					RaiseChanged();
					return;
				}

				if (_ScrollEditMode == ScrollEditModes.Position) {
					// The value under the pointer minus the grab offset gives the new Start,
					// clamped so the bar stays within 0..Max.
					int diff = (int)(ScreenToValue(e.Location.Y) - _offsetMouse);
					if (diff < 0) {
						_Start = 0;
					}
					else if (_Length + diff > _Max) {
						_Start = _Max - _Length;
					}
					else {
						_Start = diff;
					}
					CalcLayout(true);
					RaiseChanged();
				}
			}
		}

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			CalcLayout();
		}

		private int ValueToScreen(int Value) {
			return Width / Max * Value;
		}

		/// <summary>
		/// Truncates: with Height 200 and Max 100, Y = 51 maps to 25.
		/// </summary>
		private int ScreenToValue(float Y) { return (int)(Y * Max / Height); }

		private void RaiseChanged() {
			Changed?.Invoke(this);
		}

		public int Max { get { return _Max; } set { _Max = value; CalcLayout(); } }
		public int Start { get { return _Start; } set { _Start = value; CalcLayout(); } }
		public int End { get { return _Start + _Length; } }
		public int Length { get { return _Length; } set { _Length = value; CalcLayout(); } }

		/// <summary>
		/// Height 202 gives a 200 px client, so with Max 100 the scale is 2, and Start 10 with
		/// Length 50 gives a bar starting at Y 20 that is 100 px tall. The handles are squares of
		/// the bar width minus 4, inset 2 px at each end.
		/// </summary>
		private void CalcLayout(bool Invalidate = true, bool ForcePaint = false) {
			_rectClient = new RectangleF(0, 1, Width - 1, Height - 2);

			float scale = _rectClient.Height / Max;

			_rectBar = new RectangleF(0, _Start * scale, _rectClient.Width, _Length * scale);

			_rectHandleTop = new RectangleF(_rectBar.X + 2, _rectBar.Y + 2, _rectBar.Width - 4, _rectBar.Width - 4);
			_rectHandleBottom = new RectangleF(_rectBar.X + 2, _rectBar.Bottom - _rectHandleTop.Height - 2, _rectHandleTop.Width, _rectHandleTop.Height);

			if (ForcePaint) Refresh();
			else if (Invalidate) { this.Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			var gr = e.Graphics;
			gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			gr.DrawBox(_rectClient, Color.Gray, Color.DimGray, _rectClient.Height / 2, 1);
			gr.DrawBox(_rectBar, Color.LightGray, Color.DarkGray, _rectBar.Height / 2, 1);


			gr.FillEllipse(Brushes.DimGray, _rectHandleTop);
			gr.FillEllipse(Brushes.DimGray, _rectHandleBottom);
		}

		/// <summary>
		/// Sets the bar to the full 0..Max range without raising Changed.
		/// </summary>
		public void ResetBar() {
			_Start = 0;
			_Length = _Max;
			CalcLayout();
		}

		private enum ScrollEditModes { None, Position, SizeLeft, SizeRight }
	}
}
