/*
 * A dialog that either reports that no update exists or shows release notes and downloads an
 * installer from DownloadURL to DownloadFileName. The caller fills the public fields, then calls
 * SetNoUpdatesAvailable or SetUpdateAvailable to lay the form out for that mode, then shows it.
 * Both layout methods first try to load the splash image, because the splash size is added into
 * every later size calculation. In update mode, OK runs DoUpdate, which either reuses a cached
 * installer of matching size or starts an asynchronous download whose progress and completion
 * events are marshalled back onto the form's thread. The dialog then closes with OK or Cancel.
 */
using System;
using System.Windows.Forms;

using SYTAREX.Services;
using System.Drawing;

namespace SYTAREX.UI.WebUpdate
{
    public partial class frmWebUpdate : Form
    {
        /// <summary>
        /// The caller sets DownloadURL (the installer source) and DownloadFileName (the local path
        /// it is saved to) before DoUpdate runs.
        /// </summary>
        public string DownloadURL = "";
        public string DownloadFileName = "";
        /// <summary>
        /// The splash is shown only when both NextVersionSplash (an image URL) and NextVersionURL
        /// (the page opened on click) are non-empty.
        /// </summary>
        public string NextVersionSplash = "";
        public string NextVersionURL = "";
        public string ProductName = "";
        /// <summary>
        /// These stay 0 when no splash was loaded, so the sizing helpers then add nothing for it.
        /// </summary>
        int splashHeight;
        int splashWidth;

        public frmWebUpdate()
        {
            InitializeComponent();
        }

        public void SetNoUpdatesAvailable()
        {
            // Loading the splash first lets SetClientHeight and SetClientWidth below include its
            // size.
            this.InitNewVersionSplash();

            this.lblStatus.Text = String.Format("Your {0} is up to date.", ProductName);
            this.lblUpdatePrompt.Text = "There are no updates available at this time.";

            this.cmdOK.Text = "OK";
            this.cmdCancel.Visible = false;
            this.cmdCopyURL.Visible = false;
            // With the change log hidden, cmdOK_Click treats OK as "close with OK" rather than
            // starting a download.
            this.webChangeLog.Visible = false;

            // The client area must reach the prompt label plus one button height plus 60 pixels of
            // margin; SetClientHeight then adds the splash height.
            SetClientHeight(lblUpdatePrompt.Bottom + cmdOK.Height + 60);
            SetClientWidth(MaxVal(new int[] { lblStatus.Right, lblUpdatePrompt.Right}) + 20);
            cmdOK.Top = progress.Bottom + 20;
        }

        /// <summary>
        /// Any failure in downloading or decoding the image is swallowed and leaves the splash
        /// hidden with zero size.
        /// </summary>
        private void InitNewVersionSplash()
        {
            if (String.IsNullOrEmpty(NextVersionSplash) || String.IsNullOrEmpty(NextVersionURL))
                return;

            try
            {
                //Download the file to the local user file system
                string fileName = Utility.FormatTempFileName("NewSplash", "png", "");
                using (var webClient = new System.Net.WebClient())
                    webClient.DownloadFile(NextVersionSplash, fileName);

                Image img = Image.FromFile(fileName);
                this.picNewVersion.Image = img;
                this.splashHeight = img.Height;
                this.splashWidth = img.Width;
                this.picNewVersion.Visible = true;
                this.picNewVersion.Height = this.splashHeight;
            }
            catch { }
        }

        private void SetClientHeight(int height)
        {
            // Height minus ClientSize.Height is the title bar and border height. For example, with
            // Height 374 and client height 335 that is 39, so a request for 100 with a 50-pixel
            // splash gives a form height of 189.
            Height = Height - ClientSize.Height + height + splashHeight;
        }

        private void SetClientWidth(int Width)
        {
            this.Width = this.Width - ClientSize.Width + Width;
            // If the splash is wider than the new client area, the form is widened again so the
            // whole image fits.
            if (splashWidth > ClientSize.Width)
                this.Width = this.Width - ClientSize.Width + splashWidth;
        }

        /// <summary>
        /// Returns 0 for an empty array. Otherwise it returns the largest value, seeded from the
        /// first element.
        /// </summary>
        private int MaxVal(params int[] values)
        {
            if (values.Length == 0) return 0;
            int intMax = values[0];

            for (int x = 0; x < values.Length; x++)
            {
                if (values[x] > intMax)
                    intMax = values[x];
            }

            return intMax;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Visibility of the change log tells the two modes apart: hidden means the form only
            // reports that no update exists.
            if (this.webChangeLog.Visible == false)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            this.DoUpdate();
        }

