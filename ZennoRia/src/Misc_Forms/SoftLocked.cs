/*
 * Presents a centered white panel with a lock picture, a message and two toolbar buttons, and
 * keeps the panel centered whenever the control is resized. Activate asks the license manager for
 * the current activation level. If there is none, it tries to store the manager's serial number in
 * the registry. Otherwise it sets Controller.TrialMode, shows a trial dialog for trial licenses,
 * and asks a BeamToolView parent to activate the license. Purchase opens a web page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZennoRia.Properties;

using Microsoft.Win32;

using SYTAREX.Services;
using SYTAREX.UI.Services;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;

namespace ZennoRia.Misc_Forms
{
    public class SoftLocked : UserControl
    {
        private Panel panel;
        private Label label1;
        private PictureBox pictureBox1;
        private SuperTooltip tooltip;
        private PlasticToolStrip dockBottom;
        private ToolStripLabel toolStripLabel2;
        private ToolStripLabel toolStripLabel1;
        private ToolStripButton cmdActivate;
        private ToolStripButton cmdPurchaseLicense;
        private IContainer components = null;

        public SoftLocked()
        {
            InitializeComponent();
            // Localization runs after InitializeComponent so the controls and the tooltip exist
            // before their texts are replaced.
            StaticLocalization.LocalizeControls(this, tooltip);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Integer division centers the panel: a 1567x770 control and a 526x119 panel give
            // (783-263, 385-59) = (520, 326).
            panel.Location = new Point(this.Width / 2 - panel.Width / 2,
                this.Height / 2 - panel.Height / 2);
        }

        private void cmdActivate_Click(object sender, EventArgs e)
        {
            sytarexSoftLicense.SoftLicense sl = Controller.GetLicenseManager();
            // The returned level picks the branch: None stores the serial number, and any other
            // level goes on to the trial and activation steps.
            var x = sl.Active();

            if (x == sytarexSoftLicense.SoftLicense.ActivationLevels.None)
            {
                try
                {
                    // Any exception from the registry write is caught and ignored, so the click
                    // then ends without further action.
                    Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Northwind Labs\ZennoRia\Setup", "SerialNumber", sl.SerialNumber);
                }
                catch
                {

                }
            }
            else
            {
                // TrialMode is true only for the Trial level, and any other non-None level clears
                // it.
                Controller.TrialMode = x == sytarexSoftLicense.SoftLicense.ActivationLevels.Trial;

                if (Controller.TrialMode)
                {
                    frmTrial theForm = new frmTrial();

                    DateTime availableUntil;
                    int daysRemaining = 0;
                    // The end date and remaining days come back through the out parameters, and a
                    // true result resets TrialMode to false below so the extended trial runs
                    // unrestricted.
                    if (sl.FullTrialPeriodActive(out availableUntil, out daysRemaining))
                    {
                        theForm.Title.Text = "BeamTool is currently running in Extended Trial Mode.";
                        theForm.Description.Text = "BeamTool will run un-restricted for 10 days if a network connection is available.  After 10 days BeamTool will switch to limited mode.";
                        theForm.TrialState.Text = string.Format("Extended trial mode valid until {0:MMMM d, yyyy}. {1} days remaining.", availableUntil, daysRemaining);
                        Controller.TrialMode = false;
                    }
                    else
                    {
                        // Only the state line is set here, so the title and description keep the
                        // dialog's own defaults.
                        theForm.TrialState.Text = string.Format("Extended trial mode expired on {0:MMMM d, yyyy}. ", availableUntil);
                    }

                    theForm.ShowDialog(this);
                }

                // The dialog is modal, so this runs after it closes, and only a parent that is a
                // BeamToolView is told to activate.
                if (this.Parent is BeamToolView)
                {
                    (this.Parent as BeamToolView).ActivateLicense();
                }
            }
        }

        private void cmdPurchaseLicense_Click(object sender, EventArgs e)
        {
            Utility.OpenURL(@"http://www.northwindlabs.example/purchase.html");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel = new Panel();
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.dockBottom = new PlasticToolStrip();
            this.toolStripLabel2 = new ToolStripLabel();
            this.toolStripLabel1 = new ToolStripLabel();
            this.cmdActivate = new ToolStripButton();
            this.cmdPurchaseLicense = new ToolStripButton();
            this.tooltip = new SuperTooltip(this.components);
            this.panel.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.dockBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.BackColor = Color.White;
            this.panel.BorderStyle = BorderStyle.FixedSingle;
            this.panel.Controls.Add(this.pictureBox1);
            this.panel.Controls.Add(this.label1);
            this.panel.Controls.Add(this.dockBottom);
            this.panel.Location = new Point(409, 219);
            this.panel.Margin = new Padding(3, 4, 3, 4);
            this.panel.Name = "panel";
            this.panel.Size = new Size(526, 119);
            this.panel.TabIndex = 0;
            this.tooltip.SetToolTipImage(this.panel, null);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.SoftLocked;
            this.pictureBox1.Location = new Point(12, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(61, 69);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.tooltip.SetToolTipImage(this.pictureBox1, null);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(86, 10);
            this.label1.Margin = new Padding(10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(427, 76);
            this.label1.TabIndex = 1;
            this.label1.Text = "$2090 BeamTool was unable to find a license on this computer.  Please activate your license or purchase a new license to proceed.";
            this.tooltip.SetToolTipImage(this.label1, null);
            // 
            // dockBottom
            // 
            this.dockBottom.AutoSize = false;
            this.dockBottom.ClickThrough = true;
            this.dockBottom.Dock = DockStyle.Bottom;
            this.dockBottom.Font = new Font("Calibri", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.dockBottom.GripMargin = new Padding(0, 0, 2, 0);
            this.dockBottom.GripStyle = ToolStripGripStyle.Hidden;
            this.dockBottom.Items.AddRange(new ToolStripItem[] {
            this.toolStripLabel2,
            this.toolStripLabel1,
            this.cmdActivate,
            this.cmdPurchaseLicense});
            this.dockBottom.Location = new Point(0, 87);
            this.dockBottom.Name = "dockBottom";
            this.dockBottom.OfficeRendererStyle = OfficeRendererStyles.Office2007;
            this.dockBottom.OverrideBackground = false;
            this.dockBottom.Padding = new Padding(3, 3, 3, 2);
            this.dockBottom.ShowButtonAlways = true;
            this.dockBottom.ShowDropButtonAlways = false;
            this.dockBottom.Size = new Size(524, 30);
            this.dockBottom.SuppressHighlighting = false;
            this.dockBottom.TabIndex = 14;
            this.dockBottom.Text = "plasticToolStrip1";
            this.tooltip.SetToolTipImage(this.dockBottom, null);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Alignment = ToolStripItemAlignment.Right;
            this.toolStripLabel2.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new Size(10, 22);
            this.toolStripLabel2.Text = " ";
            this.tooltip.SetToolTipImage(this.toolStripLabel2, null);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(10, 22);
            this.toolStripLabel1.Text = " ";
            this.tooltip.SetToolTipImage(this.toolStripLabel1, null);
            // 
            // cmdActivate
            // 
            this.cmdActivate.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdActivate.ImageTransparentColor = Color.Magenta;
            this.cmdActivate.Name = "cmdActivate";
            this.cmdActivate.Size = new Size(103, 22);
            this.cmdActivate.Text = "$1508 Activate...";
            this.tooltip.SetToolTipImage(this.cmdActivate, null);
            this.cmdActivate.Click += new EventHandler(this.cmdActivate_Click);
            // 
            // cmdPurchaseLicense
            // 
            this.cmdPurchaseLicense.Alignment = ToolStripItemAlignment.Right;
            this.cmdPurchaseLicense.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdPurchaseLicense.ImageTransparentColor = Color.Magenta;
            this.cmdPurchaseLicense.Name = "cmdPurchaseLicense";
            this.cmdPurchaseLicense.Size = new Size(150, 22);
            this.cmdPurchaseLicense.Text = "$2091 Purchase License...";
            this.tooltip.SetToolTipImage(this.cmdPurchaseLicense, null);
            this.cmdPurchaseLicense.Click += new EventHandler(this.cmdPurchaseLicense_Click);
            // 
            // tooltip
            // 
            this.tooltip.InitialDelay = 1000;
            this.tooltip.ShowDelay = 10000;
            // 
            // SoftLocked
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.WhiteSmoke;
            this.Controls.Add(this.panel);
            this.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "SoftLocked";
            this.Size = new Size(1567, 770);
            this.tooltip.SetToolTipImage(this, null);
            this.panel.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.dockBottom.ResumeLayout(false);
            this.dockBottom.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
