/*
 * Keeps a most-recent-first list of file paths in numbered registry values and mirrors it in a
 * menu's drop-down. AddRecentFile and RemoveRecentFile load the stored list, rebuild it, pad it
 * with empty strings and save it. Saving always rebuilds the menu, and clicking an item raises
 * OpenRecentFile with the stored full path.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SYTAREX.Services
{
	//Recent file list
	public class RecentFileList
	{
		private const string KEY_VALUE = "RecentFile";
		private const string SUB_KEY = "RecentFiles";

		private ToolStripMenuItem mobjRecentFilesMenuItem;

		public int NumRecentFiles = 5;

		public event OpenRecentFileHandler OpenRecentFile;

		public RecentFileList() { }
		/// <summary>
		/// Unlike the other menu constructor, this one does not fill the menu, so
		/// InitRecentFilesMenu has to be called separately.
		/// </summary>
		public RecentFileList(ToolStripMenuItem RecentFilesMenuItem, int NumRecentFiles) {
			mobjRecentFilesMenuItem = RecentFilesMenuItem;
			this.NumRecentFiles = NumRecentFiles;
		}
		public RecentFileList(ToolStripMenuItem RecentFilesMenuItem, OpenRecentFileHandler OpenRecentFile = null) {
			mobjRecentFilesMenuItem = RecentFilesMenuItem;
			if(OpenRecentFile != null) this.OpenRecentFile += OpenRecentFile;
			InitRecentFilesMenu();
		}

		/// <summary>
		/// Menu text is the file name without folder or extension, while Tag and tooltip keep the
		/// full path. The parent item is disabled when nothing is stored.
		/// </summary>
		public void InitRecentFilesMenu() {
			if(mobjRecentFilesMenuItem == null) return;
			mobjRecentFilesMenuItem.DropDownItems.Clear();

			ToolStripMenuItem menuRecentFile;
			foreach(string RecentFile in LoadRecentFileList()) {
				menuRecentFile = new ToolStripMenuItem(FileSpec.ExtractName(RecentFile), null, new EventHandler(RecentFilesMenuItem_Click));
				menuRecentFile.Tag = RecentFile;
				menuRecentFile.ToolTipText = RecentFile;
				mobjRecentFilesMenuItem.DropDownItems.Add(menuRecentFile);
			}
			mobjRecentFilesMenuItem.Enabled = (mobjRecentFilesMenuItem.DropDownItems.Count > 0);
		}

		/// <summary>
		/// Example with NumRecentFiles 5: stored [a, b, c] plus d saves [d, a, b, c, ""]. Adding b
		/// next saves [b, d, a, c, ""], because duplicates are matched ignoring case.
		/// </summary>
		public void AddRecentFile(string FileName) {
			List<string> recentFiles = LoadRecentFileList();
			List<string> theNewList = new List<string>();
			theNewList.Add(FileName);

			int index = 0;
			foreach(string item in recentFiles)
			{
				if (index++ > this.NumRecentFiles) break;
				if(!StringInList(theNewList, item)) theNewList.Add(item);
			}
			while(theNewList.Count < NumRecentFiles) theNewList.Add("");
			SaveRecentFileList(theNewList);
		}

	    private void AddFileToRecentFilesList(string fileName)
	    {
	        try
	        {
	            // SHARD_PATHW tells the shell that the argument is a Unicode path, which matches
	            // the LPWStr marshaling. Any exception from the call is swallowed.
	            SHAddToRecentDocs((uint)ShellAddRecentDocs.SHARD_PATHW, fileName);
	        }
	        catch { }
	    }
	    private enum ShellAddRecentDocs
		{
			SHARD_PIDL = 0x00000001,
			SHARD_PATHA = 0x00000002,
			SHARD_PATHW = 0x00000003
		}

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern void SHAddToRecentDocs(uint uFlags, [MarshalAs(UnmanagedType.LPWStr)] string pv);

		public void RemoveRecentFile(string FileName) {
			List<string> recentFiles = LoadRecentFileList();
			List<string> theNewList = new List<string>();

			int index = 0;
			foreach(string item in recentFiles)
			{
				if (index++ > this.NumRecentFiles) break;
				// Matching ignores case. Example: [a, b, c] with "B" removed saves [a, c, ""].
				if(String.Compare(item, FileName, StringComparison.OrdinalIgnoreCase) != 0) theNewList.Add(item);
			}
			while(theNewList.Count < this.NumRecentFiles) theNewList.Add("");
			SaveRecentFileList(theNewList);
		}

		private List<string> LoadRecentFileList() {
			List<string> theRecentFileList = new List<string>();
			string aFile;
			int KeyIndex = 1;
			// Reads RecentFile1, RecentFile2 and so on, stopping at the first empty value or after
			// NumRecentFiles entries.
			while((aFile = sytarexRegistry.LoadSetting(KEY_VALUE + KeyIndex.ToString(), "", SUB_KEY)).Length > 0) {
				theRecentFileList.Add(aFile);
				KeyIndex++;
				if(KeyIndex > this.NumRecentFiles) break;
			}

			return theRecentFileList;
		}

		private void SaveRecentFileList(List<string> RecentFileList) {
			// Save Recent files list
			int KeyIndex = 1;
			foreach(string RecentFile in RecentFileList) {
				// Writes only as many slots as the list holds, which is why callers pad the list
				// to NumRecentFiles first.
				sytarexRegistry.SaveSetting(KEY_VALUE + KeyIndex.ToString(), RecentFile, SUB_KEY);
				KeyIndex++;
			}
			InitRecentFilesMenu();
		}

		private void RecentFilesMenuItem_Click(object sender, EventArgs e) {
			// The Tag set in InitRecentFilesMenu carries the full path handed to subscribers.
			if(OpenRecentFile != null) OpenRecentFile(((ToolStripMenuItem)sender).Tag.ToString());
		}

		private bool StringInList(List<string> theList, string theString) {
			foreach(string item in theList) {
				if(String.Compare(theString, item, StringComparison.OrdinalIgnoreCase) == 0) return true;
			}
			return false;
		}
	}
}
