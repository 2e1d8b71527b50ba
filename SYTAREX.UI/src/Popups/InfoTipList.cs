/*
 * Draws a fixed-size table of InfoTipItem rows, with the caption on the left, the value
 * right-aligned in the middle and the unit label on the right, plus a small copy button in the
 * bottom-right corner. Callers add items and then call DoLayout, which sizes the control and
 * computes the column widths that painting relies on. The mouse handlers track the pointer and
 * press state to shade the copy button. Releasing the mouse over the button puts every row on the
 * clipboard as text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Popups
{
	public class InfoTipList : PopupContentControl
	{
		List<InfoTipItem> items = new List<InfoTipItem>();

		const int CELL_HEIGHT = 20;
		const int UNIT_WIDTH = 40;
		const int PAD = 2;

		int _captionWidth;
		int _valueWidth;

		Bitmap bmpCopy = Resources.EditCopy;
		Point _ptMouse = Point.Empty;
		bool _isMouseDown;

		public InfoTipList()
		{
			SetStyle(ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw
				| ControlStyles.SupportsTransparentBackColor
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.DoubleBuffer, true);

			this.Font = new Font("Tahoma", 10.0f, FontStyle.Bold);
		}

		/// <summary>
		/// Column widths start at 50 and 70 pixels, grow to the widest measured text and then get 8
		/// pixels of padding. The extra 26 pixels of height leave room below the rows for the copy
		/// button: with two items the rows end at y 42 and the control is 66 high, so the button
		/// starts at y 44. Setting MinimumSize and MaximumSize to the same size keeps the control
		/// fixed.
		/// </summary>
		public void DoLayout()
		{
			_captionWidth = 50;
			_valueWidth = 70;

			using (Graphics g = Graphics.FromHwnd(this.Handle)) {
				SizeF szSize;
				foreach (InfoTipItem o in items) {
					szSize = g.MeasureString(o.Caption, this.Font);
					if (szSize.Width > _captionWidth) {
						_captionWidth = (int) szSize.Width;
					}

					szSize = g.MeasureString(o.ValueString, this.Font);
					if (szSize.Width > _valueWidth) {
						_valueWidth = (int) szSize.Width;
					}
				}
				_captionWidth += 8;
				_valueWidth += 8;

				int W = _captionWidth + _valueWidth + UNIT_WIDTH + 4;
				int H = items.Count * CELL_HEIGHT + 26;
				this.Size = this.MinimumSize = this.MaximumSize = new Size(W, H);
			}
		}

		public void AddItem(string Caption, float Value, UnitModes Units, UnitsSystems System = UnitsSystems.Metric, Bitmap Image = null, int extraDecimals = 0)
		{
			items.Add(new InfoTipItem(Caption, Value, Units, System, Image, extraDecimals));
		}
		
		public void AddItem(string Caption, string Value, Bitmap Image = null) {
			items.Add(new InfoTipItem(Caption, Value, Image));
		}

		public void Clear()
		{
			items.Clear();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			_ptMouse = e.Location;
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Pressed shading is only shown when the press starts on the button.
			if (RectCopyButton().Contains(e.Location)) {
				_isMouseDown = true;
				this.Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_isMouseDown = false;

			// Copies whenever the release is over the button, wherever the press began.
			if (RectCopyButton().Contains(e.Location)) {
				CopyTipToClipboard();
			}

			this.Invalidate();
		}

		void CopyTipToClipboard()
		{
			StringBuilder sb = new StringBuilder();
			foreach (InfoTipItem o in items) {
				// One line per row in the form "caption = value units", matching what the table
				// shows.
				sb.AppendLine(String.Format("{0} = {1} {2}", o.Caption, o.ValueString, o.UnitString));
			}

			Clipboard.Clear();
			Clipboard.SetText(sb.ToString());
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			// Point.Empty is (0,0), which lies outside the bottom-right button, so the hover
			// shading goes away.
			_ptMouse = Point.Empty;
			_isMouseDown = false;
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			g.FillRectangle(Brushes.White, this.ClientRectangle);

			RectangleF rc = new Rectangle(2, 2, this.Width - 4, CELL_HEIGHT);
			RectangleF rcUnit = new Rectangle();
			RectangleF rcValue = new Rectangle();

			using (StringFormat sf = new StringFormat()) {
				sf.LineAlignment = StringAlignment.Center;
				foreach (InfoTipItem o in items) {
					// Reset on each row, because the value cell below switches this shared format
					// to Far.
					sf.Alignment = StringAlignment.Near;
					g.DrawString(o.Caption, this.Font, Brushes.DimGray, rc, sf);

					rcUnit = new RectangleF(rc.Right - UNIT_WIDTH, rc.Y, UNIT_WIDTH, CELL_HEIGHT);
					g.DrawString(o.UnitString, this.Font, Brushes.DimGray, rcUnit, sf);

					sf.Alignment = StringAlignment.Far;
					// The value column starts right after the caption width measured by DoLayout,
					// so painting before DoLayout leaves both widths at zero.
					rcValue = new RectangleF(rc.X + _captionWidth, rc.Y, _valueWidth, CELL_HEIGHT);
					g.DrawString(o.ValueString, this.Font, Brushes.Black, rcValue, sf);
					g.DrawLine(Pens.Gray, rcValue.X, rcValue.Y - 2.0f, rcValue.X, rcValue.Bottom);

					//item separator
					g.DrawLine(Pens.Gainsboro, 0.0f, rc.Bottom, rc.Right + 2.0f, rc.Bottom);

					rc.Y += CELL_HEIGHT;
				}
				//final horiz separator
				g.DrawLine(Pens.Gray, 0.0f, rc.Y, rc.Right, rc.Y);
			}

			Rectangle rcCopyBtn = RectCopyButton();
			if (rcCopyBtn.Contains(_ptMouse)) {
				if (_isMouseDown) {
					PlasticGradientRenderer.DrawGradientRectangle(g, rcCopyBtn, PlasticGradientRenderer.ColorsPressed, ButtonBorders.Full);
				} else {
					PlasticGradientRenderer.DrawGradientRectangle(g, rcCopyBtn, PlasticGradientRenderer.ColorsSelected, ButtonBorders.Full);
				}
			}
			g.DrawImage(bmpCopy, rcCopyBtn.X + PAD, rcCopyBtn.Y + PAD);

			g.DrawRectangle(Pens.Black, 0, 0, this.Width - 1, this.Height - 1);
		}

		Rectangle RectCopyButton()
		{
			return new Rectangle(this.Width - CELL_HEIGHT - PAD, this.Height - CELL_HEIGHT - PAD, CELL_HEIGHT, CELL_HEIGHT);
		}
	}
}
