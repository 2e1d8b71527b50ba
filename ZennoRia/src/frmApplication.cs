/*
 * Hosts a docked beam tool view as the main window. The form saves and restores its size through
 * the registry helper, shows the view's workspace title as its caption, passes unhandled keys to
 * the view, and runs an optional update check when its timer ticks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI;

namespace ZennoRia
{
    public partial class frmApplication : Form
    {
        public frmApplication()
        {           
            InitializeComponent();
            viewBeamTool.IsInternal = true;
            viewBeamTool.Initialize();
        }

        private void frmApplication_Load(object sender, EventArgs e)
        {
            // Load Form Size
            sytarexRegistry.FormSetting.Load(this);
        }

        void FormRestore()
        {
            sytarexScreen.VerifyScreenBounds(this);
        }

        private void frmApplication_FormClosing(object sender, FormClosingEventArgs e)
        {
            sytarexRegistry.FormSetting.Save(this);
        }

        private void BeamToolViewWorkspaceChanged(string newTitle)
        {
            Text = newTitle;
        }

        private void timerAutoUpdateCheck_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first stops later ticks from starting another check until the
            // timer is enabled again.
            timerAutoUpdateCheck.Enabled = false;
            AutoUpdateCheck();
        }

      protected override void OnKeyDown(KeyEventArgs e)
      {
         base.OnKeyDown(e);
         // Keys the form already handled are not sent to the view.
         if (e.Handled == true)
            return;

         viewBeamTool.OnKeyDown(e);
      }


      public void AutoUpdateCheck()
      {
         if (Controller.Options.AutoUpdateCheck == true)
         {
            // The update address comes from stored app settings and falls back to this default
            // when no value is stored.
            var updateURL = sytarexRegistry.AppSetting.Load("UpdateURL", "http://download.updates.example/BeamTool9.xml", "");
            var updater = new SYTAREX.UI.WebUpdate.sytarexWebUpdate(sytarexRegistry.ProductName, sytarexRegistry.ProductVersion, updateURL,
               "-u",SYTAREX.Services.Utility.UpdateCompareLevel.Patch);
            updater.UpdateDownloadAttribute = "URLHL";
            try
            {
               // If the stored day count is not numeric, int.Parse throws and the catch below
               // handles it.
               updater.AutoUpdateCheck(this, int.Parse(sytarexRegistry.AppSetting.Load("AutoUpdateDays", "5", ""))); // default 5 days
            }
            catch (Exception ex)
            {
               Controller.HandleException(ex);
            }
         }
      }
   }
}
