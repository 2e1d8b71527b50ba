using System;
using System.Linq;
using System.Security.Cryptography;

namespace SYTAREX.Services
{
    /// <summary>
    /// Structure for returning file specification parts
    /// </summary>
    public struct sytarexFileSpec
    {
        private string mstrExtn;
        private string mstrName;
        private string mstrPath;

        /// <summary>
        /// Generates a new (unused) filename from the provided filespec
        /// </summary>
        /// <param name="FileSpec">A local filesys FileSpec object</param>
        /// <returns>A unique filespec</returns>
        public static string UniqueFileName(string FileSpec)
        {
            // A spec that does not exist is returned as given, without parsing, so its slashes and
            // whitespace are unchanged.
            if (!System.IO.File.Exists(FileSpec))
            {
                return FileSpec;
            }

            string newFileSpec;
            int intCount = 2;

            var sytarexSpec = new sytarexFileSpec(FileSpec);
            
            // Numbering starts at 2 and is separated by a space: "C:\docs\report.txt" is tried as
            // "C:\docs\report 2.txt", then "report 3.txt", until no file exists.
            newFileSpec = string.Format("{0}{1} {2}.{3}", sytarexSpec.Path, sytarexSpec.Name, intCount, sytarexSpec.Extn);
            while (System.IO.File.Exists(newFileSpec))
            {
                intCount++;
                newFileSpec = string.Format("{0}{1} {2}.{3}", sytarexSpec.Path, sytarexSpec.Name, intCount, sytarexSpec.Extn);
            }

            return newFileSpec;
        }

