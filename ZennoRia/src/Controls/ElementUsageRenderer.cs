/*
 * Draws a row of array elements either as a usage map or as a marker view. In the usage map, each
 * element starts grey, is blue where Tx is used and green where Rx is used; when both Tx and Rx
 * are used, the element is split with Tx on top and Rx below. The marker view draws black elements
 * with an orange bar at a possibly fractional element position. The same static routines serve
 * both OnPaint, for the live control, and the RenderUsage overloads, which draw into a new Bitmap
 * at an integer Scale. In both, element width starts at two thirds of the logical width divided by
 * the element count and is shrunk until the row fits. The width is then capped at MAXELEMENTWIDTH
 * times Scale, and the spacing between elements is half the width.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SYTAREX.UI;

namespace ZennoRia.Controls
{
    /// <summary>
    /// A control to render transmit (Tx) and receive (Rx) element usage for
    /// 2D beam-steering arrays
    /// </summary>
    public class ElementUsageRenderer : Control
    {
        #region Constants
        /// <summary>
        /// Lower bound for computed element width, used only by DoRenderMarker; DoRender uses a
        /// literal 1.
        /// </summary>
        static int MINELEMENTWIDTH = 1;
        /// <summary>
        /// Upper bound on element width, multiplied by Scale before use.
        /// </summary>
        static int MAXELEMENTWIDTH = 5;
        static int MINELEMENTHEIGHT = 5; // Minimum element drawn size
        #endregion

        #region ElementUsageModes
        public enum ElementUsageRenderModes { Usage, Marker }
        #endregion

        #region Private properties
        /// <summary>
        /// Counts kept in step with the arrays by the array and count setters; marker mode reads
        /// _intTxElements as its total.
        /// </summary>
        int _intTxElements = 0, _intRxElements = 0;
        bool[] _ablnTxElements = new bool[0];
        bool[] _ablnRxElements = new bool[0];
        ElementUsageRenderModes _renderMode = ElementUsageRenderModes.Usage;
        /// <summary>
        /// One-based element position of the orange marker; a value such as 2.5 places the bar
        /// halfway between the second and third elements.
        /// </summary>
        float _fltMarkerElement = 1.0f;
        #endregion
        #region Properties
        public ElementUsageRenderer()
        {
            // ResizeRedraw makes every resize recompute the layout, and double buffering avoids
            // flicker while the rectangles are painted.
            this.SetStyle(ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
        /// <summary>
        /// Array of Tx element properties
        /// </summary>
        public bool[] TxElements
        {
            get { return _ablnTxElements; }
            // Replaces the array, resyncs the count and repaints; assigning null throws on Length.
            set { _ablnTxElements = value; _intTxElements = _ablnTxElements.Length; Invalidate(); }
        }
        /// <summary>
        /// Array of Rx element properties
        /// </summary>
        public bool[] RxElements
        {
            get { return _ablnRxElements; }
            set { _ablnRxElements = value; _intRxElements = _ablnRxElements.Length; Invalidate(); }
        }
        public ElementUsageRenderModes RenderMode
        {
            get { return _renderMode; }
            // Unlike the other setters, this one does not call Invalidate, so the new mode shows
            // on the next paint.
            set { _renderMode = value; }
        }
        public float MarkerElement
        {
            get { return _fltMarkerElement; }
            set { _fltMarkerElement = value; Invalidate(); }
        }
        #endregion

        #region New Properties
        public int NumTxElements
        {
            get { return _intTxElements; }
            // Replaces the array with a new all-false one of the given length without repainting;
            // a negative value throws on allocation.
            set { _intTxElements = value; _ablnTxElements = new bool[value]; for (int i = 0; i < value; i++) { _ablnTxElements[0] = false; } }
        }
        public int NumRxElements
        {
            get { return _intRxElements; }
            set { _intRxElements = value; _ablnRxElements = new bool[value]; for (int i = 0; i < value; i++) { _ablnRxElements[0] = false; } }
        }
        #endregion

        #region Rendering
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle boundsRect = ClientRectangle.ApplyPadding(Padding);

            // Marker mode takes its total from the Tx count and ignores the usage arrays.
            if (_renderMode == ElementUsageRenderModes.Marker)
                DoRenderMarker(g, boundsRect, Width, Height, 1, _intTxElements, _fltMarkerElement);
            else
                DoRender(g, boundsRect, Width, Height, 1, this.BackColor, ref _ablnTxElements, ref _ablnRxElements);


        }

        #endregion

        #region Static Methods
        static public int GetMinWidth(int numElements)
        {
            // At least 90 pixels, or 2 per element, so 60 elements need 120.
            return Math.Max(90, numElements * 2);
        }

        static public int GetMinHeight()
        {
            return 30;
        }

        static public Bitmap RenderUsage(int Width, int Height, int Scale, bool[] ablnTxElementUsage, bool[] ablnRxElementUsage)
        {
            // The scaled width is tested, but the unscaled minimum is substituted. For example,
            // Width 40, Scale 2 and 100 elements give 80 < 200, so Width becomes 200 and the
            // bitmap is 400 pixels wide.
            if (Width * Scale < GetMinWidth(ablnTxElementUsage.Length)) Width = GetMinWidth(ablnTxElementUsage.Length); // Make sure we have a bitmap wide enought to show all elements
            if (Height * Scale < GetMinHeight()) Height = GetMinHeight();

            // The caller owns the returned bitmap and must dispose it.
            Bitmap bmp = new Bitmap(Width * Scale, Height * Scale);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                DoRender(g, new Rectangle(0, 0, bmp.Width, bmp.Height), Width, Height, Scale, Color.White, ref ablnTxElementUsage, ref ablnRxElementUsage);
            }
            return bmp;
        }
        static public Bitmap RenderUsage(int Width, int Height, int Scale, int TotalElements, float MarkerElement)
        {
            if (Width * Scale < GetMinWidth(TotalElements)) Width = GetMinWidth(TotalElements); // Make sure we have a bitmap wide enought to show all elements
            if (Height * Scale < GetMinHeight()) Height = GetMinHeight();

            Bitmap bmp = new Bitmap(Width * Scale, Height * Scale);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                DoRenderMarker(g, new Rectangle(0, 0, bmp.Width, bmp.Height), Width, Height, Scale, TotalElements, MarkerElement);
            }
            return bmp;
        }

        static public void DoRenderMarker(Graphics g, Rectangle Bounds, int Width, int Height, int Scale, int TotalElements, float MarkerElement)
        {
            // No elements means nothing to draw, and returning here also avoids dividing by zero
            // below.
            if (TotalElements == 0) return;
            // Integer math runs left to right: Width 300, Scale 1 and 64 elements give 600/3=200,
            // then 200/64=3.
            int ElementWidth = Math.Max(MINELEMENTWIDTH, Width * Scale * 2 / 3 / TotalElements);
            int ElementHeight = Math.Max(MINELEMENTHEIGHT, Height * Scale - 20);
            using (Font f = new Font("Tahoma", 8 * Scale))
            {
                using (StringFormat sf = new StringFormat())
                {
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    int intElementWidth = ElementWidth;
                    int pitch = intElementWidth;
                    // Narrows elements until the unspaced row fits the bounds, stopping at zero
                    // width.
                    while (pitch * TotalElements > Bounds.Width && intElementWidth > 0)
                    {
                        intElementWidth--; pitch = intElementWidth;
                    }
                    if (intElementWidth > MAXELEMENTWIDTH * Scale) intElementWidth = MAXELEMENTWIDTH * Scale;

                    int intElementSpacing = Math.Max(1, intElementWidth / 2);
                    // Spacing is dropped entirely when there are more elements than half the
                    // logical width in pixels.
                    if (TotalElements * 2 > Width * Scale) intElementSpacing = 0;

                    pitch = intElementSpacing + intElementWidth;
                    // Spacing is then reduced one pixel at a time until the spaced row fits.
                    while (pitch * TotalElements > Bounds.Width && intElementSpacing > 0)
                    {
                        intElementSpacing--;
                        pitch = intElementSpacing + intElementWidth;
                    }

                    // Centres the row. With a bounds width of 300, pitch 4 (width 3, spacing 1)
                    // and 64 elements, x = 150 - 128 + 0 = 22.
                    int x = Bounds.Width / 2 - pitch * TotalElements / 2 + intElementSpacing / 2;
                    System.Drawing.SizeF size = g.MeasureString("0", f);
                    // Centres the elements and the label line beneath them vertically as one
                    // block.
                    int y = (int)(Bounds.Height / 2 - (ElementHeight + size.Height) / 2);


                    sf.Alignment = StringAlignment.Near;
                    g.DrawString("1", f, Brushes.DimGray, x - intElementSpacing, y + ElementHeight, sf);
                    for (int i = 0; i < TotalElements; i++)
                    {
                        g.FillRectangle(Brushes.Black, x, y, intElementWidth, ElementHeight);
                        x += pitch;
                    }

                    sf.Alignment = StringAlignment.Far;
                    // After the loop, x sits just past the last element, so the right-aligned
                    // count label ends at the row's end.
                    g.DrawString(TotalElements.ToString(), f, Brushes.DimGray, x, y + ElementHeight, sf);

                    // Uses the same centring as x: MarkerElement 2.5 with pitch 4 gives 22 + 6 =
                    // 28, and the bar is then inset by a quarter element width and extends 5
                    // pixels above and below.
                    float xpos = Bounds.Width / 2 - pitch * TotalElements / 2 + (MarkerElement - 1) * pitch + intElementSpacing / 2;
                    g.FillRectangle(Brushes.Orange, xpos + intElementWidth/4, y - 5, Math.Max(1, intElementWidth/2), ElementHeight + 10);
                }
            }
        }
        static protected void DoRender(Graphics g, Rectangle Bounds, int Width, int Height, int Scale, Color BackColor, ref bool[] ablnTxElementUsage, ref bool[] ablnRxElementUsage)
        {

            // Unlike DoRenderMarker, this paints the background first, so the bitmap overload gets
            // white and the control its BackColor.
            g.FillRectangle(new SolidBrush(BackColor), Bounds);

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            int TotalTxElements = ablnTxElementUsage.Length;
            int TotalRxElements = ablnRxElementUsage.Length;

            // With no Tx elements, only the background is drawn; Rx data alone is never shown.
            if (TotalTxElements == 0) return;

            int intElementWidth = Math.Max(1, Width * Scale * 2 / 3 / TotalTxElements);
            // Reserves 15 pixels per Scale unit below the elements for the labels, with a minimum
            // height of 5.
            int intElementHeight = Math.Max(5, Height * Scale - 15 * Scale);
            int pitch = intElementWidth;
            while (pitch * TotalTxElements > Bounds.Width)
            {
                intElementWidth--; pitch = intElementWidth;
            }
            if (intElementWidth > MAXELEMENTWIDTH * Scale) intElementWidth = MAXELEMENTWIDTH * Scale;

            int intElementSpacing = Math.Max(1, intElementWidth / 2);
            if (TotalTxElements * 2 > Width * Scale) intElementSpacing = 0;

            pitch = intElementSpacing + intElementWidth;

            while (pitch * TotalTxElements > Bounds.Width)
            {
                intElementSpacing--;
                pitch = intElementSpacing + intElementWidth;
            }

            int x = Bounds.Width / 2 - pitch * TotalTxElements / 2 + intElementSpacing / 2;

            using (Font f = new Font("Tahoma", 8 * Scale))
            {
                SizeF size = g.MeasureString("0", f);
                int y = (int)(Bounds.Height / 2 - (intElementHeight + size.Height) / 2);

                int intRxLowerOffset = 0;
                // When Rx data exists, elements that are both Tx and Rx get green only on their
                // lower half, leaving the upper half blue.
                if (TotalRxElements > 0) intRxLowerOffset = intElementHeight / 2;

                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Near;
                    g.DrawString("1", f, Brushes.DimGray, x - intElementSpacing, y + intElementHeight, sf);

                    // Grey base for every element, over which the blue Tx and green Rx fills are
                    // drawn.
                    for (int i = 0; i < TotalTxElements; i++)
                    {
                        g.FillRectangle(Brushes.DarkGray, x + i * pitch, y, intElementWidth, intElementHeight);
                    }
                    for (int i = 0; i < TotalTxElements; i++)
                    {
                        if (ablnTxElementUsage[i]) g.FillRectangle(Brushes.Blue, x + i * pitch, y, intElementWidth, intElementHeight);
                    }
                    for (int i = 0; i < TotalRxElements; i++)
                    {
                        if (ablnRxElementUsage[i])
                        {
                            if (ablnTxElementUsage[i]) g.FillRectangle(Brushes.Green, x + i * pitch, y + intRxLowerOffset, intElementWidth, intElementHeight - intRxLowerOffset);
                            else g.FillRectangle(Brushes.Green, x + i * pitch, y, intElementWidth, intElementHeight);
                        }
                    }

                    sf.Alignment = StringAlignment.Far;
                    // The right-aligned count label ends at the row's right edge, one pitch past
                    // the last element's start.
                    g.DrawString(TotalTxElements.ToString(), f, Brushes.DimGray, x + pitch * TotalTxElements, y + intElementHeight, sf);

                    if (intRxLowerOffset > 0)
                    {
                        // The legend appears only with Rx data: Tx is right-aligned ending at the
                        // centre, and Rx is left-aligned starting there.
                        g.DrawString("▪ Tx ", f, Brushes.Blue, Bounds.Width / 2, y + intElementHeight, sf);

                        sf.Alignment = StringAlignment.Near;
                        g.DrawString(" ▪ Rx", f, Brushes.Green, Bounds.Width / 2, y + intElementHeight, sf);
                    }
                }
            }
        }
        #endregion

    }
}
