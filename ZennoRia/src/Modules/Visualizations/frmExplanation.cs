/*
 * Shows a notice before the sound field animation unless the user turned it off; the setting is
 * read once, cached in a static field, and saved when the dialog closes with Cancel.
 */
using System;
using System.Windows.Forms;
using ZennoRia.Properties;
using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace ZennoRia.Modules.Visualizations
{
    public partial class frmExplanation : Form
    {
        /// <summary>
        /// Null until the first ShowForm call loads the stored setting.
        /// </summary>
        private static bool? dontShowAgain;

        public frmExplanation()
        {
            InitializeComponent();
        }

        public static void ShowForm()
        {
            if (!dontShowAgain.HasValue)
                dontShowAgain = sytarexRegistry.AppSetting.LoadBool("WaveAnimationDontShowAgain", false, "");

            if (dontShowAgain == true)
                return;

            var form = new frmExplanation();
            // Runs before ShowDialog so the texts are translated when first shown.
            StaticLocalization.LocalizeControls(form, null);

            if (form.ShowDialog() == DialogResult.Cancel)
            {
                dontShowAgain = true;
                sytarexRegistry.AppSetting.SaveBool("WaveAnimationDontShowAgain", dontShowAgain.Value, "");
            }
        }

        private void cmdNoAgain_Click(object sender, EventArgs e)
        {
            // ShowForm treats Cancel as the request to hide the notice from now on.
            DialogResult = DialogResult.Cancel; 
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
