/*
 * Provides System.Drawing extension helpers for a WinForms UI: resizing, thumbnailing and graying
 * bitmaps, PNG byte round-tripping, and painting boxes, circles, tabs, outlined text and images
 * onto a Graphics. The resize methods share one pattern: compute a target size from the source's
 * aspect ratio, create a new Bitmap, and draw the source into it with bicubic interpolation, using
 * GetRectBounds for the source and destination rectangles. The box painters get their outlines
 * from GetRoundedRect, which, like RoundedRect, picks a plain rectangle, four corner arcs or a
 * capsule from GetCapsule based on the radius. The rectangle point, padding and nudge helpers
 * return adjusted copies because Rectangle is a value type, and the ContentAlignment helpers turn
 * a nine-way alignment into StringFormat settings.
 */
using System;
using SYTAREX.UI.Plastic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SYTAREX.UI
{
    /// <summary>
    /// Stateless extension methods; no fields are shared, so every method depends only on its
    /// arguments and the Graphics or Bitmap it is called on.
    /// </summary>
    public static class GraphicsExtenders
    {
        /// <summary>
        /// Always produces a new bitmap of exactly Height pixels, enlarging or shrinking as needed,
        /// with the width derived from the aspect ratio and truncated. For example, 200x100 scaled
        /// to height 50 gives width (200/100)*50 = 100, so a 100x50 bitmap; the caller owns the
        /// result and the source is left as it was.
        /// </summary>
        public static Bitmap ScaleBitmapToHeight(this Bitmap bmp, int Height)
        {
            // The ratio is computed in float so that integer division does not collapse it; a
            // width that truncates to zero makes the Bitmap constructor throw.
            Bitmap b = new Bitmap((int)(((float)bmp.Width / (float)bmp.Height) * Height), Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, b.GetRectBounds(), bmp.GetRectBounds(), GraphicsUnit.Pixel);
            }
            return b;
        }

        /// <summary>
        /// Only shrinks: when the source is already shorter than Height the same instance is
        /// returned instead of a copy, so callers must not dispose the result separately from the
        /// source in that case. An equal height still goes on to redraw into a new bitmap.
        /// </summary>
        public static Bitmap FitBitmapToHeight(this Bitmap bmp, int Height)
        {
            if (bmp.Height < Height)
            {
                return bmp;
            }
            // Same aspect-ratio math as ScaleBitmapToHeight, e.g. 400x300 fitted to height 150
            // gives width (400/300)*150 = 200.
            Bitmap b = new Bitmap((int)(((float)bmp.Width / (float)bmp.Height) * Height), Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, b.GetRectBounds(), bmp.GetRectBounds(), GraphicsUnit.Pixel);
            }
            return b;
        }

        /// <summary>
        /// Width counterpart of ScaleBitmapToHeight: Height is derived as (source height / source
        /// width) * Width and truncated, so 300x200 scaled to width 150 gives 150x100, and the
        /// result is always a new bitmap.
        /// </summary>
        public static Bitmap ScaleBitmapToWidth(this Bitmap bmp, int Width)
        {
            int Height = (int)(((float)bmp.Height / (float)bmp.Width) * Width);
            Bitmap b = new Bitmap(Width, Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, b.GetRectBounds(), bmp.GetRectBounds(), GraphicsUnit.Pixel);
            }
            return b;
        }

        /// <summary>
        /// Only shrinks: a source narrower than Width comes back as the same instance, while any
        /// other source is redrawn into a new bitmap of exactly Width pixels across.
        /// </summary>
        public static Bitmap FitBitmapToWidth(this Bitmap bmp, int Width)
        {
            if (bmp.Width < Width)
            {
                return bmp;
            }
            int Height = (int)(((float)bmp.Height / (float)bmp.Width) * Width);
            Bitmap b = new Bitmap(Width, Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, b.GetRectBounds(), bmp.GetRectBounds(), GraphicsUnit.Pixel);
            }
            return b;
        }

        /// <summary>
        /// Scales the bitmap uniformly so that it fits inside r, touching r on at least one side;
        /// in Fit mode this enlarges small images as well as shrinking large ones, and only the r's
        /// size matters, not its position.
        /// </summary>
        public static Bitmap ScaleBitmapToFit(this Bitmap bmp, Rectangle r, ScaleImageModes mode = ScaleImageModes.Fit)
        {
            //If trying to scale smaller than an image, skip out because it smears them it bad
            if (mode == ScaleImageModes.Shrink && bmp.Width <= r.Width && bmp.Height <= r.Height)
            {
                // The caller gets the same instance back here, not a copy.
                return bmp;
            }
            //scale bitmap bmp to rectangle r and return it
            //This function is useful for scaling Bitmaps icons

            float scale = (float)r.Width / (float)bmp.Width;
            // Start from the width-limited scale and switch to the height-limited one if the
            // scaled height would overflow r. For example, 400x200 into 100x100 keeps scale 0.25
            // and gives 100x50, while 200x400 first tries 0.5, which makes the height 200 > 100,
            // so it switches to 0.25 and gives 50x100.
            if (bmp.Height * scale > r.Height)
            {
                scale = (float)r.Height / (float)bmp.Height;
            }

            int w = (int)((float)bmp.Width * scale);
            int h = (int)((float)bmp.Height * scale);

            // Unlike the other resize methods, which use the default 32bpp ARGB format, this one
            // creates a premultiplied-alpha bitmap.
            Bitmap newBitmap = new Bitmap(w, h, PixelFormat.Format32bppPArgb);

            using (Graphics gFrom = Graphics.FromImage(newBitmap))
            {
                gFrom.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gFrom.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                gFrom.DrawImage(bmp, new Rectangle(0, 0, w, h), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
            }

            return newBitmap;
        }

        /// <summary>
        /// Builds a Width x Height thumbnail on a white background, with the source scaled to keep
        /// its aspect ratio and centered, inset by Pad on each side, and an optional one-pixel
        /// black frame. Either dimension may be left at -1 to derive it from the other, but not
        /// both.
        /// </summary>
        public static Bitmap BuildThumbnail(this Bitmap Source, int Width = -1, int Height = -1, bool Border = false, int Pad = 0)
        {
            if (Width == -1 && Height == -1)
            {
                throw new Exception("Must specify a height or a width or both.");
            }
            if (Height == -1)
            {
                // Integer math derives the missing side; for a 400x200 source with Width 100 this
                // gives 200*100/400 = 50.
                Height = (Source.Height * Width) / Source.Width;
            }
            else if (Width == -1)
            {
                Width = (Source.Width * Height) / Source.Height;
            }
            // The bitmap constructor already draws a scaled copy of Source, but the Clear below
            // wipes it, so only the centered drawing that follows ends up in the result.
            Bitmap thumbnail = new Bitmap(Source, Width, Height);
            using (Graphics g = Graphics.FromImage(thumbnail))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;


                g.Clear(Color.White);

                // As in ScaleBitmapToFit, pick the limiting scale and center along the other axis.
                // For Width = Height = 100, Pad = 0 and a 400x200 source, scale = 0.25 and
                // 200*0.25 = 50 does not exceed 100, so the else branch draws at x = 0, y = 50 -
                // 25 = 25, size 100x50, leaving white bands above and below.
                float scale = (float)Width / (float)Source.Width;
                if (Source.Height * scale > Height)
                {
                    scale = (float)Height / (float)Source.Height;
                    // Height limits the scale here, so the image is centered horizontally; Pad
                    // shifts the origin by Pad and shrinks each side by 2*Pad, so a Pad larger
                    // than half the scaled size gives a negative destination size.
                    g.DrawImage(Source, new Rectangle((int)(Width / 2 - Source.Width * scale / 2) + Pad, Pad, (int)(Source.Width * scale) - Pad * 2, (int)(Source.Height * scale) - Pad * 2), new Rectangle(0, 0, Source.Width, Source.Height), GraphicsUnit.Pixel); // Scale down leaving white space on top/bottom
                }
                else
                {
                    g.DrawImage(Source, new Rectangle(Pad, (int)(Height / 2 - Source.Height * scale / 2) + Pad, (int)(Source.Width * scale) - Pad * 2, (int)(Source.Height * scale) - Pad * 2), new Rectangle(0, 0, Source.Width, Source.Height), GraphicsUnit.Pixel); // Scale down leaving white space on left/right
                }

                if (Border)
                {
                    // Width - 1 and Height - 1 are used because DrawRectangle covers one pixel
                    // past the given size, so this keeps the frame on the bitmap's last row and
                    // column.
                    g.DrawRectangle(Pens.Black, 0, 0, Width - 1, Height - 1);
                }
            }
            return thumbnail;
        }

        /// <summary>
        /// Returns a grayscale clone and leaves srcbmp unchanged; the caller owns the returned
        /// bitmap.
        /// </summary>
        public static Bitmap GrayScale(this Bitmap srcbmp)
        {
            Bitmap bmp = srcbmp.Clone() as Bitmap;
            // The bits are locked in the bitmap's own format so that the byte layout read below is
            // the real in-memory one.
            BitmapData bmpData = bmp.LockBits(
                            new Rectangle(0, 0, bmp.Width, bmp.Height),
                            ImageLockMode.ReadWrite,
                            bmp.PixelFormat);
            // The finally block unlocks the bits even when the format check throws, so the clone
            // is never left locked.
            try
            {
                int pixelSize = 4;

                int color_size = Image.GetPixelFormatSize(bmp.PixelFormat) / 8;

                // Only 4-byte-per-pixel formats are accepted, because the loop steps by 4 bytes
                // per pixel; a 24bpp bitmap, for example, gets an ArgumentException carrying the
                // value 3.
                if (color_size != pixelSize) throw new ArgumentException("invalid pixel format: " + color_size);

                // The buffer covers Stride bytes per row, which includes any padding at the end of
                // each row, so rows are addressed through y * Stride rather than y * Width * 4.
                byte[] buf = new byte[bmpData.Stride * bmp.Height];
                IntPtr scan0 = bmpData.Scan0;
                Marshal.Copy(scan0, buf, 0, buf.Length);

                for (int y = 0; y < bmpData.Height; y++)
                {
                    var lineIndex = y * bmpData.Stride;
                    for (int x = 0; x < bmpData.Width; x++)
                    {
                        var index = x * pixelSize + lineIndex;
                        // The sum is computed in int, so it cannot wrap before dividing. For bytes
                        // 30, 60 and 90 the gray value is 180/3 = 60. The fourth byte of each
                        // pixel, alpha in the 32bpp ARGB layouts, is left untouched.
                        byte avgGray = (byte)((buf[index + 0] + buf[index + 1] + buf[index + 2]) / 3);
                        buf[index + 0] = avgGray; // blue
                        buf[index + 1] = avgGray; // green
                        buf[index + 2] = avgGray; // red
                    }
                }
                // The edited buffer has to be copied back before UnlockBits, otherwise the changes
                // never reach the bitmap.
                Marshal.Copy(buf, 0, scan0, buf.Length);
            }
            finally
            {
                bmp.UnlockBits(bmpData);
            }

            return bmp;
        }

        /// <summary>
        /// Encodes any Image as PNG and returns the bytes, or null for a null image; the pair with
        /// LoadPNGBitStream lets images be stored as byte arrays.
        /// </summary>
        public static byte[] PNGBitStream(this Image image)
        {
            if (image == null) return null;
            MemoryStream memoryStream = new System.IO.MemoryStream();
            image.Save(memoryStream, ImageFormat.Png);
            var bytes = memoryStream.ToArray();

            return bytes;
        }

        /// <summary>
        /// Returns null for null or empty input; otherwise it decodes whatever format
        /// Image.FromStream recognizes, not only PNG.
        /// </summary>
        public static Image LoadPNGBitStream(byte[] data)
        {
            if (data == null || data.Length == 0)
                return null;

            // The MemoryStream is not disposed here, and GDI+ needs the source stream to stay open
            // for as long as the returned Image is used.
            return Image.FromStream(new MemoryStream(data));
        }

        /// <summary>
        /// Draws text as a filled path with a round-joined stroke around each glyph; null or empty
        /// text draws nothing.
        /// </summary>
        public static void DrawOutlinedString(this Graphics g, string text, Font font, Color outlineColor, Color textColor, Rectangle layoutRectangle, StringFormat format, int outineWidth = 4)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            Pen fontOutlinePen = new Pen(outlineColor, outineWidth) { LineJoin = LineJoin.Round };
            using (Pen outline = fontOutlinePen)
            {
                using (StringFormat drawFormat = new StringFormat())
                {
                    using (Brush foreBrush = new SolidBrush(textColor))
                    {
                        using (GraphicsPath gp = new GraphicsPath())
                        {
                            // The font's size is scaled by a fixed factor before it is passed as
                            // the em size, and the caller's format and layoutRectangle decide
                            // placement.
                            gp.AddString(text, font.FontFamily, (int)font.Style, font.Size * 1.35F, layoutRectangle, format);
                            // The smoothing mode is changed on the caller's Graphics and not
                            // restored, so it stays in effect for later drawing.
                            g.SmoothingMode = SmoothingMode.HighQuality;
                            // The stroke is drawn first and the fill is painted over it, so the
                            // fill covers the inner half of the pen; only about outineWidth / 2 of
                            // outline shows outside each glyph.
                            g.DrawPath(outline, gp);
                            g.FillPath(foreBrush, gp);
                        }
                    }
                }
            }
        }

        #region DrawRectHelpers
        //Used to get points in rectangles for shorter drawing calls
        public static Point BL(this Rectangle rect, int OffsetX = 0, int OffsetY = 0)
        {
            // Right and Bottom are X + Width and Y + Height, so these corner points lie one unit
            // past the last pixel inside the rectangle. For example, BL of (10, 10, 20, 30) is
            // (10, 40).
            return new Point(rect.Left + OffsetX, rect.Bottom + OffsetY);
        }
        public static Point CL(this Rectangle rect, int OffsetX = 0, int OffsetY = 0)
        {
            // The midpoint uses integer division, so an odd height rounds down: a height of 5 from
            // Top 0 gives Y 2.
            return new Point(rect.Left + OffsetX, rect.Top + rect.Height / 2 + OffsetY);
        }
        public static bool ContainsValid(this Rectangle rect, Point pt)
        {
            // An empty rectangle or a point at (0,0) always returns false, so a real click at the
            // origin is treated as outside. For example, (0,0,50,50) with point (0,0) is false,
            // while point (1,1) is true.
            if (rect.IsEmpty || pt.IsEmpty) return false;
            return rect.Contains(pt);
        }
        public static bool ContainsValid(this RectangleF rect, PointF pt)
        {
            if (rect.IsEmpty || pt.IsEmpty) return false;
            return rect.Contains(pt);
        }

        public static Point CR(this Rectangle rect, int OffsetX = 0, int OffsetY = 0)
        {
            return new Point(rect.Right + OffsetX, rect.Top + rect.Height / 2 + OffsetY);
        }
        public static Point BC(this Rectangle rect, int OffsetX = 0, int OffsetY = 0)
        {
            return new Point(rect.Left + rect.Width / 2 + OffsetX, rect.Bottom + OffsetY);
        }
        public static Point BR(this Rectangle rect, int OffsetX = 0, int OffsetY = 0)
        {
            return new Point(rect.Right + OffsetX, rect.Bottom + OffsetY);
        }

        /// <summary>
        /// Normalizes two corner points into a rectangle with non-negative size, in whatever order
        /// they are given. For example, (10,5) and (2,8) give X = 2, Y = 5, Width 8, Height 3, and
        /// equal points give a zero-size rectangle at that point.
        /// </summary>
        public static Rectangle RectangleFromPoints(Point p1, Point p2)
        {
            int x1;
            if (p1.X < p2.X)
            {
                x1 = p1.X;
            }
            else
            {
                x1 = p2.X;
            }
            int y1;
            int x2;
            if (p1.X > p2.X)
            {
                x2 = p1.X;
            }
            else
            {
                x2 = p2.X;
            }
            if (p1.Y < p2.Y)
            {
                y1 = p1.Y;
            }
            else
            {
                y1 = p2.Y;
            }
            int y2;
            if (p1.Y > p2.Y)
            {
                y2 = p1.Y;
            }
            else
            {
                y2 = p2.Y;
            }
            return new Rectangle(new Point(x1, y1), new Size(x2 - x1, y2 - y1));
        }

        public static Point TL(this Rectangle rect, int OffsetX = 0, int OffsetY = 0)
        {
            return new Point(rect.Left + OffsetX, rect.Top + OffsetY);
        }
        public static Point TC(this Rectangle rect, int OffsetX = 0, int OffsetY = 0)
        {
            return new Point(rect.Left + rect.Width / 2 + OffsetX, rect.Top + OffsetY);
        }
        public static Point TR(this Rectangle rect, int OffsetX = 0, int OffsetY = 0)
        {
            return new Point(rect.Right + OffsetX, rect.Top + OffsetY);
        }
        #endregion

        #region DrawBorderHelpers
        // Used to draw borders on one side of rectangular objects
        public static void DrawLeft(this Graphics g, Pen pen, Rectangle r)
        {
            // The edge helpers draw from Left/Top to Right/Bottom, matching where DrawRectangle
            // would put that side of r.
            g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
        }
        public static void DrawRight(this Graphics g, Pen pen, Rectangle r)
        {
            g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
        }
        public static void DrawTop(this Graphics g, Pen pen, Rectangle r)
        {
            g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
        }
        public static void DrawBottom(this Graphics g, Pen pen, Rectangle r)
        {
            g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
        }
        #endregion

        /// <summary>
        /// Averages each RGB channel with integer division and drops both alphas, so the result is
        /// always opaque; red (255,0,0) blended with blue (0,0,255) gives (127,0,127).
        /// </summary>
        public static Color Blend(this Color color, Color blend)
        {
            return Color.FromArgb((color.R + blend.R) / 2, (color.G + blend.G) / 2, (color.B + blend.B) / 2);
        }

        /// <summary>
        /// Draws the whole image scaled into r, with transparency from 0 (invisible) to 255
        /// (opaque) used as an alpha multiplier.
        /// </summary>
        public static void DrawTransparentBitmap(this Graphics g, Rectangle r, Image image, int transparency)
        {
            ImageAttributes imageAttributes = null;
            // At 255 no ImageAttributes are built, and DrawImage gets null attributes and draws
            // the image normally.
            if (transparency != 255)
            {
                imageAttributes = new ImageAttributes();
                // Dividing by 255 maps transparency to a 0 to 1 factor; 128 gives about 0.502,
                // which halves each pixel's alpha through the [3][3] matrix entry while RGB passes
                // through unchanged.
                float opacity = (float)(transparency / 255f);
                float[][] colorMatrixElements =
                {
                new float[] {1F, 0f, 0f, 0f, 0f},
                new float[] {0f, 1f, 0f, 0f, 0f},
                new float[] {0f, 0f, 1f, 0f, 0f},
                new float[] {0f, 0f, 0f, opacity, 0f},
                new float[] {0f, 0f, 0f, 0f, 1f}
                    };
                //create a color matrix object
                ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);
                //set the color matrix attribute
                imageAttributes.SetColorMatrix(colorMatrix);
            }
            g.DrawImage(image, r, 0, 0, image.Size.Width, image.Size.Height, GraphicsUnit.Pixel, imageAttributes);
        }

        /// <summary>
        /// Keeps RGB and replaces alpha; Color.FromArgb throws ArgumentException when Alpha is
        /// outside 0 to 255.
        /// </summary>
        public static Color AddAlpha(this Color color, int Alpha)
        {
            return Color.FromArgb(Alpha, color.R, color.G, color.B);
        }


        //Used to draw boxes with rounded corners and outlines
        public static void DrawBox(this Graphics g, Rectangle rect, Color GradientColor1, Color GradientColor2, Color BorderColor, float radius = 0, float GradientAngle = 90, float Weight = 1f)
        {
            // LinearGradientBrush throws when the rectangle has zero width or height, so this
            // early return is what makes empty rectangles safe to pass.
            if (rect.Width == 0 || rect.Height == 0)
            {
                return;
            }
            using (LinearGradientBrush GradientBrush = new LinearGradientBrush(rect, GradientColor1, GradientColor2, GradientAngle))
            {
                if (radius == 0)
                {
                    g.FillRectangle(GradientBrush, rect);
                    // The border is skipped when BorderColor is Transparent or the default Empty
                    // color.
                    if (BorderColor != Color.Transparent && BorderColor != Color.Empty)
                    {
                        g.DrawRectangle(new Pen(BorderColor), rect);
                    }
                }
                else
                {
                    using (GraphicsPath path = GetRoundedRect(rect, radius))
                    {
                        g.FillPath(GradientBrush, path);
                        if (BorderColor != Color.Transparent && BorderColor != Color.Empty)
                        {
                            g.DrawPath(new Pen(BorderColor, Weight), path);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Paints a two-band gradient: the top half gets FillTop1 to FillTop2 and the bottom half
        /// gets FillBottom1 to FillBottom2, both vertical, then the border is drawn. A default
        /// BorderColor takes Fill.Border1.
        /// </summary>
        public static void DrawBox(this Graphics g, Rectangle rect, GradientItemColors Fill, Color BorderColor = new Color(), float radius = 0, float Weight = 1f)
        {
            int half = rect.Height / 2;
            Rectangle TopRect = new Rectangle(rect.X, rect.Y, rect.Width, half);
            // The bottom band starts one row above the top band's end, so the two fills overlap by
            // a row and leave no seam. For height 21, half = 10: the top band covers rows 0 to 9
            // and the bottom band starts at row 9 with height 12. Both bands need non-zero height
            // for their brushes, so rect must be at least 2 high.
            Rectangle BottomRect = new Rectangle(rect.X, rect.Y + half - 1, rect.Width, rect.Height - half + 1);
            if (BorderColor.Equals(new Color()))
            {
                BorderColor = Fill.Border1;
            }
            using (LinearGradientBrush GradientBrushTop = new LinearGradientBrush(TopRect, Fill.FillTop1, Fill.FillTop2, 90))
            {
                using (LinearGradientBrush GradientBrushBottom = new LinearGradientBrush(BottomRect, Fill.FillBottom1, Fill.FillBottom2, 90))
                {
                    if (radius == 0)
                    {
                        g.FillRectangle(GradientBrushTop, TopRect);
                        g.FillRectangle(GradientBrushBottom, BottomRect);
                        if (BorderColor != Color.Transparent && BorderColor != Color.Empty)
                        {
                            g.DrawRectangle(new Pen(BorderColor, Weight), rect);
                        }
                    }
                    else
                    {
                        using (GraphicsPath path = GetRoundedRect(rect, radius))
                        {
                            // The path becomes the clip so the rectangular fills take the rounded
                            // shape; ResetClip then removes every clip, including any the caller
                            // had set on g before.
                            g.SetClip(path);
                            g.FillRectangle(GradientBrushTop, TopRect);
                            g.FillRectangle(GradientBrushBottom, BottomRect);
                            g.ResetClip();
                            if (BorderColor != Color.Transparent)
                            {
                                g.DrawPath(new Pen(BorderColor, Weight), path);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Float counterpart of the Rectangle overload; half is not truncated, so height 21 gives
        /// bands 10.5 and 11.5 high that overlap by one unit.
        /// </summary>
        public static void DrawBox(this Graphics g, RectangleF rect, GradientItemColors Fill, Color BorderColor = new Color(), float radius = 0, float Weight = 1f)
        {
            float half = rect.Height / 2;
            RectangleF TopRect = new RectangleF(rect.X, rect.Y, rect.Width, half);
            RectangleF BottomRect = new RectangleF(rect.X, rect.Y + half - 1, rect.Width, rect.Height - half + 1);
            if (BorderColor.Equals(new Color()))
            {
                BorderColor = Fill.Border1;
            }
            using (LinearGradientBrush GradientBrushTop = new LinearGradientBrush(TopRect, Fill.FillTop1, Fill.FillTop2, 90))
            {
                using (LinearGradientBrush GradientBrushBottom = new LinearGradientBrush(BottomRect, Fill.FillBottom1, Fill.FillBottom2, 90))
                {
                    if (radius == 0)
                    {
                        g.FillRectangle(GradientBrushTop, TopRect);
                        g.FillRectangle(GradientBrushBottom, BottomRect);
                        if (BorderColor != Color.Transparent && BorderColor != Color.Empty)
                        {
                            g.DrawRectangle(new Pen(BorderColor, Weight), rect.X, rect.Y, rect.Width, rect.Height);
                        }
                    }
                    else
                    {
                        using (GraphicsPath path = GetRoundedRect(rect, radius))
                        {
                            g.SetClip(path);
                            g.FillRectangle(GradientBrushTop, TopRect);
                            g.FillRectangle(GradientBrushBottom, BottomRect);
                            g.ResetClip();
                            if (BorderColor != Color.Transparent)
                            {
                                g.DrawPath(new Pen(BorderColor, Weight), path);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Each value is truncated toward zero rather than rounded, so 1.9 becomes 1 and -1.5
        /// becomes -1.
        /// </summary>
        public static Rectangle ToRectangle(this RectangleF rect)
        {
            return new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }


        /// <summary>
        /// Fills and outlines the ellipse inscribed in rect, which is a circle only when rect is
        /// square.
        /// </summary>
        public static void DrawCircle(this Graphics g, Rectangle rect, Color Fill, Color BorderColor, float Weight = 1f)
        {
            using (SolidBrush FillBrush = new SolidBrush(Fill))
            {
                g.FillEllipse(FillBrush, rect);
                if (BorderColor != Color.Transparent && BorderColor != Color.Empty)
                {
                    g.DrawEllipse(new Pen(BorderColor, Weight), rect);
                }
            }
        }

        public static void DrawCircle(this Graphics g, RectangleF rect, Color Fill, Color BorderColor, float Weight = 1f)
        {
            using (SolidBrush FillBrush = new SolidBrush(Fill))
            {
                g.FillEllipse(FillBrush, rect);
                if (BorderColor != Color.Transparent && BorderColor != Color.Empty)
                {
                    g.DrawEllipse(new Pen(BorderColor, Weight), rect);

                }
            }
        }

        //Used to draw boxes with rounded corners and outlines
        public static void DrawBox(this Graphics g, Rectangle rect, Color Fill, Color BorderColor, float radius = 0, float Weight = 1f)
        {
            // A rectangle narrower or shorter than 1 draws nothing; this also keeps the null path
            // that GetRoundedRect returns for such sizes from reaching FillPath.
            if (rect.Width < 1 || rect.Height < 1)
            {
                return;
            }
            using (SolidBrush FillBrush = new SolidBrush(Fill))
            {
                if (radius == 0)
                {
                    g.FillRectangle(FillBrush, rect);
                    if (BorderColor != Color.Transparent && BorderColor != Color.Empty)
                    {
                        g.DrawRectangle(new Pen(BorderColor, Weight), rect);
                    }
                }
                else
                {
                    using (GraphicsPath path = GetRoundedRect(rect, radius))
                    {
                        g.FillPath(FillBrush, path);
                        if (BorderColor != Color.Transparent)
                        {
                            g.DrawPath(new Pen(BorderColor, Weight), path);
                        }
                    }
                }
            }
        }
        public static void DrawBox(this Graphics g, RectangleF rect, Color Fill, Color BorderColor, float radius = 0, float Weight = 1f)
        {
            using (SolidBrush FillBrush = new SolidBrush(Fill))
            {
                if (radius == 0)
                {
                    g.FillRectangle(FillBrush, rect);
                    if (BorderColor != Color.Transparent && BorderColor != Color.Empty)
                    {
                        g.DrawRectangle(new Pen(BorderColor, Weight), rect.X, rect.Y, rect.Width, rect.Height);
                    }
                }
                else
                {
                    using (GraphicsPath path = GetRoundedRect(rect, radius))
                    {
                        g.FillPath(FillBrush, path);
                        if (BorderColor != Color.Transparent)
                        {
                            g.DrawPath(new Pen(BorderColor, Weight), path);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The caller's Border pen is used as given and stays owned by the caller; unlike the Color
        /// overloads, it is always drawn.
        /// </summary>
        public static void DrawBox(this Graphics g, RectangleF rect, Color Fill, Pen Border, float radius = 0)
        {
            using (SolidBrush FillBrush = new SolidBrush(Fill))
            {
                if (radius == 0)
                {
                    g.FillRectangle(FillBrush, rect);
                    g.DrawRectangle(Border, rect.X, rect.Y, rect.Width, rect.Height);
                }
                else
                {
                    using (GraphicsPath path = GetRoundedRect(rect, radius))
                    {
                        g.FillPath(FillBrush, path);
                        g.DrawPath(Border, path);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the image at its own size, centered in rect using its pixel width and height. For
        /// rect (0,0,100,40) and a 16x16 image, the top-left corner is (50 - 8, 20 - 8) = (42, 12).
        /// </summary>
        public static void DrawImageCentered(this Graphics g, Image image, RectangleF rect)
        {
            if (image == null) return;
            g.DrawImage(image, rect.X + (rect.Width / 2) - image.Width / 2, rect.Y + (rect.Height / 2) - image.Height / 2);
        }
        public static void DrawImageCenterLeft(this Graphics g, Image image, RectangleF rect)
        {
            if (image == null) return;
            g.DrawImage(image, rect.X, rect.Y + (rect.Height / 2) - image.Height / 2);
        }
        /// <summary>
        /// Right-aligns the image inside rect, PAD units from the right edge, and centers it
        /// vertically.
        /// </summary>
        public static void DrawImageCenterRight(this Graphics g, Image image, RectangleF rect, int PAD = 0)
        {
            if (image == null) return;
            g.DrawImage(image, rect.Right - image.Width - PAD, rect.Y + (rect.Height / 2) - image.Height / 2);
        }
        public static void DrawImageCenterLeft(this Graphics g, Image image, Rectangle rect)
        {
            if (image == null) return;
            g.DrawImage(image, rect.X, rect.Y + (rect.Height / 2) - image.Height / 2);
        }
        public static void DrawDisabledImageCenterLeft(this Graphics g, Image image, Rectangle rect)
        {
            if (image == null) return;
            // ControlPaint renders a washed-out version of the image, with Color.Gray given as the
            // background color.
            ControlPaint.DrawImageDisabled(g, image, rect.X, rect.Y + (rect.Height / 2) - image.Height / 2, Color.Gray);
        }

        /// <summary>
        /// Fills rect with its two top corners rounded by radius and the bottom edge square; radius
        /// 0 fills a plain rectangle.
        /// </summary>
        public static void DrawTab(this Graphics g, RectangleF rect, Color Fill, float radius = 4)
        {
            using (SolidBrush s = new SolidBrush(Fill))
            {
                if (radius == 0)
                {
                    g.FillRectangle(s, rect);
                }
                else
                {
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        float diameter = radius * 2;
                        SizeF sizeF = new SizeF(diameter, diameter);
                        RectangleF arc = new RectangleF(rect.Location, sizeF);
                        GraphicsPath gp = new GraphicsPath();

                        // The path runs from the top-left arc to the top-right arc, then straight
                        // along the bottom from right to left; CloseFigure adds the left side back
                        // up to the start.
                        gp.AddArc(arc, 180, 90);
                        arc.X = rect.Right - diameter;
                        gp.AddArc(arc, 270, 90);
                        gp.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
                        gp.CloseFigure();
                        g.FillPath(s, gp);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the left edge by distance and keeps the right edge fixed; X 10, Width 100,
        /// distance 5 becomes X 15, Width 95. A negative distance widens the rectangle.
        /// </summary>
        public static Rectangle NudgeLeftSide(this Rectangle rect,int distance)
        {
            rect.X += distance;
            rect.Width -= distance;

            return rect;
        }
        public static RectangleF NudgeLeftSide(this RectangleF rect, float distance)
        {
            rect.X += distance;
            rect.Width -= distance;

            return rect;
        }
        /// <summary>
        /// Shrinks the rectangle inward by each side of the padding. Sizes can go negative when the
        /// padding exceeds them: Width 10 with Left and Right of 6 gives -2.
        /// </summary>
        public static Rectangle ApplyPadding(this Rectangle rect,Padding padding)
        {
            rect.Y += padding.Top;
            rect.Height -= (padding.Top + padding.Bottom);
            rect.X += padding.Left;
            rect.Width -= (padding.Left + padding.Right);
            return rect;
        }
        public static Rectangle ApplyPadding(this Rectangle rect, int Left = 0, int Top = 0, int Right = 0, int Bottom = 0)
        {
            rect.Y += Top;
            rect.Height -= (Top + Bottom);
            rect.X += Left;
            rect.Width -= (Left + Right);
            return rect;
        }

        /// <summary>
        /// Moves the top edge down by distance and keeps the bottom edge fixed, the vertical
        /// counterpart of NudgeLeftSide.
        /// </summary>
        public static Rectangle NudgeTopDown(this Rectangle rect, int distance)
        {
            rect.Y += distance;
            rect.Height -= distance;

            return rect;
        }
        public static RectangleF NudgeTopDown(this RectangleF rect, float distance)
        {
            rect.Y += distance;
            rect.Height -= distance;

            return rect;
        }
        /// <summary>
        /// Builds a closed outline whose shape depends on radius. A radius of 0 or less gives a
        /// plain rectangle, a radius of at least half the shorter side gives a capsule, and
        /// anything else gives four quarter-circle corners. For 100x40, radius 20 reaches 40/2 and
        /// becomes a capsule, while radius 8 uses 16-unit arcs.
        /// </summary>
        public static GraphicsPath RoundedRect(this Rectangle baseRect, float radius)
        {
            if (radius <= 0.0F)
            {
                GraphicsPath mPath = new GraphicsPath();
                mPath.AddRectangle(baseRect);
                mPath.CloseFigure();
                return mPath;
            }

            if (radius >= (Math.Min(baseRect.Width, baseRect.Height)) / 2.0)
                return GetCapsule(baseRect);

            float diameter = radius * 2.0F;
            SizeF sizeF = new SizeF(diameter, diameter);
            RectangleF arc = new RectangleF(baseRect.Location, sizeF);
            GraphicsPath path = new GraphicsPath();

            // The corners are added clockwise from the top-left. AddArc connects each arc to the
            // previous one with a straight line, and those connecting lines form the straight
            // edges.
            path.AddArc(arc, 180, 90);

            arc.X = baseRect.Right - diameter;
            path.AddArc(arc, 270, 90);

            arc.Y = baseRect.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            arc.X = baseRect.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Same shape rules as RoundedRect, used by every DrawBox overload. It returns null when
        /// either side is under 1, and the bottom arcs sit one unit higher than in RoundedRect, so
        /// the lowest point of the path is baseRect.Bottom - 1.
        /// </summary>
        public static GraphicsPath GetRoundedRect(RectangleF baseRect, float radius)
        {
            if (baseRect.Width < 1 || baseRect.Height < 1) return null;
            if (radius <= 0.0F)
            {
                GraphicsPath mPath = new GraphicsPath();
                mPath.AddRectangle(baseRect);
                mPath.CloseFigure();
                return mPath;
            }

            if (radius >= (Math.Min(baseRect.Width, baseRect.Height)) / 2.0)
                return GetCapsule(baseRect);

            float diameter = radius * 2.0F;
            SizeF sizeF = new SizeF(diameter, diameter);
            RectangleF arc = new RectangleF(baseRect.Location, sizeF);
            GraphicsPath path = new GraphicsPath();

            path.AddArc(arc, 180, 90);

            arc.X = baseRect.Right - diameter;
            path.AddArc(arc, 270, 90);

            arc.Y = baseRect.Bottom - diameter - 1;
            path.AddArc(arc, 0, 90);

            arc.X = baseRect.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Makes a rounded end on each short side with diameter equal to that side, so the shape is
        /// pill-like. A square gives a circle, and if adding the arcs throws, an ellipse over
        /// baseRect is added instead.
        /// </summary>
        static GraphicsPath GetCapsule(RectangleF baseRect)
        {
            float diameter;
            RectangleF arc;
            GraphicsPath path = new GraphicsPath();
            try
            {
                if (baseRect.Width > baseRect.Height)
                {
                    // Horizontal capsule 
                    diameter = baseRect.Height;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    // For a horizontal capsule, the left half-circle sweeps 180 degrees from the
                    // bottom up through the left side, and the right one sweeps from the top down
                    // through the right side; the lines AddArc joins between them form the flat
                    // top and bottom.
                    path.AddArc(arc, 90, 180);

                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                }
                else if (baseRect.Width < baseRect.Height)
                {
                    // Vertical capsule 
                    diameter = baseRect.Width;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    // For a vertical capsule, the top half-circle sweeps from the left over the
                    // top and the bottom one from the right under the bottom.
                    path.AddArc(arc, 180, 180);

                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                }
                else
                {
                    // Circle 
                    path.AddEllipse(baseRect);
                }
            }
            catch
            {
                path.AddEllipse(baseRect);
            }
            finally
            {
                // The figure is closed in finally, whichever branch or fallback built the path.
                path.CloseFigure();
            }
            return path;
        }
        /// <summary>
        /// Returns a new StringFormat, which the caller must dispose. The vertical part of
        /// alignment sets LineAlignment and the horizontal part sets Alignment, so BottomCenter
        /// gives Far and Center. The default cases cover the Middle and Center values and any other
        /// value.
        /// </summary>
        public static StringFormat FormatFromContentAlignment(this Graphics g, ContentAlignment alignment)
        {
            StringFormat s = new StringFormat();
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    {
                        s.LineAlignment = StringAlignment.Near;
                        break;
                    }

                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    {
                        s.LineAlignment = StringAlignment.Far;
                        break;
                    }

                default:
                    {
                        s.LineAlignment = StringAlignment.Center;
                        break;
                    }
            }

            switch (alignment)
            {
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    {
                        s.Alignment = StringAlignment.Far;
                        break;
                    }

                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    {
                        s.Alignment = StringAlignment.Near;
                        break;
                    }

                default:
                    {
                        s.Alignment = StringAlignment.Center;
                        break;
                    }
            }

            return s;
        }

        /// <summary>
        /// Applies the same mapping as FormatFromContentAlignment to an existing format in place,
        /// leaving its other settings untouched.
        /// </summary>
        public static void LoadContentAlignment(this StringFormat format, ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    {
                        format.LineAlignment = StringAlignment.Near;
                        break;
                    }

                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    {
                        format.LineAlignment = StringAlignment.Far;
                        break;
                    }

                default:
                    {
                        format.LineAlignment = StringAlignment.Center;
                        break;
                    }
            }

            switch (alignment)
            {
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    {
                        format.Alignment = StringAlignment.Far;
                        break;
                    }

                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    {
                        format.Alignment = StringAlignment.Near;
                        break;
                    }

                default:
                    {
                        format.Alignment = StringAlignment.Center;
                        break;
                    }
            }

        }

        /// <summary>
        /// Covers the whole bitmap in pixels from (0,0); the resize methods use it as both the
        /// source and destination rectangle.
        /// </summary>
        public static Rectangle GetRectBounds(this Bitmap bmp)
        {
            return new Rectangle(0, 0, bmp.Width, bmp.Height);
        }
    }
}
