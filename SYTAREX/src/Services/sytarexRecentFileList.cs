using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SYTAREX.Services
{
    /// <summary>
    /// Handles creation and management of windows OpenFileDialog Recent File List
    /// </summary>
    public class sytarexRecentFileList
    {
        enum ShellAddRecentDocs
        {
            SHARD_PIDL = 0x00000001,
            SHARD_PATHA = 0x00000002,
            SHARD_PATHW = 0x00000003
        }
        [DllImport("shell32.dll", EntryPoint = "SHAddToRecentDocs")]
        public static extern void SHAddToRecentDocs(uint uFlags, [MarshalAs(UnmanagedType.LPWStr)] string pv);

        private const string KEY_VALUE = "RecentFile";
        private const string SUB_KEY = "RecentFiles";
        
        private ToolStripMenuItem mobjRecentFilesMenuItem;

        /// <summary>
        /// Event to handle Recent Files Menu click event
        /// </summary>
        public event OpenRecentFileHandler OpenRecentFile;
        
        /// <summary>
        /// Number of items to show in the Recent Files menu
        /// </summary>
        public int NumRecentFiles = 5;

        /// <summary>
        /// Constructor
        /// </summary>
        public sytarexRecentFileList()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="RecentFilesMenuItem">Parent menu item for the list</param>
        /// <param name="NumRecentFiles">Number of items to show in the list</param>
        public sytarexRecentFileList(ToolStripMenuItem RecentFilesMenuItem, int NumRecentFiles)
        {
            mobjRecentFilesMenuItem = RecentFilesMenuItem;
            this.NumRecentFiles = NumRecentFiles;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="RecentFilesMenuItem">Parent menu item for the list</param>
        /// <param name="OpenRecentFile">An event handler for the item selected event</param>
        public sytarexRecentFileList(ToolStripMenuItem RecentFilesMenuItem, OpenRecentFileHandler OpenRecentFile = null)
        {
            mobjRecentFilesMenuItem = RecentFilesMenuItem;
            if (OpenRecentFile != null)
            {
                this.OpenRecentFile += OpenRecentFile;
            }
            this.InitRecentFilesMenu();
        }

        /// <summary>
        /// Rebuilds the Recent Files Menu
        /// </summary>
        public void InitRecentFilesMenu()
        {
            //Nothing to rebuild when no menu item was supplied
            if (mobjRecentFilesMenuItem == null)
            {
                return;
            }

            //First remove all menu items
            mobjRecentFilesMenuItem.DropDownItems.Clear();

            //Add an item for each entry in the Recent Files List
            ToolStripMenuItem NewMenuItem;
            foreach (string recentFile in LoadRecentFileList())
            {
                NewMenuItem = new ToolStripMenuItem(sytarexFileSpec.ExtractName(recentFile), null, this.RecentFilesMenuItem_Click);
                NewMenuItem.Tag = recentFile;
                NewMenuItem.ToolTipText = recentFile;
                mobjRecentFilesMenuItem.DropDownItems.Add(NewMenuItem);
            }

            //Recent Files Menu is only enabled if it has at least one item
            mobjRecentFilesMenuItem.Enabled = (mobjRecentFilesMenuItem.DropDownItems.Count > 0);
        }

        /// <summary>
        /// Adds a new file to the Recent Files list
        /// </summary>
        /// <param name="FileName">The filename to add as a Recennt File entry</param>
        public void AddRecentFile(string FileName)
        {
            //Build the new file list
            var recentList = LoadRecentFileList();
            List<string> newRecentList = new List<string>();
            newRecentList.Add(FileName);
            int i = 0;
            //We limit the number of recent files based on our setting
            foreach (string file in recentList)
            {
                if(i++ > NumRecentFiles)
                {
                    break;
                }
                if (!StringInList(newRecentList, file))
                {
                    newRecentList.Add(file);
                }
            }
            //Make sure we have a sufficient number of recent file entries to save
            while(newRecentList.Count < NumRecentFiles)
            {
                newRecentList.Add("");
            }

            //Finally, save, which rebuilds the Recent Files menu
            SaveRecentFileList(newRecentList);
        }

        /// <summary>
        /// Adds a file to the official shell Recent Docs list
        /// </summary>
        /// <param name="fileName"></param>
        private void AddFileToRecentFilesList(string fileName)
        {
            try
            {
                SHAddToRecentDocs((uint)ShellAddRecentDocs.SHARD_PATHW, fileName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes a file from the Recent Files list
        /// </summary>
        /// <param name="FileName">The file to remove</param>
        public void RemoveRecentFile(string FileName)
        {
            //Build the new file list
            var recentList = LoadRecentFileList();
            List<string> newRecentList = new List<string>();
            int i = 0;
            foreach (string file in recentList)
            {
                if (i++ > NumRecentFiles)
                {
                    break;
                }
                if (string.Compare(file, FileName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    newRecentList.Add(file);
                }
            }
            //Make sure we have a sufficient number of recent file entries to save
            while (newRecentList.Count < NumRecentFiles)
            {
                newRecentList.Add("");
            }

            //Save, which rebuilds the Recent Files menu
            SaveRecentFileList(newRecentList);
        }

        /// <summary>
        /// Loads the Recent Files list from the registry and returns it as a List object
        /// </summary>
        /// <returns>A List object that contains the loaded Recent Files items</returns>
        private List<string> LoadRecentFileList()
        {
            var mRecentFileList = new List<string>();
            string RecentFileSpec;
            int i = 1;
            while ((RecentFileSpec = sytarexRegistry.LoadSetting(KEY_VALUE + i.ToString(), "", SUB_KEY)).Length > 0)
            {
                mRecentFileList.Add(RecentFileSpec);
                i++;
                if(i > NumRecentFiles)
                {
                    break;
                }
            }
            return mRecentFileList;
        }

        /// <summary>
        /// Saves the Recent Files list to the registry
        /// </summary>
        /// <param name="RecentFileList">A List object containing the Recent Files list</param>
        private void SaveRecentFileList(List<string> RecentFileList)
        {
            int i = 1;
            foreach (string file in RecentFileList)
            {
                sytarexRegistry.SaveSetting(KEY_VALUE + i.ToString(), file, SUB_KEY);
                i++;
            }
            this.InitRecentFilesMenu();
        }

        /// <summary>
        /// Event handler to handle a Recent Files menu item selection
        /// </summary>
        private void RecentFilesMenuItem_Click(object sender, EventArgs e)
        {
            if (OpenRecentFile != null)
            {
                OpenRecentFile(((ToolStripMenuItem)sender).Tag.ToString());
            }
        }

        /// <summary>
        /// Tests whether a recentfile has already been added to the list
        /// </summary>
        /// <param name="theList">The Recent Files List</param>
        /// <param name="theString">The file to test</param>
        /// <returns>TRUE if the file is already in the list, FALSE otherwise</returns>
        private bool StringInList(List<string> theList, string theString)
        {
            foreach (string str in theList)
            {
                if(string.Compare(theString,str,StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
