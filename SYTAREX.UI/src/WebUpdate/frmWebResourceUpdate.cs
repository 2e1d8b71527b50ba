/*
 * Runs an update dialog. The caller sets ProductName, DownloadURL, DownloadFileName and
 * PerformUpdate, then calls SetUpdateAvailable or SetNoUpdatesAvailable to lay out the form. OK or
 * AutoDownload starts DoUpdate, which either reuses an existing installer file when
 * UseCachedUpdateInstaller is set or downloads the file asynchronously with WebClient. On success
 * PerformUpdate runs on the form's thread, and the form switches to a completed state where OK
 * only closes it. Closing the form sets ResetEvent so a thread waiting on it can continue.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using SYTAREX.Services;

namespace SYTAREX.UI.WebUpdate
{
    public partial class frmWebResourceUpdate : Form
    {
        /// <summary>
        /// When true and DownloadFileName already exists, the download is skipped and PerformUpdate
        /// runs at once.
        /// </summary>
        public bool UseCachedUpdateInstaller;
        /// <summary>
        /// Called with no null check once the installer is in place, so it must be assigned before
        /// a download can finish.
        /// </summary>
        public Action PerformUpdate;

        /// <summary>
        /// Switches cmdOK from starting a download to closing the form.
        /// </summary>
        private bool UpdateComplete;
        public string DownloadURL = "";
        public string DownloadFileName = "";
        public string ProductName = "";
        /// <summary>
        /// Set when the form closes. As an AutoResetEvent it releases a single waiter.
        /// </summary>
        public AutoResetEvent ResetEvent = new AutoResetEvent(false);
        WebClient objWeb;

        public frmWebResourceUpdate()
        {
            InitializeComponent();
        }

        public void AutoDownload()
        {
            DoUpdate();
        }

        public void SetNoUpdatesAvailable()
        {
            lblStatus.Text = string.Format("Your {0} is up to date.", ProductName);

            lblUpdatePrompt.Text = "There are no updates available at this time.";
            cmdOK.Text = "OK";
            cmdCancel.Visible = false;
            webChangeLog.Visible = false;

            // Sizes the client area to fit the prompt plus the OK button and 60 pixels of margin,
            // and widens it to the longer of the two labels plus 20.
            SetClientHeight(lblUpdatePrompt.Bottom + cmdOK.Height + 60);
            SetClientWidth(MaxVal(lblStatus.Right, lblUpdatePrompt.Right) + 20);

            UpdateComplete = true;
        }

        /// <summary>
        /// Adjusts the outer height so the client area equals Height. With Height 145 and client
        /// height 106, a target of 120 gives 159.
        /// </summary>
        private void SetClientHeight(int Height)
        {
            this.Height = this.Height - this.ClientSize.Height + Height;
        }

        private void SetClientWidth(int Width)
        {
            this.Width = this.Width - this.ClientSize.Width + Width;
        }

        /// <summary>
        /// Returns the largest value, or 0 when no values are given.
        /// </summary>
        private int MaxVal(params int[] values)
        {
            if (values.Length == 0)
            {
                return 0;
            }
            int maxVal = values[0];
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] > maxVal)
                {
                    maxVal = values[i];
                }
            }
            return maxVal;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (UpdateComplete)
            {
                Close();
            }
            else
            {
                DoUpdate();
            }
        }
        /// <summary>
        /// Shrinks the form to the status label and progress bar and repaints before calling
        /// DownloadUpdateURL. Any exception from it shows an error box and closes the form.
        /// </summary>
        public void DoUpdate()
        {
            lblStatus.Text = string.Format("Downloading {0} update, please wait ...", ProductName);
            SetClientWidth(lblStatus.Right + 40);
            SetClientHeight(AppIcon.Bottom);
            lblUpdatePrompt.Text = "";

            cmdCancel.Visible = false;
            cmdOK.Visible = false;
            webChangeLog.Visible = false;
            progress.Visible = true;

            SYTAREX.Services.Utility.DoPaintEvents();

            try
            {
                DownloadUpdateURL();
            }
            catch (Exception exx)
            {
                MessageBox.Show("Error downloading Web Update\n\n" + exx.Message, "Web Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// HTML must not be null, since it is compared with "" after being assigned. An empty
        /// string hides the change log. The width is at least 470 pixels.
        /// </summary>
        public void SetUpdateAvailable(string HTML, string message = "")
        {
            if (string.IsNullOrEmpty(message))
            {
                message = string.Format("There is a new version of {0} available.", ProductName);
            }
            lblStatus.Text = message;
            webChangeLog.DocumentText = HTML;

            SetClientWidth(MaxVal(lblStatus.Right, 470));

            SetClientHeight(lblUpdatePrompt.Bottom + cmdOK.Height + 60);

            if (HTML.Equals(""))
            {
                webChangeLog.Visible = false;
            }
        }

        private void frmWebResourceUpdate2_Load(object sender, EventArgs e)
        {

        }

        private void DownloadUpdateURL()
        {
            // The cached path calls DownloadComplete directly on the calling thread, without
            // WebClient.
            if (UseCachedUpdateInstaller && System.IO.File.Exists(DownloadFileName))
            {
                DownloadComplete();
                return;
            }

            try
            {
                // Handlers are attached before DownloadFileAsync starts, so progress and
                // completion events reach this form.
                objWeb = new WebClient();
                objWeb.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadUpdateURLComplete);
                objWeb.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadUpdateURLProgress);

                // A malformed DownloadURL throws UriFormatException here, which is caught below.
                Uri uri = new Uri(DownloadURL);
                objWeb.DownloadFileAsync(uri, DownloadFileName);
            }
            catch (Exception exx)
            {
                MessageBox.Show("Error downloading Web Update\n\n" + exx.Message, "Web Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        private void DownloadUpdateURLProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                // Invoke runs ProgressChanged on the form's thread. Exceptions, such as when the
                // form's handle is gone, are discarded.
                this.Invoke(new ProgressChangedDelegate(this.ProgressChanged), e.ProgressPercentage);
            }
            catch
            {
            }
        }

        private delegate void ProgressChangedDelegate(int progressPercentage);
        private void ProgressChanged(int progressPercentage)
        {
            try
            {
                // ProgressBar.Value throws outside Minimum to Maximum (0 to 100 by default), and
                // that exception is discarded.
                this.progress.Value = progressPercentage;
            }
            catch
            { }
        }

        private void DownloadUpdateURLComplete(object sender, EventArgs e)
        {
            // An error or cancellation shows the reason and closes the form on its own thread.
            // Anything else, including arguments of another type, is treated as success.
            AsyncCompletedEventArgs args = e as AsyncCompletedEventArgs;
            if (args != null && (args.Error != null || args.Cancelled))
            {
                string reason = args.Error != null ? args.Error.Message : "The download was cancelled.";
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show("Error downloading Web Update\n\n" + reason, "Web Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                }));
                return;
            }
            this.Invoke(new DownloadCompleteDelegate(this.DownloadComplete));
        }

        private delegate void DownloadCompleteDelegate();

        private void DownloadComplete()
        {
            // PerformUpdate runs first, so if it throws the form never enters the completed state.
            PerformUpdate();

            UpdateComplete = true;
            lblStatus.Text = "Update Complete";
            cmdOK.Text = "OK";
            cmdOK.Visible = true;

            // Leaves room for the OK button below the prompt with a 20-pixel margin.
            SetClientHeight(lblUpdatePrompt.Bottom + cmdOK.Height + 20);
        }

        private void frmWebResourceUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ResetEvent.Set();
        }
    }
}