        /// <summary>
        /// The form collapses to the icon row and shows only the status text and the progress bar
        /// while downloading.
        /// </summary>
        public void DoUpdate()
        {
            this.lblStatus.Text = String.Format("Downloading {0} update, please wait ...", ProductName);
            SetClientWidth(lblStatus.Right + 40);
            SetClientHeight(AppIcon.Bottom);

            this.lblUpdatePrompt.Text = "";
            this.cmdCancel.Visible = false;
            this.cmdOK.Visible = false;
            this.cmdCopyURL.Visible = false;
            this.webChangeLog.Visible = false;
            this.progress.Visible = true;

            Utility.DoPaintEvents();
            try
            {
                DownloadUpdateURL();
            }
            catch (Exception error)
            {
                MessageBox.Show("Error downloading Web Update\n\n" + error.Message,
                    "Web Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public void SetUpdateAvailable(string HTML, string message = "")
        {
            // An empty message falls back to the standard "new version available" text built from
            // ProductName.
            if (String.IsNullOrEmpty(message))
                message = String.Format("There is a new version of {0} available.", ProductName);

            this.InitNewVersionSplash();
            this.lblStatus.Text = message;
            this.webChangeLog.DocumentText = HTML;

            // The form is at least 470 pixels wide, and its height is fixed at 400 plus the splash
            // height.
            SetClientWidth(MaxVal(new int[] { lblStatus.Right, 470 }));
            this.Height = 400 + splashHeight;
            this.cmdOK.Top = webChangeLog.Bottom + 6;
            this.cmdCancel.Top = webChangeLog.Bottom + 6;
            this.cmdCopyURL.Top = this.cmdOK.Top;
            // The copy button appears only when there is a URL to copy.
            this.cmdCopyURL.Visible = !String.IsNullOrEmpty(DownloadURL);
        }

        /// <summary>
        /// Held in a field so the client and its event subscriptions stay reachable while the
        /// asynchronous download runs.
        /// </summary>
        private System.Net.WebClient objWeb;
        private void frmWebUpdate2_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When true, an existing file at DownloadFileName is reused if its size equals the
        /// server's reported size.
        /// </summary>
        public bool UseCachedUpdateInstaller = false;

        /// <summary>
        /// Sends a HEAD request so only the headers are fetched, and reads Content-Length from
        /// them. Any failure returns 0.
        /// </summary>
        static long GetURLFileSize(Uri uriPath)
        {
            long fileSize = 0;
    
            try
            {
                System.Net.WebRequest webRequest = System.Net.WebRequest.Create(uriPath);
                webRequest.Method = "HEAD";
        
                using (System.Net.WebResponse webResponse = webRequest.GetResponse())
                    fileSize =  SafeDataCaster.ToLong(webResponse.Headers.Get("Content-Length"), 0);
            }
            catch (Exception)
            {
                //Any exception will returns fileSize 0
            }

            return fileSize;
        }

        private void DownloadUpdateURL()
        {
            if (UseCachedUpdateInstaller)
            {
                if (System.IO.File.Exists(DownloadFileName))
                {
                    // The size match is the only check made on the cached file; on a match the
                    // download is skipped and the dialog closes with OK.
                    if (new System.IO.FileInfo(DownloadFileName).Length == GetURLFileSize(new Uri(DownloadURL)))
                    {
                        DownloadComplete();
                        return;
                    }
                }
            }

            try
            {
                // Create the web client
                objWeb = new System.Net.WebClient();

                // Add event when the download is complete
                objWeb.DownloadFileCompleted +=
                    new System.ComponentModel.AsyncCompletedEventHandler(
                    DownloadUpdateURLComplete);

                // Add event that will be triggered when the download is progressing
                objWeb.DownloadProgressChanged +=
                    new System.Net.DownloadProgressChangedEventHandler(
                    DownloadUpdateURLProgress);

                // Start the download of the file
                Uri uriPath = new Uri(DownloadURL);
                // This returns at once; DownloadUpdateURLProgress and DownloadUpdateURLComplete
                // report the rest.
                objWeb.DownloadFileAsync(uriPath, DownloadFileName);
                     
            }
            catch (Exception error)
            {
                MessageBox.Show("Error downloading Web Update\n\n" + error.Message,
                    "Web Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            // When DoUpdate is called before the form is displayed, the form is shown modally
            // here, owned by the first open form. The call returns when completion or failure
            // closes it.
            if (Visible == false)
            {
                try { ShowDialog(Application.OpenForms[0]); } catch { }
            }
        }



        delegate void ProgressChangedDelegate(int progressPercentage);
        private void DownloadUpdateURLProgress(object sender,
            System.Net.DownloadProgressChangedEventArgs e)
        {
            try
            {
                // Invoke marshals the progress update onto the form's thread. Exceptions, for
                // example after the form is gone, are ignored.
                this.Invoke(new ProgressChangedDelegate(ProgressChanged),
                            new object[] { e.ProgressPercentage });
            }
            catch {}
        }

        private void ProgressChanged(int progressPercentage)
        {
            try
            {
                // ProgressPercentage (0 to 100) matches the progress bar's default range. An
                // out-of-range value is ignored.
                progress.Value = progressPercentage;
            }
            catch {}
        }

        delegate void DownloadCompleteDelegate();
        private void DownloadUpdateURLComplete(object sender, EventArgs e)
        {
            var args = e as System.ComponentModel.AsyncCompletedEventArgs;
            // Both errors and cancellation go to DownloadFailed; a cancellation without an error
            // closes the form without a message.
            if (args != null && (args.Error != null || args.Cancelled))
            {
                this.Invoke(new MethodInvoker(() => DownloadFailed(args)));
                return;
            }
            this.Invoke(new DownloadCompleteDelegate(DownloadComplete)); 
        }

        private void DownloadFailed(System.ComponentModel.AsyncCompletedEventArgs args)
        {
            if (args.Error != null)
                MessageBox.Show("Error downloading Web Update\n\n" + args.Error.Message,
                    "Web Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void DownloadComplete()
        {
            // A result of OK is what tells the caller that DownloadFileName holds the finished
            // installer.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void picNewVersion_Click(object sender, EventArgs e)
        {
            Utility.OpenURL(NextVersionURL);
        }

        private void cmdCopyURL_Click(object sender, EventArgs e)
        {
            // Replaces the clipboard contents with the installer URL so the user can download it
            // by hand.
            Clipboard.Clear();
            Clipboard.SetText(DownloadURL);
        }
    }
}
