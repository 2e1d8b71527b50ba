/*
 * Splits a file specification into a folder path, a base name and an extension, and rebuilds
 * strings from those parts. The constructor and SetFileSpec both go through ParseFileSpec, which
 * sets FullName (splitting the name from the extension) and then Path (which adds a trailing
 * backslash). The static helpers parse a throwaway instance to pull out one part, build desktop
 * paths, pick an unused numbered name and format byte counts.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using SysIO = System.IO;

namespace SYTAREX.Services
{
	public struct FileSpec
	{
		private string mstrExtn;
		private string mstrName;
		private string mstrPath;

		public static string DesktopFileSpec(string fileName) {
            return $"{Environment.GetFolderPath(Environment.SpecialFolder.Desktop)}\\{fileName}";
        }
        /// <summary>
        /// Returns the spec unchanged when no file exists there. Otherwise a space and a counter
        /// starting at 2 go before the extension: if "C:\a\b.txt" is taken it tries "C:\a\b 2.txt",
        /// then "C:\a\b 3.txt", and so on.
        /// </summary>
        public static string UniqueFileName(string FileSpec) {
			if(!SysIO.File.Exists(FileSpec)) return FileSpec;

			string NewSpec;
			int Number = 2;
			SYTAREX.Services.FileSpec f = new SYTAREX.Services.FileSpec(FileSpec);
			NewSpec = $"{f.Path}{f.Name} {Number}.{f.Extn}";
			while(SysIO.File.Exists(NewSpec)) {
				Number++;
				NewSpec = $"{f.Path}{f.Name} {Number}.{f.Extn}";
			}
			return NewSpec;
		}

        public static string ScrubFileName(string FileName) {
            FileSpec filespec = new FileSpec(FileName);
            return $"{filespec.Path.Trim()}{filespec.Name.Trim()}.{filespec.Extn.Trim()}";
        }

		/// <summary>
		/// A struct constructor must assign every field before it may call an instance method such
		/// as ParseFileSpec, so the fields are cleared first.
		/// </summary>
		public FileSpec(string FileSpec) {
			mstrPath = "";
			mstrName = "";
			mstrExtn = "";
			ParseFileSpec(FileSpec);
		}
		public override string ToString() {
			return $"{Path.Trim()}{Name.Trim()}.{Extn.Trim()}";
		}
		public void SetFileSpec(string fileSpec) {
			ParseFileSpec(fileSpec);
		}
		public string Path {
			get {
				return mstrPath;
			}
			set {
				mstrPath = value;
				if(!mstrPath.EndsWith(@"\")) mstrPath += @"\";
			}
		}
		public string Name {
			get {
				return mstrName;
			}
			set {
				mstrName = value;
			}
		}
		public string Extn {
			get {
				return mstrExtn;
			}
			set {
				// Every dot is removed, so ".txt" and "txt" store the same value.
				mstrExtn = value.Replace(".", "");
			}
		}
		public string FullName {
			get {
				string temp = mstrName;
				if(mstrExtn.Length > 0) temp += "." + mstrExtn;
				return temp;
			}
			set {
				string temp = value;
				// The split is at the last dot, so "report.v2.txt" gives Name "report.v2" and Extn
				// "txt". With no dot only Name is set, and Extn keeps its previous value.
				int index = temp.LastIndexOf('.');
				if(index > -1) {
					Name = temp.Substring(0, index);
					Extn = temp.Substring(index+1);
					return;
				}
				Name = temp;
			}
		}
		private void ParseFileSpec(string FileSpec) {
			mstrPath = "";
			mstrName = "";
			mstrExtn = "";

			// correct the type of random slashes
			FileSpec = FileSpec.Replace('/', '\\');

			// Example: "C:/data/a.b.txt" becomes Path "C:\data\", Name "a.b" and Extn "txt".
			// Without a separator Path stays empty, because its setter is never called.
			int index = FileSpec.LastIndexOf('\\');
			if(index > -1) {
				FullName = FileSpec.Substring(index+1);
				Path = FileSpec.Substring(0, index+1);
				return;
			}
			FullName = FileSpec;
		}
		public static string ExtractPath(string FileSpec) {
			SYTAREX.Services.FileSpec f = new SYTAREX.Services.FileSpec(FileSpec);
			return f.Path;
		}
		public static string ExtractName(string FileSpec) {
			SYTAREX.Services.FileSpec f = new SYTAREX.Services.FileSpec(FileSpec);
			return f.Name;
		}
		public static string ExtractFullName(string FileSpec) {
			SYTAREX.Services.FileSpec f = new SYTAREX.Services.FileSpec(FileSpec);
			return f.Name + "." + f.Extn;
		}
		public static string ExtractExtn(string FileSpec) {
			SYTAREX.Services.FileSpec f = new SYTAREX.Services.FileSpec(FileSpec);
			return f.Extn;
		}

		/// <summary>
		/// The thresholds are strict, so exactly 1024 prints "1024 Bytes" while 1536 prints "1.50
		/// KB". Double divisors keep the fractional part.
		/// </summary>
		public static string FormatFileSize(long FileSize) {
			if(FileSize > (1024d * 1024 * 1024 * 1024)) return (FileSize / (1024d * 1024 * 1024 * 1024)).ToString("0.00 TB");
			if(FileSize > (1024d * 1024 * 1024)) return (FileSize / (1024d * 1024 * 1024)).ToString("0.00 GB");
			if(FileSize > (1024d * 1024)) return (FileSize / (1024d * 1024)).ToString("0.00 MB");
			if(FileSize > 1024) return (FileSize / (1024d)).ToString("0.00 KB");
			return FileSize.ToString() + " Bytes";
		}
	}
}