        /// <summary>
        /// Strips any extraneous whitespace from the provided filespec
        /// </summary>
        /// <param name="FileName">Filespec with any extra whitespace</param>
        /// <returns>Filespec without extra whitespace</returns>
        public static string ScrubFileName(string FileName)
        {
            sytarexFileSpec sytarexSpec = new sytarexFileSpec(FileName);
            return string.Format("{0}{1}.{2}", sytarexSpec.Path.Trim(), sytarexSpec.Name.Trim(), sytarexSpec.Extn.Trim());
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="FileSpec">A filespec to parse</param>
        public sytarexFileSpec(string FileSpec)
        {
            // A struct constructor must assign every field before calling an instance method such
            // as ParseFileSpec.
            mstrPath = "";
            mstrName = "";
            mstrExtn = "";
            ParseFileSpec(FileSpec);
        }

        /// <summary>
        /// The file specification
        /// </summary>
        public string FileSpec
        {
            set
            {
                ParseFileSpec(value);
            }
            get
            {
                // Each part is trimmed only at its edges, so inner spaces stay.
                return string.Format("{0}{1}.{2}", Path.Trim(), Name.Trim(), Extn.Trim());
            }
        }

        /// <summary>
        /// The file path
        /// </summary>
        public string Path
        {
            get
            {
                return mstrPath;
            }
            set
            {
                mstrPath = value;
                // Guarantees a trailing backslash so Path + Name forms a full spec: "C:\docs"
                // becomes "C:\docs\".
                if (!mstrPath.EndsWith("\\"))
                {
                    mstrPath += "\\";
                }
            }
        }

        /// <summary>
        /// The filename without the extension
        /// </summary>
        public string Name
        {
            get
            {
                return mstrName;
            }
            set
            {
                mstrName = value;
            }
        }

        /// <summary>
        /// The file extension without the preceding period
        /// </summary>
        public string Extn
        {
            get
            {
                return mstrExtn;
            }
            set
            {
                // Every period is removed, not just a leading one: ".txt" is stored as "txt".
                mstrExtn = value.Replace(".", "");
            }
        }

        /// <summary>
        /// The filename, including the extension
        /// </summary>
        public string FullName
        {
            get
            {
                string strFullName = mstrName;
                // The period is added only when an extension exists, unlike the FileSpec getter
                // and ExtractFullName, which always insert it.
                if (mstrExtn.Length > 0)
                {
                    strFullName += "." + mstrExtn;
                }
                return strFullName;

            }
            set
            {
                string newName = value;
                // Splits at the last period: "archive.tar.gz" gives Name "archive.tar" and Extn
                // "gz", and ".profile" gives an empty Name.
                int idx = newName.LastIndexOf('.');
                if (idx > -1)
                {
                    Name = newName.Substring(0, idx);
                    Extn = newName.Substring(idx + 1);
                }
                else
                {
                    Name = newName;
                }
            }
        }

        /// <summary>
        /// Parses the provided filespec into distinct Path, Name and Extn values
        /// </summary>
        /// <param name="FileSpec">The file specification to parse</param>
        private void ParseFileSpec(string FileSpec)
        {
            // Reset first. The FullName setter leaves Extn unchanged when there is no period, and
            // Path is assigned only when a slash exists, so a reparse through the FileSpec setter
            // would otherwise keep old values.
            mstrPath = "";
            mstrName = "";
            mstrExtn = "";

            // Forward slashes are normalized so "docs/a.txt" splits the same as "docs\a.txt".
            FileSpec = FileSpec.Replace('/', '\\');
            int iSlash = FileSpec.LastIndexOf('\\');
            if (iSlash > -1)
            {
                FullName = FileSpec.Substring(iSlash + 1);
                // Only here does the Path setter run, so a spec without any slash keeps Path empty
                // rather than "\".
                Path = FileSpec.Substring(0, iSlash + 1);
            }
            else
            {
                FullName = FileSpec;
            }
        }

        /// <summary>
        /// Extracts the path from the provided filespec
        /// </summary>
        /// <param name="FileSpec">The filespec to parse</param>
        /// <returns>The directory portion of the provided filespec</returns>
        public static string ExtractPath(string FileSpec)
        {
            sytarexFileSpec sytarexSpec = new sytarexFileSpec(FileSpec);
            return sytarexSpec.Path;
        }

        /// <summary>
        /// Extracts the name from the provided filespec
        /// </summary>
        /// <param name="FileSpec">The filespec to parse</param>
        /// <returns>The filename (without extension) of the provided filespec</returns>
        public static string ExtractName(string FileSpec)
        {
            sytarexFileSpec sytarexSpec = new sytarexFileSpec(FileSpec);
            return sytarexSpec.Name;
        }

        /// <summary>
        /// Extracts the full name (including extension) from the provided filespec
        /// </summary>
        /// <param name="FileSpec">The filespec to parse</param>
        /// <returns>The filename (with extension) of the provided filespec</returns>
        public static string ExtractFullName(string FileSpec)
        {
            sytarexFileSpec sytarexSpec = new sytarexFileSpec(FileSpec);
            return sytarexSpec.Name + "." + sytarexSpec.Extn;
        }

        /// <summary>
        /// Extracts the file extension from the provided filespec
        /// </summary>
        /// <param name="FileSpec">The filespec to parse</param>
        /// <returns>The extension (without the preceding period) of the provided filespec</returns>
        public static string ExtractExtn(string FileSpec)
        {
            sytarexFileSpec sytarexSpec = new sytarexFileSpec(FileSpec);
            return sytarexSpec.Extn;
        }

        
        /// <summary>
        /// Formats the provided Size value as a human-readable filesize string
        /// </summary>
        /// <param name="FileSize">The size in bytes to be formatted</param>
        /// <returns>The provided Size value formatted as TB, GB, MB, KB or Bytes</returns>
        public static string FormatFileSize(long FileSize)
        {
            // Binary units with strict greater-than: 1024 prints "1024 Bytes", 1536 prints "1.50
            // KB" and 1572864 prints "1.50 MB".
            if (FileSize > (double)1099511627776)
            {
                return ((double)FileSize / (double)1099511627776).ToString("0.00 TB");
            }
            else if (FileSize > (double)1073741824)
            {
                return ((double)FileSize / (double)1073741824).ToString("0.00 GB");
            }
            else if (FileSize > (double)1048576)
            {
                return ((double)FileSize / (double)1048576).ToString("0.00 MB");
            }
            else if (FileSize > 1024)
            {
                return ((double)FileSize / (double)1024).ToString("0.00 KB");
            }
            else
            {
                // Zero and negative sizes also land here, shown with no decimals.
                return FileSize.ToString() + " Bytes";
            }
        }
    }
}
