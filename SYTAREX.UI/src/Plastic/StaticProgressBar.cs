/*
 * Paints a progress bar by hand: a themed empty bar, then a ForestGreen fill whose width follows
 * Value over Maximum.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// Progress bar that does not use the windows theme and instead uses ForestGreen
    /// </summary>
    public class StaticProgressBar : ProgressBar
    {
        public StaticProgressBar()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            Rectangle rect = e.ClipRectangle;
            // Example: a 200-pixel clip, Value 50 and Maximum 100 give 100 - 4 = 96 pixels, drawn
            // 2 pixels in from the top left.
            rect.Width = (int)(rect.Width * ((double)Value / Maximum)) - 4;
            ProgressBarRenderer.DrawHorizontalBar(e.Graphics, e.ClipRectangle);
            rect.Height = Height - 4;
            e.Graphics.FillRectangle(Brushes.ForestGreen, 2, 2, rect.Width, rect.Height);
        }
    }
}
