using System;
using System.Drawing;
using System.Drawing.Printing;

namespace MiraRa.Printing
{
    /// <summary>
    /// The print pages (drawings, zonal calibration-block report) are drawn at four times their
    /// page units under Graphics.PageScale 0.25. libgdiplus (Mono) ignores PageScale: there a page
    /// is drawn on a bitmap four times the page size, which is then drawn onto the page. Mono also
    /// leaves PrintableArea empty: PrintableArea gives the whole paper there.
    /// </summary>
    public static class QuarterScalePage
    {
        private class BitmapPageEventArgs : PrintPageEventArgs
        {
            public BitmapPageEventArgs(Graphics graphics, PrintPageEventArgs e)
                : base(graphics, e.MarginBounds, e.PageBounds, e.PageSettings) { }
        }

        /// <summary>
        /// The printable area in portrait orientation; on Mono, with its zero hard margins, the whole paper.
        /// </summary>
        public static RectangleF PrintableArea(PageSettings settings)
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT ? settings.PrintableArea
                : new RectangleF(0, 0, settings.PaperSize.Width, settings.PaperSize.Height);
        }

        /// <summary>
        /// Runs the page handler on the bitmap and draws the bitmap onto the page; false (and
        /// nothing done) where PageScale works or when e is already the bitmap's page.
        /// </summary>
        public static bool DrawnOnBitmap(object sender, PrintPageEventArgs e, PrintPageEventHandler handler)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT || e is BitmapPageEventArgs) return false;
            // Mono's PageBounds is the paper upright; a landscape page is turned.
            PaperSize paper = e.PageSettings.PaperSize;
            Size size = e.PageSettings.Landscape ? new Size(paper.Height, paper.Width) : new Size(paper.Width, paper.Height);
            using (var page = new Bitmap(size.Width * 4, size.Height * 4))
            {
                using (var g = Graphics.FromImage(page))
                {
                    var args = new BitmapPageEventArgs(g, e);
                    handler(sender, args);
                    e.HasMorePages = args.HasMorePages;
                    e.Cancel = args.Cancel;
                }
                // Averaged down, so that lines a bitmap pixel wide stay on the page.
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                e.Graphics.DrawImage(page, 0, 0, size.Width, size.Height);
            }
            return true;
        }
    }
}
