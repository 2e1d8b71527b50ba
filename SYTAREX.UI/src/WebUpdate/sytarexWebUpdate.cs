/*
 * Checks a web-hosted XML manifest for a newer product version, shows frmWebUpdate with release
 * notes built from the manifest, and runs the downloaded installer. The manifest root carries
 * ProductName, ProductVersion, the download URL attribute and optional NextVersionSplash and
 * NextVersionURL attributes. Each child element of the root describes one release, with Version
 * and Date attributes and note nodes. When the dialog returns OK, the installer is started and the
 * process exits.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

using System.Xml;
using System.Text;
using SYTAREX.Services;
using System.IO;
using SYTAREX.UI.Dialogs;
using static SYTAREX.Services.Utility;

namespace SYTAREX.UI.WebUpdate
{
    public class sytarexWebUpdate
    {
        public Bitmap AppIcon = UI.Properties.Resources.Download;
        public string ProductName = "";
        public string ProductVersion = "";
        public string XMLUpdateURL = "";
        public string SetupParameters = "";
        public string UpdateDownloadAttribute = "URL";
        public UpdateCompareLevel VersionCompare = UpdateCompareLevel.Minor;

        public sytarexWebUpdate(string ProductName, string ProductVersion,
            string XMLUpdateURL, string SetupParameters, UpdateCompareLevel VersionCompare)
        {
            this.ProductName = ProductName;
            this.ProductVersion = ProductVersion;
            this.XMLUpdateURL = XMLUpdateURL;
            this.VersionCompare = VersionCompare;
            this.SetupParameters = SetupParameters;
        }

        /// <summary>
        /// Uses the same interval rules as the resource updater. A missing stored date forces a
        /// check, an unparsable one suppresses it, and a URL containing "debug.xml" always checks.
        /// </summary>
        public void AutoUpdateCheck(Form parent, int IntervalDays)
        {
            DateTime lastUpdate;
            try { lastUpdate = DateTime.FromOADate(double.Parse(sytarexRegistry.AppSetting.Load("LastAutoUpdate", "0", ""))); }
            catch { lastUpdate = DateTime.Today; }

            if (DateTime.Today.Subtract(lastUpdate).Days > IntervalDays || XMLUpdateURL.Contains("debug.xml"))
            {
                sytarexRegistry.AppSetting.Save("LastAutoUpdate", DateTime.Today.ToOADate().ToString(), "");
                DoCheckForUpdate(parent, Silent: true);
            }
        }

        /// <summary>
        /// A manifest load failure shows a warning and returns an empty string. A product name
        /// mismatch throws instead.
        /// </summary>
        public string GetDownloadURL()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(this.XMLUpdateURL);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Unable to perform check for update:\n{0}", ex.Message),
                    "Check for Update", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "";
            }

            if (String.Compare(ProductName, doc.FirstChild.GetAttribute("ProductName"), true) != 0)
                throw new Exception("The specified Product Name does not match the Product Name in the XMLUpdateURL.");

            return doc.FirstChild.GetAttribute(this.UpdateDownloadAttribute);
        }

        public bool CheckForUpdate(Control parent, bool Silent = false)
        {
            return DoCheckForUpdate(parent, Silent);
        }

        private bool DoCheckForUpdate(Control parent, bool Silent = false)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(this.XMLUpdateURL);
            }
            catch (Exception ex)
            {
                // Silent checks fail quietly and return false without a message.
                if (!Silent)
                {
                    MessageBox.Show(String.Format("Unable to perform check for update:\n{0}", ex.Message),
                        "Check for Update", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (String.Compare(ProductName, doc.FirstChild.GetAttribute("ProductName"), true) != 0)
                throw new Exception("The specified Product Name does not match the Product Name in the XMLUpdateURL.");

            // The root's ProductVersion must equal the Version of its first child element, the
            // newest release entry.
            if (!doc.FirstChild.GetAttribute("ProductVersion").Equals(doc.FirstChild.FirstChild.GetAttribute("Version")))
                throw new Exception("The current Product Version does not match the Release Version.");

            // The using block disposes the dialog on every path out, including the early return
            // when no update exists.
            using (frmWebUpdate frm = new frmWebUpdate())
            {
                frm.Text = string.Format("{0} Web Update", ProductName);
                frm.AppIcon.Image = this.AppIcon;
                frm.ProductName = ProductName;
                frm.DownloadURL = doc.FirstChild.GetAttribute(UpdateDownloadAttribute);
                frm.NextVersionSplash = doc.FirstChild.GetAttribute("NextVersionSplash");
                frm.NextVersionURL = doc.FirstChild.GetAttribute("NextVersionURL");
                // Both version strings are turned into numbers at the chosen VersionCompare level,
                // and only a strictly greater manifest version counts as an update.
                if (Utility.VersionNumber(doc.FirstChild.GetAttribute("ProductVersion"), VersionCompare)
                    <= Utility.VersionNumber(ProductVersion, VersionCompare))
                {
                    if (!Silent)
                    {
                        frm.SetNoUpdatesAvailable();
                        frm.ShowDialog();
                    }
                    return false;
                }

                FileSpec specFile = new FileSpec(frm.DownloadURL);
                FileSpec specEXE = new FileSpec(sytarexRegistry.ExecutablePath);
                // The installer is saved to the temp folder under the file name taken from the
                // download URL.
                frm.DownloadFileName = string.Format("{0}{1}", Path.GetTempPath(), specFile.FullName);
                frm.SetUpdateAvailable(BuildReleaseHTML(doc));

                SplashScreen.HideSplash();

                // OK comes back only after the dialog reports a finished download. The installer
                // is started with SetupParameters when any are set, and Environment.Exit ends the
                // process at once, so the return after it is never reached.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    Process p = new Process();
                    p.StartInfo.FileName = frm.DownloadFileName;
                    if (SetupParameters.Length > 0) p.StartInfo.Arguments = SetupParameters;
                    p.Start();
                    Environment.Exit(-1);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the change log page: a fixed style block, then one section per release newer than
        /// the installed version.
        /// </summary>
        private string BuildReleaseHTML(XmlDocument doc)
        {
            StringBuilder html = new StringBuilder("<html>");
            html.AppendLine("<style>");
            html.AppendLine("<!--");
            html.AppendLine("body { font-family: Arial; font-size: 10pt; }");
            html.AppendLine("h1   { font-family: Arial; font-size: 14pt; color: #000080; font-weight: bold; margin-left:0; margin-right:0; margin-top:28 }");
            html.AppendLine("h2   { font-family: Arial; font-size: 10pt; color: #000080; font-weight: bold; margin-top:0; margin-bottom:4}");
            html.AppendLine("h3   { font-family: Arial; font-size: 10pt; color: #000080; font-weight: bold; margin-top:12; margin-bottom:4}");
            html.AppendLine("p    { font-family: Arial; font-size: 8pt; margin-top: 6; margin-bottom: 2 }");
            html.AppendLine("li   { margin-top: 2; margin-bottom: 2 }");
            html.AppendLine("ul   { margin-top: 2; margin-bottom: 2 }");
            html.AppendLine("ol   { margin-top: 2; margin-bottom: 2 }");
            html.AppendLine("tr   { font-family: Arial; font-size: 10pt }");
            html.AppendLine("-->");
            html.AppendLine("</style>");
            html.AppendLine("<body style=\"border: 1px solid #808080;\" \"borderStyle:'solid';\" \"borderWidth:0;\" bgcolor=\"#FFFFFF\">");

            // For example, with 2.1 installed and entries 2.3, 2.2 and 2.1, only 2.3 and 2.2 get
            // sections, in manifest order.
            foreach (XmlElement e in doc.FirstChild)
            {
                if (Utility.VersionNumber(e.GetAttribute("Version"), this.VersionCompare)
                    > Utility.VersionNumber(ProductVersion, this.VersionCompare))
                {
                    string strRel = "Version " + e.GetAttribute("Version");
                    string strDate = e.GetAttribute("Date");
                    // The heading reads "Version X - Date", and the date part is left out when the
                    // Date attribute is empty.
                    if (strDate.Length > 0) strRel += " - " + strDate;

                    html.AppendLine("<p><h2>" + strRel + "</h2></p>");
                    html.AppendLine("<ul>");
                    foreach (XmlNode node in e.ChildNodes)
                    {
                        // Each child node of a release becomes one list item holding its inner
                        // text.
                        html.AppendLine("<li>" + node.InnerText + "</li>");
                    }
                    html.AppendLine("</ul>");
                }
            }
            html.Append("<html>");
            return html.ToString();
        }
    }
}
