/*
 * Shows a fixed dialog that lists add-on modules, one AddOnStatus panel per module, and marks each
 * active or inactive from the Controller module flags. LoadFeatures copies those flags onto the
 * panels. It runs when the form loads, after Refresh re-queries the active features, and after a
 * feature key is added. The status bar shows the key ID with a Copy menu. The constructor shrinks
 * the form to fit its controls, and both help entry points open the same topic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Dialogs;
using SYTAREX.UI.HTML;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;
using sytarexSoftLicense;
using SYTAREX.UI.Plastic;
using ZennoRia.Properties;

namespace ZennoRia.Misc_Forms
{
    public class frmAddOnManager : Form
    {
        private AddOnStatus addOnZonal;
        private AddOnStatus addOnCalBlock;
        private AddOnStatus addOnHighTemp;
        private AddOnStatus addOnAScan;
        private PlasticToolStrip toolbar;
        private ToolStripButton cmdRefresh;
        private ToolStripLabel toolStripLabel1;
        private ToolStripButton cmdSupport;
        private ToolStripButton cmdHelp;
        private ToolStripButton cmdClose;
        private ToolStripButton cmdAddFeatureKey;
        private PlasticStatusStrip status;
        private ToolStripStatusLabel lblSerial;
        private ToolStripStatusLabel txtSerial;
        private PlasticContextMenuStrip menuSerial;
        private ToolStripMenuItem copyToolStripMenuItem;
        protected HelpProvider helpProvider;
        private SuperTooltip tooltip;
        private AddOnStatus addOnSPS;
        private System.ComponentModel.IContainer components = null;

        public frmAddOnManager()
        {
            InitializeComponent();
            StaticLocalization.LocalizeControls(this, tooltip);

            //resize
            int deltaHeight = Height - ClientRectangle.Height;
            // The new height is the window frame (Height minus client height) plus the height of
            // each enabled control. With the designer sizes, the toolbar (30), five panels (418)
            // and status strip (27) give a client area of 475 instead of 534. Enabled, not
            // Visible, decides what counts, so a panel hidden later in Load still keeps its space.
            foreach (Control item in Controls)
            {
                if (item.Enabled) deltaHeight += item.Height;
            }
            Height = deltaHeight;
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmAddOnManager_Load(object sender, EventArgs e)
        {
            LoadFeatures();

            lblSerial.Text = "HASP # : ";            
            cmdAddFeatureKey.Visible = false;
            txtSerial.Text = HASP.HASPService.KeyID;
        }

        private void AddOnStateChanged(object Sender)
        {
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            Application.UseWaitCursor = true;
            cmdClose.Enabled = false;
            cmdRefresh.Enabled = false;
            // Repaints now so the disabled buttons and wait cursor show before the feature refresh
            // blocks the UI thread. If that call throws, the buttons stay disabled.
            Refresh();
            Controller.RefreshActiveSoftwareFeatures();            
            LoadFeatures();
            cmdClose.Enabled = true;
            cmdRefresh.Enabled = true;
            Application.UseWaitCursor = false;
        }

        private void LoadFeatures()
        {
            addOnZonal.IsActive = Controller.MODULE_Zonal;
            addOnAScan.IsActive = Controller.MODULE_AScan;
            addOnCalBlock.IsActive = Controller.MODULE_ZonalCalBlock;
            addOnHighTemp.IsActive = Controller.MODULE_HighTemp;
            addOnSPS.IsActive = Controller.MODULE_SPS;
            // Only the SPS panel is hidden when its module is inactive. The other panels stay
            // visible and only show their state.
            addOnSPS.Visible = Controller.MODULE_SPS;
        }

        private void cmdSupport_Click(object sender, EventArgs e)
        {
            HTMLMessageBox.Show("<p>To purchase add-on modules or get support, please contact Example Vendor @ (555) 010-0100 </p>" +
                                "<p>or email <a href=\"mailto:support@vendor.example\">support@vendor.example</a></p>" +
                                "<p>or visit us online @ <a href=\"http://vendor.example/beamtool.html\" > vendor.example</a></p>"
                        , "Support", MessageBoxButtons.OK, MessageBoxIcon.Information, "", "");
        }

        private void cmdAddFeatureKey_Click(object sender, EventArgs e)
        {
            string key = null;
            InputBox.ShowDialog("Add Feature Key", "Enter the feature key:", ref key, "", "Add Key", "Cancel");

            // Cancel and an empty entry both leave a null or empty key, so nothing is cached.
            if (string.IsNullOrEmpty(key)) return;

            SoftLicense soft = Controller.GetLicenseManager();
            soft.AddSoftwareFeatureToCache(key);
            // Add-ons are re-initialised before LoadFeatures so the panels read flags that include
            // the newly cached key.
            Controller.InitAddOns();
            LoadFeatures();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clipboard calls can fail when another process holds the clipboard. The empty catch
            // makes Copy do nothing in that case.
            try
            {
                Clipboard.Clear();
                Clipboard.SetText(txtSerial.Text);
            }
            catch { }
        }

        private void txtSerial_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button on the serial text opens the Copy menu at the pointer.
            menuSerial.Show(Cursor.Position);
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, helpProvider.HelpNamespace, "Add-Ons.html");
        }

        private void frmAddOnManager_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Help.ShowHelp(this, helpProvider.HelpNamespace, "Add-Ons.html");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panels docked to the top stack in reverse order of Controls.Add. The toolbar, added
        /// last, sits at the top, and addOnSPS, added first, sits lowest, as the Location values
        /// show. Changing the Add order reorders the panels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddOnManager));
            this.status = new SYTAREX.UI.Plastic.PlasticStatusStrip();
            this.lblSerial = new System.Windows.Forms.ToolStripStatusLabel();
            this.txtSerial = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdRefresh = new System.Windows.Forms.ToolStripButton();
            this.cmdAddFeatureKey = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdSupport = new System.Windows.Forms.ToolStripButton();
            this.cmdHelp = new System.Windows.Forms.ToolStripButton();
            this.cmdClose = new System.Windows.Forms.ToolStripButton();
            this.menuSerial = new SYTAREX.UI.Plastic.PlasticContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.tooltip = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.addOnSPS = new ZennoRia.Misc_Forms.AddOnStatus();
            this.addOnCalBlock = new ZennoRia.Misc_Forms.AddOnStatus();
            this.addOnZonal = new ZennoRia.Misc_Forms.AddOnStatus();
            this.addOnHighTemp = new ZennoRia.Misc_Forms.AddOnStatus();
            this.addOnAScan = new ZennoRia.Misc_Forms.AddOnStatus();
            this.status.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.menuSerial.SuspendLayout();
            this.SuspendLayout();
            // 
            // status
            // 
            this.status.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.status.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblSerial,
            this.txtSerial});
            this.status.Location = new System.Drawing.Point(0, 507);
            this.status.Name = "status";
            this.status.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2K3;
            this.status.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.status.ShowButtonAlways = false;
            this.status.ShowDropButtonAlways = false;
            this.status.Size = new System.Drawing.Size(508, 27);
            this.status.SizingGrip = false;
            this.status.TabIndex = 5;
            this.status.Text = "plasticStatusStrip1";
            this.tooltip.SetToolTipImage(this.status, null);
            // 
            // lblSerial
            // 
            this.lblSerial.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(88, 17);
            this.lblSerial.Text = "$2101 Serial #";
            this.tooltip.SetToolTipImage(this.lblSerial, null);
            // 
            // txtSerial
            // 
            this.txtSerial.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSerial.ForeColor = System.Drawing.Color.DarkBlue;
            this.txtSerial.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(176, 17);
            this.txtSerial.Text = "toolStripStatusLabel1";
            this.tooltip.SetToolTipImage(this.txtSerial, null);
            this.txtSerial.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtSerial_MouseDown);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdRefresh,
            this.cmdAddFeatureKey,
            this.toolStripLabel1,
            this.cmdSupport,
            this.cmdHelp,
            this.cmdClose});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2K3;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.ShowItemToolTips = false;
            this.toolbar.Size = new System.Drawing.Size(508, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 3;
            this.toolbar.Text = "plasticToolStrip1";
            this.tooltip.SetToolTipImage(this.toolbar, null);
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Image = global::ZennoRia.Properties.Resources.Refresh;
            this.cmdRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Size = new System.Drawing.Size(109, 22);
            this.cmdRefresh.Text = "$2099 Refresh";
            this.tooltip.SetToolTipImage(this.cmdRefresh, null);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            // 
            // cmdAddFeatureKey
            // 
            this.cmdAddFeatureKey.Image = global::ZennoRia.Properties.Resources.FeatureKeyAdd;
            this.cmdAddFeatureKey.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAddFeatureKey.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddFeatureKey.Name = "cmdAddFeatureKey";
            this.cmdAddFeatureKey.Size = new System.Drawing.Size(158, 22);
            this.cmdAddFeatureKey.Text = "$2100 Add Feature Key";
            this.tooltip.SetToolTipImage(this.cmdAddFeatureKey, null);
            this.cmdAddFeatureKey.Click += new System.EventHandler(this.cmdAddFeatureKey_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(17, 22);
            this.toolStripLabel1.Text = "   ";
            this.tooltip.SetToolTipImage(this.toolStripLabel1, null);
            // 
            // cmdSupport
            // 
            this.cmdSupport.Image = global::ZennoRia.Properties.Resources.HelpRegister;
            this.cmdSupport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSupport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSupport.Name = "cmdSupport";
            this.cmdSupport.Size = new System.Drawing.Size(110, 22);
            this.cmdSupport.Text = "$1175 Support";
            this.tooltip.SetToolTipImage(this.cmdSupport, null);
            this.cmdSupport.Click += new System.EventHandler(this.cmdSupport_Click);
            // 
            // cmdHelp
            // 
            this.cmdHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdHelp.Image = global::ZennoRia.Properties.Resources.Help;
            this.cmdHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(23, 22);
            this.cmdHelp.Text = "toolStripButton4";
            this.tooltip.SetToolTipImage(this.cmdHelp, null);
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdClose.Image = global::ZennoRia.Properties.Resources.FileExit;
            this.cmdClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(95, 21);
            this.cmdClose.Text = "$1514 Close";
            this.tooltip.SetToolTipImage(this.cmdClose, null);
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // menuSerial
            // 
            this.menuSerial.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.menuSerial.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem});
            this.menuSerial.Name = "menuSerial";
            this.menuSerial.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2K3;
            this.menuSerial.Size = new System.Drawing.Size(107, 26);
            this.tooltip.SetToolTipImage(this.menuSerial, null);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::ZennoRia.Properties.Resources.EditCopy;
            this.copyToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.tooltip.SetToolTipImage(this.copyToolStripMenuItem, null);
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "ZennoRia.chm";
            // 
            // tooltip
            // 
            this.tooltip.InitialDelay = 1000;
            this.tooltip.ShowDelay = 10000;
            // 
            // addOnSPS
            // 
            this.addOnSPS.AddOnDescription = "Provides access to Harbor Field Group features.";
            this.addOnSPS.AddOnName = "Harbor Field Group";
            this.addOnSPS.AddOnProductKey = "PRODUCT_KEY_PLACEHOLDER";
            this.addOnSPS.BackColor = System.Drawing.Color.White;
            this.addOnSPS.Dock = System.Windows.Forms.DockStyle.Top;
            this.addOnSPS.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addOnSPS.InfoUrl = "http://www.vendor.example/Software/ZennoRiaCalBlock";
            this.addOnSPS.IsActive = true;
            this.addOnSPS.Location = new System.Drawing.Point(0, 388);
            this.addOnSPS.Name = "addOnSPS";
            this.addOnSPS.Size = new System.Drawing.Size(508, 60);
            this.addOnSPS.TabIndex = 6;
            this.tooltip.SetToolTipImage(this.addOnSPS, null);
            // 
            // addOnCalBlock
            // 
            this.addOnCalBlock.AddOnDescription = "Provides automated tools for designing calibration blocks and calibration block " +
    "drawings for zonal inspections.  (Requires BeamTool ZONAL)";
            this.addOnCalBlock.AddOnName = "Zonal Calibration Block Designer";
            this.addOnCalBlock.AddOnProductKey = "PRODUCT_KEY_PLACEHOLDER";
            this.addOnCalBlock.BackColor = System.Drawing.Color.White;
            this.addOnCalBlock.Dock = System.Windows.Forms.DockStyle.Top;
            this.addOnCalBlock.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addOnCalBlock.InfoUrl = "http://vendor.example/zonalcalblock.html";
            this.addOnCalBlock.IsActive = true;
            this.addOnCalBlock.Location = new System.Drawing.Point(0, 320);
            this.addOnCalBlock.Name = "addOnCalBlock";
            this.addOnCalBlock.Size = new System.Drawing.Size(508, 68);
            this.addOnCalBlock.TabIndex = 3;
            this.tooltip.SetToolTipImage(this.addOnCalBlock, null);
            // 
            // addOnZonal
            // 
            this.addOnZonal.AddOnDescription = resources.GetString("addOnZonal.AddOnDescription");
            this.addOnZonal.AddOnName = "BeamTool ZONAL";
            this.addOnZonal.AddOnProductKey = "PRODUCT_KEY_PLACEHOLDER";
            this.addOnZonal.BackColor = System.Drawing.Color.White;
            this.addOnZonal.Dock = System.Windows.Forms.DockStyle.Top;
            this.addOnZonal.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addOnZonal.InfoUrl = "http://vendor.example/zonal.html";
            this.addOnZonal.IsActive = false;
            this.addOnZonal.Location = new System.Drawing.Point(0, 238);
            this.addOnZonal.Name = "addOnZonal";
            this.addOnZonal.Size = new System.Drawing.Size(508, 82);
            this.addOnZonal.TabIndex = 0;
            this.tooltip.SetToolTipImage(this.addOnZonal, null);
            this.addOnZonal.StateChanged += new SimpleEventHandler(this.AddOnStateChanged);
            // 
            // addOnHighTemp
            // 
            this.addOnHighTemp.AddOnDescription = "Provides tools for simulating the effect of inspecting high temperature subjects" +
    " including calculation of beam deflection due to temperature gradations effect " +
    "on material velocity.";
            this.addOnHighTemp.AddOnName = "High Temperature";
            this.addOnHighTemp.AddOnProductKey = "PRODUCT_KEY_PLACEHOLDER";
            this.addOnHighTemp.BackColor = System.Drawing.Color.White;
            this.addOnHighTemp.Dock = System.Windows.Forms.DockStyle.Top;
            this.addOnHighTemp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addOnHighTemp.InfoUrl = "http://vendor.example/hightemp.html";
            this.addOnHighTemp.IsActive = true;
            this.addOnHighTemp.Location = new System.Drawing.Point(0, 156);
            this.addOnHighTemp.Name = "addOnHighTemp";
            this.addOnHighTemp.Size = new System.Drawing.Size(508, 82);
            this.addOnHighTemp.TabIndex = 2;
            this.tooltip.SetToolTipImage(this.addOnHighTemp, null);
            // 
            // addOnAScan
            // 
            this.addOnAScan.AddOnDescription = resources.GetString("addOnAScan.AddOnDescription");
            this.addOnAScan.AddOnName = "Simulation";
            this.addOnAScan.AddOnProductKey = "PRODUCT_KEY_PLACEHOLDER";
            this.addOnAScan.BackColor = System.Drawing.Color.White;
            this.addOnAScan.Dock = System.Windows.Forms.DockStyle.Top;
            this.addOnAScan.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addOnAScan.InfoUrl = "http://vendor.example/ascan.html";
            this.addOnAScan.IsActive = true;
            this.addOnAScan.Location = new System.Drawing.Point(0, 30);
            this.addOnAScan.Name = "addOnAScan";
            this.addOnAScan.Size = new System.Drawing.Size(508, 126);
            this.addOnAScan.TabIndex = 1;
            this.tooltip.SetToolTipImage(this.addOnAScan, null);
            // 
            // frmAddOnManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(508, 534);
            this.Controls.Add(this.addOnSPS);
            this.Controls.Add(this.addOnCalBlock);
            this.Controls.Add(this.status);
            this.Controls.Add(this.addOnZonal);
            this.Controls.Add(this.addOnHighTemp);
            this.Controls.Add(this.addOnAScan);
            this.Controls.Add(this.toolbar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider.SetHelpKeyword(this, "Add-Ons.html");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider.SetHelpString(this, "");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddOnManager";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "$1515 Add-on Manager";
            this.tooltip.SetToolTipImage(this, null);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmAddOnManager_HelpButtonClicked);
            this.Load += new System.EventHandler(this.frmAddOnManager_Load);
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.menuSerial.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
