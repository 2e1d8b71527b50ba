/*
 * Draws an array of values as a centred bar chart, with each bar coloured by fixed cutoffs, a
 * reference line at 90% of the vertical scale and a baseline labelled 0%. Setting Values stores
 * the array and invalidates the control, so OnPaint calls the static DoRender with the control's
 * size, scale 1 and back colour. DoRender fits bar widths and gaps into the width left after a
 * margin, derives the vertical scale from the peak value, then draws the scale lines, the bars
 * and, for highlighted entries, an outline and a numeric label.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace ZennoRia.Controls
{
    public class BeamQualityRenderer : Control
    {
        public class BeamQuality
        {
            public double value;
            public bool hilighted;
            public string label;
        }

        public class ColorThreshold
        {
            public double threshold;
            public System.Drawing.Color colorBelowThreshold;
        }

        /// <summary>
        /// Caps a bar's width at 5 pixels times Scale, so few values give narrow bars rather than
        /// wide blocks.
        /// </summary>
        static int MAXELEMENTWIDTH = 5;

        BeamQuality[] _values = new BeamQuality[0];
        ColorThreshold[] _colors = new ColorThreshold[] { new ColorThreshold() { threshold = double.PositiveInfinity, colorBelowThreshold = Color.Black } };

        public BeamQualityRenderer()
        {
            // ResizeRedraw repaints the chart whenever the size changes, and double buffering
            // hides the full background fill done on each paint.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        public ColorThreshold[] Colors
        {
            get => _colors;
            set
            {
                _colors = value;
                Invalidate();
            }
        }

        public BeamQuality[] Values
        {
            get => _values;
            set
            {
                _values = value;
                Invalidate();
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            DoRender(e.Graphics, this.Width, this.Height, 1, this.BackColor, _values);
        }

        /// <summary>
        /// Allows at least 2 pixels per element with a 90-pixel floor, e.g. 100 elements need 200.
        /// </summary>
        public static int GetMinWidth(int numElements)
        {
            return Math.Max(90, numElements * 2);
        }

        public static int GetMinHeight()
        {
            return 30;
        }

        protected static void DoRender(Graphics g, int Width, int Height, int Scale, Color BackColor, BeamQuality[] qualityValues)
        {
            // Space kept on the left for the scale labels, which are drawn right-aligned ending at
            // intX.
            int MARGIN = 30;

            // paint background
            g.FillRectangle(new SolidBrush(BackColor), new RectangleF(0, 0, Width, Height));

            // Bars are fitted into the reduced width, and MARGIN is added back when intX is
            // computed.
            Width -= MARGIN;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            // A null array is treated as empty, so only the background is drawn.
            qualityValues = qualityValues ?? new BeamQuality[0];

            int numElements = qualityValues.Length;
            if (numElements == 0)
                return;


            // Example: width 300 (270 after the margin), Scale 1, 10 values gives 270*2/3/10 = 18,
            // which passes the fit loop and is then capped to 5.
            int elementWidth = Math.Max(1, Width * Scale * 2 / 3 / numElements);
            int intElementHeight = Math.Max(5, Height * Scale - 15 * Scale);

            int spacing = elementWidth;

            while (spacing * numElements > Width)
            {
                elementWidth--;
                spacing = elementWidth;
            }
            if (elementWidth > MAXELEMENTWIDTH * Scale)
                elementWidth = MAXELEMENTWIDTH * Scale;
            

            // Continuing the example, padding 2 gives spacing 7 and a total bar span of 70.
            int padding = Math.Max(1, elementWidth / 2);

            // Below 2 pixels per element, the gaps are dropped so the bars can still fit.
            if (numElements * 2 > Width * Scale)
                padding = 0;

            spacing = padding + elementWidth;


            while (spacing * numElements > Width)
            {
                padding--;
                spacing = padding + elementWidth;
            }
            // Centres the bars in the reduced width: 135 - 35 + 1 + 30 = 131 in the example.
            int intX = Width / 2 - (spacing * numElements) / 2 + padding / 2 + MARGIN;

            using (Font f = new Font("Tahoma", 8 * Scale))
            {
                var szLabel = g.MeasureString("0", f);

                // Vertically centres the bar area together with one line of label text below it.
                int dispY = (int)(Height / 2 - (intElementHeight + szLabel.Height) / 2);

                // Max cannot throw here because the empty case has already returned.
                double peakValue = qualityValues.Max(x => x.value);
                // dblHeight is the value shown at full bar height: 1.2 times the peak, capped at
                // 1. For example, a peak of 0.5 gives 0.6, so that bar fills 5/6 of the area. A
                // NaN or non-positive peak falls back to a 0-to-1 scale.
                double dblHeight = Math.Min(1, peakValue * 1.2);
                if(double.IsNaN(peakValue) || peakValue <= 0)
                {
                    peakValue = 1;
                    dblHeight = 1;
                }
                // Maps a value to a pixel row by subtracting its proportional height from the
                // baseline at dispY + intElementHeight.
                Func<double, int> GetYFromValue = v =>
                {
                    int locElementHeight = (int)(v / dblHeight * intElementHeight);
                    int intY = dispY + intElementHeight - locElementHeight;
                    return intY;
                };

                int outlineWidth = (int)(Math.Max(1, Math.Floor(padding * 0.7)));

                using (StringFormat format = new StringFormat())
                {
                    var elementBounds = qualityValues.Select(v =>
                    {
                        // NaN values become zero-height bars.
                        var value = double.IsNaN(v.value) ? 0 : v.value;
                        int locElementHeight = (int)(value / dblHeight * intElementHeight);
                        int intY = dispY + intElementHeight - locElementHeight;
                        return new { myHeight = locElementHeight, top = intY };
                    }).ToArray();

                    int scaleLineY = GetYFromValue(dblHeight * 0.9);
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Far;
                    // Labels the reference line, e.g. a scale of 0.6 gives "54%".
                    string str = ((int)Math.Round(dblHeight * 0.9 * 100)) + "%";
                    g.DrawString(str, f, Brushes.DimGray, intX, scaleLineY, format);
                    g.DrawLine(Pens.DarkGray, intX, scaleLineY, spacing * numElements + intX, scaleLineY);


                    // Still uses right alignment, so "0%" sits left of the bars at the baseline.
                    g.DrawString("0%", f, Brushes.DimGray, intX, dispY + intElementHeight, format);
                    g.DrawLine(Pens.DarkGray, intX, dispY + intElementHeight, spacing * numElements + intX, dispY + intElementHeight);


                    for (int i = 0; i < numElements; i++)
                    {
                        // draw filled rect
                        Brush brush;
                        // Above 0.2 is green, above 0.1 up to 0.2 is orange, and anything else is
                        // red, including NaN because both comparisons are false.
                        if (qualityValues[i].value > 0.2)
                            brush = Brushes.LightGreen;
                        else if (qualityValues[i].value > 0.1)
                            brush = Brushes.Orange;
                        else
                            brush = Brushes.Red;
                        int barX = intX + i * spacing;
                        // The yellow block is drawn before the bar and offset up and left by
                        // outlineWidth, so only a border of it stays visible.
                        if (qualityValues[i].hilighted)
                            g.FillRectangle(Brushes.Yellow, barX - outlineWidth, elementBounds[i].top - outlineWidth, elementWidth + outlineWidth, elementBounds[i].myHeight);
                        g.FillRectangle(brush, intX + i * spacing, elementBounds[i].top, elementWidth, elementBounds[i].myHeight);


                        // draw outline
                        if (qualityValues[i].hilighted)
                        {
                            g.DrawRectangle(Pens.Black,
                                barX - outlineWidth, elementBounds[i].top - outlineWidth, elementWidth + outlineWidth, elementBounds[i].myHeight);
                            // This alignment remains set for later iterations, which is harmless
                            // because both scale labels are already drawn.
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Near;
                            // Shows the value as a percentage below the baseline, e.g. 0.153 gives
                            // "15.3".
                            g.DrawString((qualityValues[i].value * 100).ToString("0.0"), f, Brushes.DimGray, barX + elementWidth / 2, dispY + intElementHeight, format);
                        }
                    }
                }
            }
        }
    }
}
