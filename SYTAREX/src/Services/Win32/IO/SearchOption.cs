/*
 * Search-depth flags stored as uint. AllDirectories is zero, so it is the default value.
 */
using System;
using System.IO;

namespace SYTAREX.Services.Win32.IO
{
    [Flags]
    public enum SearchOption : uint
    {
        AllDirectories = 0,
        TopDirectoryOnly = 1,
    }
}
