/*
 * Fills 32-bit bitmaps from colour grids, callbacks, index maps or separate channel planes. It
 * works either through LockBits on an existing Bitmap or through DirectBitmap, which keeps a
 * pinned byte array that a Bitmap reads directly. Each SetPixels method locks the full image,
 * copies its bytes into a managed buffer, overwrites every pixel in blue, green, red, alpha order,
 * copies the buffer back and unlocks in a finally block. The _YUp variants treat y = 0 as the
 * bottom row, so memory row j takes source row Height - j - 1; SetPixels keeps y = 0 at the top.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SYTAREX.Services.Extensions
{
    public static class BitmapExtensions
    {
        /// <summary>
        /// The source array is indexed [x, y] and must span at least Width by Height; for a
        /// 3-pixel-high bitmap, memory row 0 reads colorData[x, 2] and row 2 reads colorData[x, 0].
        /// </summary>
        public static void SetPixels_YUp(this Bitmap bmp, Color[,] colorData)
        {
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

            try
            {
                int bpp = Image.GetPixelFormatSize(bmp.PixelFormat) / 8;   // byte-size of a pixel 4 for ARGB
                // The size check comes after LockBits but inside try, so a rejected format is
                // still unlocked. Any 32-bit format passes, and bytes are always written as B, G,
                // R, A.
                if (bpp != 4)
                {
                    throw new ArgumentException("invalid pixel format: " + bpp);
                }

                var ptr = bd.Scan0;

                // Rows can be padded, so Stride may exceed Width * 4. Copying the whole buffer in
                // first keeps those padding bytes unchanged when it is written back.
                var imgData = new byte[bd.Stride * bmp.Height];

                Marshal.Copy(ptr, imgData, 0, imgData.Length);

                for (int j = 0; j < bd.Height; j++)
                {
                    int yOffset = j * bd.Stride;
                    for (int i = 0; i < bd.Width; i++)
                    {
                        // x step is always 4 for 32bpp
                        int idx = i * bpp + yOffset;

                        var c = colorData[i, bmp.Height - j - 1];

                        imgData[idx] = c.B;
                        imgData[idx + 1] = c.G;
                        imgData[idx + 2] = c.R;
                        imgData[idx + 3] = c.A;
                    }
                }

                Marshal.Copy(imgData, 0, ptr, imgData.Length);
            }
            finally
            {
                bmp.UnlockBits(bd);
            }
        }

        /// <summary>
        /// Calls getColor once per pixel with bottom-up coordinates: x runs from 0 to Width - 1,
        /// and y falls from Height - 1 to 0 as memory rows advance.
        /// </summary>
        public static void SetPixels_YUp(this Bitmap bmp, Func<int, int, Color> getColor)
        {
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

            try
            {
                int bpp = Image.GetPixelFormatSize(bmp.PixelFormat) / 8;   // byte-size of a pixel 4 for ARGB
                if (bpp != 4)
                {
                    throw new ArgumentException("invalid pixel format: " + bpp);
                }

                var ptr = bd.Scan0;

                var imgData = new byte[bd.Stride * bmp.Height];

                Marshal.Copy(ptr, imgData, 0, imgData.Length);

                for (int j = 0; j < bd.Height; j++)
                {
                    int yOffset = j * bd.Stride;
                    for (int i = 0; i < bd.Width; i++)
                    {
                        // x step is always 4 for 32bpp
                        int idx = i * bpp + yOffset;

                        var c = getColor.Invoke(i, bmp.Height - j - 1);

                        imgData[idx] = c.B;
                        imgData[idx + 1] = c.G;
                        imgData[idx + 2] = c.R;
                        imgData[idx + 3] = c.A;
                    }
                }

                Marshal.Copy(imgData, 0, ptr, imgData.Length);
            }
            finally
            {
                bmp.UnlockBits(bd);
            }
        }

        /// <summary>
        /// Maps each float to a palette entry by truncating its product with multBeforeRound toward
        /// zero, so 0.5 with multiplier 10 selects colors[5]. Every product must land in 0 to
        /// colors.Count - 1; otherwise the list indexer throws and nothing is written back. Pixels
        /// are visited column by column, but the result matches the row-by-row overloads.
        /// </summary>
        public static void SetPixels_YUp(this Bitmap bmp, float[,] data, List<Color> colors, double multBeforeRound)
        {
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

            try
            {
                int bpp = Image.GetPixelFormatSize(bmp.PixelFormat) / 8;   // byte-size of a pixel 4 for ARGB
                if (bpp != 4)
                {
                    throw new ArgumentException("invalid pixel format: " + bpp);
                }

                var ptr = bd.Scan0;

                var imgData = new byte[bd.Stride * bmp.Height];

                Marshal.Copy(ptr, imgData, 0, imgData.Length);

                for (int i = 0; i < bd.Width; i++)
                {
                    for (int j = bd.Height - 1; j >= 0; j--)
                    {
                        int yOffset = j * bd.Stride;

                        // x step is always 4 for 32bpp
                        int idx = i * bpp + yOffset;

                        int colorIndex = (int)(data[i, bmp.Height - j - 1] * multBeforeRound);

                        var c = colors[colorIndex];

                        imgData[idx] = c.B;
                        imgData[idx + 1] = c.G;
                        imgData[idx + 2] = c.R;
                        imgData[idx + 3] = c.A;
                    }
                }

                Marshal.Copy(imgData, 0, ptr, imgData.Length);
            }
            finally
            {
                bmp.UnlockBits(bd);
            }
        }

        /// <summary>
        /// Takes four planes indexed [x, y] with y = 0 at the top, unlike the _YUp overloads; each
        /// must be at least Width by Height.
        /// </summary>
        public static void SetPixels(this Bitmap bmp, Byte[,] alpha, Byte[,] red, Byte[,] green, Byte[,] blue)
        {
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

            try
            {
                int bpp = Image.GetPixelFormatSize(bmp.PixelFormat) / 8;   // byte-size of a pixel 4 for ARGB
                if (bpp != 4)
                {
                    throw new ArgumentException("invalid pixel format: " + bpp);
                }

                var ptr = bd.Scan0;

                var imgData = new byte[bd.Stride * bmp.Height];

                Marshal.Copy(ptr, imgData, 0, imgData.Length);

                for (int y = 0; y < bd.Height; y++)
                {
                    int yOffset = y * bd.Stride;
                    for (int x = 0; x < bd.Width; x++)
                    {
                        // x step is always 4 for 32bpp
                        int idx = x * bpp + yOffset;

                        imgData[idx] = blue[x, y];
                        imgData[idx + 1] = green[x, y];
                        imgData[idx + 2] = red[x, y];
                        imgData[idx + 3] = alpha[x, y];
                    }
                }

                Marshal.Copy(imgData, 0, ptr, imgData.Length);
            }
            finally
            {
                bmp.UnlockBits(bd);
            }
        }

        /// <summary>
        /// Owns a pinned byte array that backs Bitmap, with stride Width * 4 and y = 0 at the top
        /// row, so writes to Bits show up in Bitmap without LockBits. It must be disposed to
        /// release the pin.
        /// </summary>
        public class DirectBitmap : IDisposable
        {
            public DirectBitmap(int width, int height)
            {
                Width = width;
                Height = height;
                Bits = new byte[width * height * 4];
                // Pinning stops the garbage collector from moving Bits while Bitmap holds its
                // address.
                BitsHandle = GCHandle.Alloc(Bits, GCHandleType.Pinned);
                // The format is straight (non-premultiplied) ARGB, so colour channels written to
                // Bits are taken as is, independent of alpha, matching Color values.
                Bitmap = new Bitmap(width, height, width * 4, PixelFormat.Format32bppArgb, BitsHandle.Value.AddrOfPinnedObject());
            }

            public Bitmap Bitmap { get; private set; }
            public byte[] Bits { get; private set; }
            public bool Disposed { get; private set; }
            public int Height { get; private set; }
            public int Width { get; private set; }

            protected GCHandle? BitsHandle { get; private set; }

            public void Dispose()
            {
                // Repeated calls return here, so the handle is freed at most once.
                if (Disposed) return;
                Disposed = true;
                // Bitmap goes first because it reads from the pinned array until it is disposed.
                Bitmap.Dispose();
                BitsHandle?.Free();
            }

            #region yUp

            //x, y starting at lower left
            public static DirectBitmap CreateFromData_YUp(int nX, int nY, Color[,] colorData)
            {
                var bmp = new DirectBitmap(nX, nY);

                // Memory row j is filled from source row nY - j - 1, so colorData[x, 0] lands in
                // the last row of Bits.
                for (int j = 0; j < nY; j++)
                {
                    int yOffset = j * nX;
                    for (int i = 0; i < nX; i++)
                    {
                        // x step is always 4 for 32bpp
                        int idx = (i + yOffset) * 4;

                        var c = colorData[i, nY - j - 1];

                        bmp.Bits[idx] = c.B;
                        bmp.Bits[idx + 1] = c.G;
                        bmp.Bits[idx + 2] = c.R;
                        bmp.Bits[idx + 3] = c.A;
                    }
                }
                return bmp;
            }

            /// <summary>
            /// Uses the same layout as the array overload, calling colorFunc once per pixel with
            /// bottom-up coordinates.
            /// </summary>
            public static DirectBitmap CreateFromData_YUp(int nX, int nY, Func<int, int, Color> colorFunc)
            {
                var bmp = new DirectBitmap(nX, nY);

                for (int j = 0; j < nY; j++)
                {
                    int yOffset = j * nX;
                    for (int i = 0; i < nX; i++)
                    {
                        // x step is always 4 for 32bpp
                        int idx = (i + yOffset) * 4;

                        var c = colorFunc.Invoke(i, nY - j - 1);

                        bmp.Bits[idx] = c.B;
                        bmp.Bits[idx + 1] = c.G;
                        bmp.Bits[idx + 2] = c.R;
                        bmp.Bits[idx + 3] = c.A;
                    }
                }
                return bmp;
            }

            /// <summary>
            /// Only the sizes of data are used, with nX from dimension 0 and nY from dimension 1;
            /// its elements are never read, so colorFunc must look them up itself.
            /// </summary>
            public static DirectBitmap CreateFromData_YUp<T>(T[,] data, Func<int, int, Color> colorFunc)
            {
                int nX = data.GetLength(0);
                int nY = data.GetLength(1);
                return CreateFromData_YUp(nX, nY, colorFunc);
            }

            public void SetPixel_YUp(int x, int y, Color c)
            {
                // Flips y into a top-down row: with Width 4 and Height 3, (1, 0) gives row 2 and
                // index (1 + 2 * 4) * 4 = 36. Only the array bounds are checked, so an x beyond
                // Width - 1 writes into the next row.
                int idx = (x + (Height - y - 1) * Width) * 4;

                Bits[idx] = c.B;
                Bits[idx + 1] = c.G;
                Bits[idx + 2] = c.R;
                Bits[idx + 3] = c.A;
            }

            #endregion
        }
    }
}
