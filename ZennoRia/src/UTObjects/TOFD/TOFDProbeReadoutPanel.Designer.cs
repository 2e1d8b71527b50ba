using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.UTObjects.Base;
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using SYTAREX.UI;

namespace ZennoRia.UTObjects.TOFD
{
    public class TOFDProbeReadoutPanel : ProbeReadoutPanel
    {
        private System.ComponentModel.IContainer components = null;

        /*
        Constructor
        -----------
        */
        public TOFDProbeReadoutPanel()
        {
            // Designer support
            InitializeComponent();

            Glyph = ZennoRia.Properties.Resources.ProbeTypeTOFD;

            base.Probe = new ZennoRia.TOFD.TOFDProbe();
        }
        
        // End Constructor



        /*
        LoadContents
        ------------
        Sets the probe links after initial load.
        */
        protected override void LoadContents()
        {
            TOFDProbePropertiesPopup frmProbe = new TOFDProbePropertiesPopup();
            frmProbe.Probe = Probe;
            Content = frmProbe;
        }

        // End LoadContents


        /*
        Probe
        -----
        Helper accessor for TOFD probe object
        */
        public ZennoRia.TOFD.TOFDProbe Probe
        {
            get { return (ZennoRia.TOFD.TOFDProbe)_probe; }
        }

        // End Probe


        /*
        UpdateReadouts
        --------------
        Overridden functionality that updates the textual and visual indicators for this control. For the readouts to function in real-time these functions are called with a timer.
        */
        public override void UpdateReadouts()
        {
            base.UpdateReadouts();

            // Update the toggles in the toolbar
            UpdateToolbar();
        }

        // End UpdateReadouts


        #region " Generated Code "

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TOFDProbeReadoutPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(233)))), ((int)(((byte)(221)))));
            this.Name = "TOFDProbeReadoutPanel";
            this.ResumeLayout(false);

        }

        #endregion

    }

}
