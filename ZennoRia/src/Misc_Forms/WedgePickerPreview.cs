/*
 * Shows a preview image with a centred part number and manufacturer beneath it, and draws an
 * orange highlight box while the mouse is over the control. The mouse enter and leave handlers set
 * the hover flag and invalidate, so OnPaint redraws with or without the box.
 */
using SYTAREX.Services;
using SYTAREX.UI;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZennoRia.Misc_Forms
{
	public class WedgePickerPreview : Control
	{
		internal DataRowView _dr;
		const int PAD_IMAGE = 5;
		string _PartNo = "Part Number";
		string _Manufacturer = "Manufacturer";
		Bitmap _Preview = null;
		bool _mouseOver = false;

		public WedgePickerPreview(DataRowView dr, Bitmap Preview)
		{
			// ResizeRedraw repaints the whole control after a size change, and double buffering
			// keeps hover repaints from flickering.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			_dr = dr;
			_Preview = Preview;
			// The size comes from the image: a 100×80 bitmap gives 110 wide and 136 tall, with 46
			// pixels left for the two text lines.
			Height = _Preview.Height + PAD_IMAGE + PAD_IMAGE + 46;
			Width = _Preview.Width + PAD_IMAGE + PAD_IMAGE;

			// These values replace the field defaults.
			_PartNo = dr.GetString("PartNo", "");
			_Manufacturer = dr.GetString("Manufacturer", "");
		}

		public string PartNo { get { return _PartNo; } set { _PartNo = value; } }
		public string Manufacturer { get { return _Manufacturer; } set { _Manufacturer = value; } }

		protected override void OnPaint (PaintEventArgs e)
		{
			base.OnPaint (e);
			Rectangle r2 = new Rectangle (0, 0, Width - 1, Height - 1);
			if (_mouseOver)
				e.Graphics.DrawBox (r2, Color.Orange, Color.Gold, Color.DarkOrange, 3, 90, 1);
			if (_Preview != null) {
				e.Graphics.DrawImage (_Preview, PAD_IMAGE, PAD_IMAGE);
			}
			// The text starts 10 pixels below the image, clearing both paddings.
			Rectangle r = new Rectangle (0, _Preview.Height + 10, r2.Width, 210);
			using (StringFormat fmt = new StringFormat ()) {
				fmt.Alignment = StringAlignment.Center;
				e.Graphics.DrawString (string.Format (CultureInfo.InvariantCulture, "{0}\n{1}", _PartNo, _Manufacturer), new Font ("Tahoma", 9, FontStyle.Bold), Brushes.DimGray, r, fmt);
			}
		}
		protected override void OnMouseEnter (EventArgs e)
		{
			base.OnMouseEnter (e);
			_mouseOver = true;
			// Invalidate makes OnPaint run again so the highlight appears.
			Invalidate ();
		}
		protected override void OnMouseLeave (EventArgs e)
		{
			base.OnMouseLeave (e);
			_mouseOver = false;
			Invalidate ();
		}
	}
}
