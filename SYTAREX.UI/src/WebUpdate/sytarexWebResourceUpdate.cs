/*
 * Checks a web-hosted XML manifest for a newer numbered version of one named resource and installs
 * it next to the running executable. AutoUpdateCheck or CheckForUpdate leads to DoCheckForUpdate,
 * which loads the manifest and validates the product and resource names. It then runs
 * OnControlThread through owner.Invoke to build an frmWebResourceUpdate on the owner's thread. The
 * install step is handed to the form as PerformUpdate: a zip download is extracted with
 * ExtractAndMoveFiles, and any other file is copied as is. DoCheckForUpdate then waits on the
 * form's ResetEvent.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using SYTAREX.Services;
using static SYTAREX.Services.Utility;
using SYTAREX.UI.Dialogs;

namespace SYTAREX.UI.WebUpdate
{
    public class sytarexWebResourceUpdate
    {
        public Bitmap AppIcon = UI.Properties.Resources.Download;
        public Control owner;
        public int ResourceVersion;
        public string ProductName = "";
        public string ProductVersion = "";
        public string ResourceName ="";
        public string XMLUpdateURL = "";
        public string SetupParameters = "";
        public string UpdateDownloadAttribute = "URL";
        public UpdateCompareLevel VersionCompare = UpdateCompareLevel.Minor;
        public string RelativeExtractPath = "";
        public string DisplayName = "";
        public bool AutoDownload;

        public frmWebResourceUpdate frm;

        public sytarexWebResourceUpdate(Control Owner, string DisplayName, string ProductName,
            string ProductVersion, string ResourceName, int ResourceVersion, string RelativeExtractPath,
            string XMLUpdateURL, string SetupParameters, UpdateCompareLevel VersionCompare, bool autoDownload)
        {
            this.ProductName = ProductName;
            this.ProductVersion = ProductVersion;
            this.XMLUpdateURL = XMLUpdateURL;
            this.VersionCompare = VersionCompare;
            this.SetupParameters = SetupParameters;
            this.ResourceName = ResourceName;
            this.ResourceVersion = ResourceVersion;
            this.RelativeExtractPath = RelativeExtractPath;
            this.DisplayName = DisplayName;
            this.AutoDownload = autoDownload;

            owner = Owner;
        }

        /// <summary>
        /// The last check time is stored as an OLE Automation date string. A missing value ("0")
        /// converts to a date far in the past, so a check runs, while an unparsable value counts as
        /// today and suppresses it. With IntervalDays 7, a check made 8 days ago triggers and one
        /// made 7 days ago does not. A manifest URL containing "debug.xml" always checks.
        /// </summary>
        public void AutoUpdateCheck(int IntervalDays)
        {
            DateTime lastUpdate;
            try { lastUpdate = DateTime.FromOADate(double.Parse(sytarexRegistry.AppSetting.Load("LastAutoUpdate", "0", ""))); }
            catch { lastUpdate = DateTime.Today; }

            if (DateTime.Today.Subtract(lastUpdate).Days > IntervalDays || XMLUpdateURL.Contains("debug.xml"))
            {
                // The timestamp is saved before the check runs, so a failed check still counts as
                // done.
                sytarexRegistry.AppSetting.Save("LastAutoUpdate", DateTime.Today.ToOADate().ToString(), "");
                DoCheckForUpdate(Silent: true);
            }
        }

        public void CheckForUpdate(bool Silent = false)
        {
            DoCheckForUpdate(Silent);
        }

        private void DoCheckForUpdate(bool Silent = false)
        {
            // Initialize XML document and check for web-hosted XML file.
            XmlDocument doc = new XmlDocument();
            doc.Load(this.XMLUpdateURL);

            // The product name match ignores case; the resource name below must match exactly,
            // including case.
            if (String.Compare(ProductName, doc.FirstChild.GetAttribute("ProductName"), true) != 0)
            {
                throw new Exception("The specified Product Name does not match the Product Name in the XMLUpdateURL.");
            }

            if (!doc.FirstChild.GetAttribute("ResourceName").Equals(this.ResourceName))
            {
                throw new Exception("The specified resource does not match the resource in the XMLUpdateURL.");
            }

            // Invoke runs OnControlThread on the thread that owns owner and returns only when it
            // has finished, so frm is assigned before the wait.
            owner.Invoke(new Action(() => { OnControlThread(Silent, doc); }));

            // If no form was created, frm is null and there is nothing to wait on.
            frm?.ResetEvent.WaitOne();
        }

        private void OnControlThread(bool Silent, XmlDocument doc)
        {
            frm = new frmWebResourceUpdate();
            frm.Text = string.Format("{0} Web Update", ResourceName); ;
            frm.AppIcon.Image = this.AppIcon;
            frm.ProductName = DisplayName;
            frm.DownloadURL = doc.FirstChild.GetAttribute(this.UpdateDownloadAttribute);
            // The manifest's integer ResourceVersion (0 is passed as the fallback) must exceed the
            // installed version. For example, installed 5 with manifest 5 means no update, and
            // manifest 6 means an update. In silent mode nothing is shown, but the event is still
            // set so the waiting caller is released.
            if (doc.FirstChild.GetAttributeInt("ResourceVersion", 0) <= ResourceVersion)
            {
                if (!Silent)
                {
                    frm.SetNoUpdatesAvailable();
                    frm.Show();
                }
                frm.ResetEvent.Set();
                return;
            }

            FileSpec specFile = new FileSpec(frm.DownloadURL);
            FileSpec specEXE = new FileSpec(sytarexRegistry.ExecutablePath);

            // Path.GetTempPath ends with a separator, so plain concatenation gives a valid temp
            // path for the downloaded file name.
            frm.DownloadFileName = string.Format("{0}{1}", Path.GetTempPath(), specFile.FullName);
            frm.SetUpdateAvailable("");

            SplashScreen.HideSplash();

            frm.PerformUpdate = new Action(() => 
            {
                // The target folder is RelativeExtractPath resolved against the folder of the
                // running executable. An existing file of the same name is overwritten.
                string extractPath = Path.Combine(specEXE.Path, this.RelativeExtractPath);
                if (frm.DownloadFileName.ToLower().EndsWith(".zip"))
                    ExtractAndMoveFiles(frm.DownloadFileName, extractPath);
                else
                {
                    string newFilePath = Path.Combine(extractPath, specFile.FullName);
                    File.Copy(frm.DownloadFileName, newFilePath, true);
                }
            });

            frm.TopLevel = true;
            frm.Show();

            if (this.AutoDownload)
                frm.AutoDownload();
        }

        /// <summary>
        /// The archive is extracted into a fresh GUID-named temp folder, so earlier extractions
        /// cannot collide with it. Each path is then mapped into destFolder by replacing that
        /// folder prefix. For example, extractPath\sub\a.txt becomes destFolder\sub\a.txt.
        /// </summary>
        private void ExtractAndMoveFiles(string sourceFile, string destFolder)
        {
            string root = Path.GetTempPath();

            string extractPath = Path.Combine(root, Guid.NewGuid().ToString());

            ZipFile.ExtractToDirectory(frm.DownloadFileName, extractPath);

            //Copy all the files & Replaces any files with the same name
            string[] allDirectories = Directory.GetDirectories(extractPath, "*", SearchOption.AllDirectories);
            // Directories are recreated first so every File.Copy below has an existing target
            // folder.
            foreach (string dirPath in allDirectories)
            {
                // Trailing backslashes are trimmed on both sides so the replacement works whether
                // or not either path ends with one.
                string destDirPath = dirPath.Replace(extractPath.TrimEnd('\\'), destFolder.TrimEnd('\\'));
                if (!Directory.Exists(destDirPath))
                    Directory.CreateDirectory(destDirPath);
            }

            string[] allFiles = Directory.GetFiles(extractPath, "*.*", SearchOption.AllDirectories);
            foreach (string filePath in allFiles)
                File.Copy(filePath, filePath.Replace(extractPath.TrimEnd('\\'), destFolder.TrimEnd('\\')), true);
        }

    
    }
}
