/*
 * Managed mirror of the native WIN32_FIND_DATAW structure. It is laid out sequentially with
 * Unicode strings so native find calls can fill it directly.
 */
using System.Runtime.InteropServices;

namespace SYTAREX.Services.Win32.IO
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct WIN32_FIND_DATAW
    {
        public uint dwFileAttributes;
        public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
        /// <summary>
        /// The file size is split across two fields: full size = ((ulong)nFileSizeHigh &lt;&lt; 32)
        /// | nFileSizeLow.
        /// </summary>
        public uint nFileSizeHigh;
        public uint nFileSizeLow;
        public uint dwReserved0;
        public uint dwReserved1;
        /// <summary>
        /// Inline fixed buffers of 260 and 14 UTF-16 characters, terminator included. The order and
        /// sizes must match the native layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string cFileName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string cAlternateFileName;
    }
}
