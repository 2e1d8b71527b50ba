using System;
using System.IO;
using System.Linq;

namespace SYTAREX.Services.Extensions
{
    public static class IOHelpers
    {
        // From https://stackoverflow.com/questions/6970072/c-sharp-silently-increment-name-of-existing-file (for how to pick a new file)
        private static string numberPattern = " ({0})";

        private static char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

        public static string NextAvailableFilename(
            string path)
        {
            // Short-cut if already available
            if (!File.Exists(path))
                return path;

            // If path has extension then insert the number pattern just before the extension and return next filename
            if (Path.HasExtension(path))
                return GetNextFilename(path.Insert(path.LastIndexOf(Path.GetExtension(path)), numberPattern));

            // Otherwise just append the pattern to the path and return next filename
            return GetNextFilename(path + numberPattern);
        }

        public static string ReplaceInvalidChars(
            string fileName,
            char replacement)
        {
            if (fileName != null)
                foreach (char invalidChar in invalidFileNameChars)
                    fileName = fileName.Replace(invalidChar, replacement);
            return fileName;
        }

        public static string CleanInvalidChars(
            string fileName)
        {
            if (fileName != null)
                foreach (var invalidChar in invalidFileNameChars)
                    while ( fileName.Contains(invalidChar) )
                        fileName = fileName.Remove( fileName.IndexOf(invalidChar), 1);
            return fileName;
        }

        private static string GetNextFilename(
            string pattern)
        {
            string tmp = string.Format(pattern, 1);
            // If formatting changes nothing, the pattern has no {0} placeholder and numbering
            // could never move forward.
            if (tmp == pattern)
                throw new ArgumentException("The pattern must include an index place-holder", "pattern");
            if (!File.Exists(tmp))
                return tmp; // short-circuit if no matches

            // Rule: the file numbered min exists and the file numbered max has not been checked or
            // is free.
            int min = 1, max = 2; // min is inclusive, max is exclusive/untested

            // Doubling finds an upper bound in log steps. For example, if 1 to 5 exist, the probes
            // are 2, 4 and then 8 is free.
            while (File.Exists(string.Format(pattern, max)))
            {
                min = max;
                max *= 2;
            }

            // The binary search assumes the existing numbers form one gap-free run from 1. A gap
            // can return a free number below the highest one in use.
            while (max != min + 1)
            {
                int pivot = (max + min) / 2;
                if (File.Exists(string.Format(pattern, pivot)))
                    min = pivot;
                else
                    max = pivot;
            }

            // max is the first number found free. Another process could create that file before
            // the caller uses it.
            return string.Format(pattern, max);
        }
    }
}
