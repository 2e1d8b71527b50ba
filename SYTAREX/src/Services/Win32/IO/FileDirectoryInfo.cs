/*
 * Pairs a path with its raw Win32 find data and flags marking it as a file or a folder.
 */
using System.IO;

namespace SYTAREX.Services.Win32.IO
{
    internal struct FileDirectoryInfo
    {
        public string Path;
        public WIN32_FIND_DATAW FindData;
        public bool IsFile;
        public bool IsFolder;
    }
}
