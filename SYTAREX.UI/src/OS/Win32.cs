using System;
using System.Runtime.InteropServices;

namespace SYTAREX.UI.SuperList.Utility.Win32
{
    /// <summary>
    /// uFlags of SetWindowPos.
    /// </summary>
    [Flags]
    public enum SetWindowPosOptions : uint
    {
        SWP_NOSIZE = 0x0001,
        SWP_NOMOVE = 0x0002,
        SWP_NOZORDER = 0x0004,
        SWP_NOREDRAW = 0x0008,
        SWP_NOACTIVATE = 0x0010,
        SWP_FRAMECHANGED = 0x0020,
        SWP_SHOWWINDOW = 0x0040,
        SWP_HIDEWINDOW = 0x0080,
        SWP_NOCOPYBITS = 0x0100,
        SWP_NOOWNERZORDER = 0x0200,
        SWP_NOSENDCHANGING = 0x0400
    }

    /// <summary>
    /// The hWndInsertAfter values of SetWindowPos that name a place in the z-order.
    /// </summary>
    public enum SpecialWindowHandles
    {
        HWND_TOP = 0,
        HWND_BOTTOM = 1,
        HWND_TOPMOST = -1,
        HWND_NOTOPMOST = -2
    }

    public static class User
    {
        [DllImport("user32.dll", EntryPoint = "SetWindowPos", SetLastError = true)]
        private static extern bool NativeSetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, SetWindowPosOptions uFlags);

        /// <summary>
        /// Win32 SetWindowPos. Where user32 is not there (Mono on Linux) nothing moves and the
        /// call reports failure, as SetWindowPos does.
        /// </summary>
        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, SetWindowPosOptions uFlags)
        {
            try
            {
                return NativeSetWindowPos(hWnd, hWndInsertAfter, X, Y, cx, cy, uFlags);
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }
    }
}

namespace SYTAREX.Services.OS
{
    /// <summary>
    /// The flags field of WINDOWPOS, named bit by bit.
    /// </summary>
    [Flags]
    public enum SWP_Flags : uint
    {
        SWP_NOSIZE = 0x0001,
        SWP_NOMOVE = 0x0002,
        SWP_NOZORDER = 0x0004,
        SWP_NOREDRAW = 0x0008,
        SWP_NOACTIVATE = 0x0010,
        SWP_FRAMECHANGED = 0x0020,
        SWP_SHOWWINDOW = 0x0040,
        SWP_HIDEWINDOW = 0x0080,
        SWP_NOCOPYBITS = 0x0100,
        SWP_NOOWNERZORDER = 0x0200,
        SWP_NOSENDCHANGING = 0x0400
    }
}
