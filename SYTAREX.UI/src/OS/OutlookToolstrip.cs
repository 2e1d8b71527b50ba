/*
 * Value types that mirror native point, rectangle and window-position layouts and share no state.
 * RECT derives its location and size from its four edges, and WINDOWPOS prints its flags through
 * the SWP_Flags enum.
 */
using System;
using System.Windows.Forms;
using SYTAREX.Services.OS;

namespace SYTAREX.UI.OS
{
    public struct POINT
    {
        public int x;
        public int y;

        public POINT(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
        public POINT(System.Drawing.Point point)
        {
            x = point.X;
            y = point.Y;
        }
    }

    public struct RECT
    {
        public uint left;
        public uint top;
        public uint right;
        public uint bottom;

        public POINT Location
        {
            get
            {
                return new POINT((int)left, (int)top);
            }
            set
            {
                // Shifting right and bottom by the same offset keeps Width and Height unchanged,
                // and unsigned wraparound handles moving in either direction; e.g. left 10, right
                // 50, new x 20 gives right 60.
                right -= left - (uint)value.x;
                bottom -= top - (uint)value.y;
                left = (uint)value.x;
                top = (uint)value.y;

            }
        }
        /// <summary>
        /// Width is derived as right minus left, and setting it moves only the right edge.
        /// </summary>
        public uint Width
        {
            get
            {
                return right - left;
            }
            set
            {
                right = left + value;
            }
        }
        public uint Height
        {
            get
            {
                return bottom - top;
            }
            set
            {
                bottom = top + value;
            }
        }

        public override string ToString()
        {
            return left.ToString() + ":" + top.ToString() + ":" + right.ToString() + ":" + bottom.ToString();
        }
    }

    public struct WINDOWPOS
    {
        public IntPtr hwnd;
        public IntPtr hwndAfter;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public uint flags;

        public override string ToString()
        {
            // The cast prints flags by enum name rather than as a raw number.
            return x.ToString() + ":" + y.ToString() + ":" + cx.ToString() + ":" + cy.ToString() + ":" + ((SWP_Flags)flags).ToString();
        }
    }
}
