/*
 * Buffers ARGB values in four separate width-by-height byte planes, one per channel, and turns
 * them into a Bitmap. Construct with the size, call SetPixel per pixel, then call ToBitmap; pixels
 * never set stay 0 in every channel.
 */
using System.Drawing;
using SYTAREX.Services.Extensions;
using System.Collections.Immutable;
using MathUtils;

namespace MiraRa.Utilities
{
    internal class BitmapHelper
    {
        #region Fields (6) 

        int _width;
        int _height;
        byte[,] _alpha ;
        byte[,] _red ;
        byte[,] _green ;
        byte[,] _blue ;

        #endregion Fields 

        #region Constructors (1) 

        public BitmapHelper(int width, int height)
        {
            _width = width;
            _height = height;
            _alpha = new byte[width, height];
            _red = new byte[width, height];
            _green = new byte[width, height];
            _blue = new byte[width, height];
        }


        /// <summary>
        /// i runs along the width and j along the height; values outside these ranges throw
        /// IndexOutOfRangeException.
        /// </summary>
        public void SetPixel(int i, int j, Color color)
        {
            _alpha[i, j] = color.A;
            _red[i, j] = color.R;
            _green[i, j] = color.G;
            _blue[i, j] = color.B;
        }

        public Bitmap ToBitmap()
        {
            var bmp = new Bitmap(_width, _height);
            // The four planes go to the SetPixels extension in alpha, red, green, blue order.
            bmp.SetPixels(_alpha, _red, _green, _blue);


            return bmp;
        }

        #endregion Constructors 
    }
}
