/*
 * Shows a fixed trial-mode notice dialog and sends clicks on its two link labels to the shell as a
 * mailto or web address. The constructor builds the controls and then passes them to
 * StaticLocalization.LocalizeControls. OK only hides the form, so the same instance can be shown
 * again.
 */
namespace ZennoRia.Misc_Forms
{
    using System;
    using System.Windows.Forms;
    using SYTAREX.UI.Services;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Drawing;

    public class frmTrial : Form
    {
        private IContainer components = null;
        private Label label3;
        private LinkLabel linkEMail;
        private LinkLabel linkOrder;
        public Label Title;
        public Label Description;
        public Label TrialState;
        private SYTAREX.UI.Popups.SuperTooltip tooltip;

        private SYTAREX.UI.Plastic.ToolButton cmdOK;

        public frmTrial() {
            this.InitializeComponent();
            // This must run after InitializeComponent, because the controls and tooltip do not
            // exist before it.
            StaticLocalization.LocalizeControls(this, this.tooltip);
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            base.Hide();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmTrial_Load(object sender, EventArgs e) {
            // This adds a second clickable region, 14 characters long starting at character 5,
            // beside the designer's LinkArea that starts at 37; linkOrder_LinkClicked tells the
            // two apart by their start.
            this.linkOrder.Links.Add(5, 14);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Title = new System.Windows.Forms.Label();
            this.Description = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.linkEMail = new System.Windows.Forms.LinkLabel();
            this.linkOrder = new System.Windows.Forms.LinkLabel();
            this.TrialState = new System.Windows.Forms.Label();
            this.tooltip = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.cmdOK = new SYTAREX.UI.Plastic.ToolButton();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.AutoSize = true;
            this.Title.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.Location = new System.Drawing.Point(12, 9);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(398, 16);
            this.Title.TabIndex = 0;
            this.Title.Text = "$2070 ZennoRia is currently running in Limited Trial Mode.";
            this.tooltip.SetToolTipImage(this.Title, null);
            // 
            // Description
            // 
            this.Description.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Description.Location = new System.Drawing.Point(12, 51);
            this.Description.Name = "Description";
            this.Description.Size = new System.Drawing.Size(428, 54);
            this.Description.TabIndex = 1;
            this.Description.Text = "$2072 In Limited Trial Mode many commands like New, Save, Add Probes and Beamsets" +
    ", CAD functions, etc .. are not available.  You can open sample workspaces, move" +
    " probes  and view reports.";
            this.tooltip.SetToolTipImage(this.Description, null);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(12, 105);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(443, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "$2073 To purchase a serial number to activate this copy of ZennoRia, please";
            this.tooltip.SetToolTipImage(this.label3, null);
            // 
            // linkEMail
            // 
            this.linkEMail.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.linkEMail.AutoSize = true;
            this.linkEMail.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkEMail.LinkArea = new System.Windows.Forms.LinkArea(6, 33);
            this.linkEMail.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkEMail.Location = new System.Drawing.Point(15, 149);
            this.linkEMail.Name = "linkEMail";
            this.linkEMail.Size = new System.Drawing.Size(391, 19);
            this.linkEMail.TabIndex = 4;
            this.linkEMail.TabStop = true;
            this.linkEMail.Text = "$2075 Email sales@vendor.example for more information.";
            this.tooltip.SetToolTipImage(this.linkEMail, null);
            this.linkEMail.UseCompatibleTextRendering = true;
            this.linkEMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEMail_LinkClicked);
            // 
            // linkOrder
            // 
            this.linkOrder.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.linkOrder.AutoSize = true;
            this.linkOrder.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkOrder.LinkArea = new System.Windows.Forms.LinkArea(37, 49);
            this.linkOrder.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkOrder.Location = new System.Drawing.Point(15, 123);
            this.linkOrder.Name = "linkOrder";
            this.linkOrder.Size = new System.Drawing.Size(307, 19);
            this.linkOrder.TabIndex = 8;
            this.linkOrder.TabStop = true;
            this.linkOrder.Text = "$2074 call (555) 010-0100 or click here to Order Online";
            this.tooltip.SetToolTipImage(this.linkOrder, null);
            this.linkOrder.UseCompatibleTextRendering = true;
            this.linkOrder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOrder_LinkClicked);
            // 
            // TrialState
            // 
            this.TrialState.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.TrialState.AutoSize = true;
            this.TrialState.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TrialState.Location = new System.Drawing.Point(12, 31);
            this.TrialState.Name = "TrialState";
            this.TrialState.Size = new System.Drawing.Size(443, 15);
            this.TrialState.TabIndex = 9;
            this.TrialState.Text = "$2071 To purchase a serial number to activate this copy of ZennoRia, please";
            this.tooltip.SetToolTipImage(this.TrialState, null);
            // 
            // tooltip
            // 
            this.tooltip.InitialDelay = 1000;
            this.tooltip.ShowDelay = 10000;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdOK.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdOK.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Blend;
            this.cmdOK.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ToolButton;
            this.cmdOK.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            this.cmdOK.Checked = false;
            this.cmdOK.CustomDraw = null;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdOK.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.DropAlways;
            this.cmdOK.DropDownControl = null;
            this.cmdOK.DropDownMenu = null;
            this.cmdOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.cmdOK.Image = null;
            this.cmdOK.Location = new System.Drawing.Point(177, 182);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(2);
            this.cmdOK.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdOK.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.ShowArrow = false;
            this.cmdOK.ShowDisabledBackground = true;
            this.cmdOK.Size = new System.Drawing.Size(80, 22);
            this.cmdOK.TabIndex = 10;
            this.cmdOK.Text = "$1000 OK";
            this.cmdOK.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.tooltip.SetToolTipImage(this.cmdOK, null);
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // frmTrial
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new System.Drawing.Size(435, 215);
            this.ControlBox = false;
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.TrialState);
            this.Controls.Add(this.linkOrder);
            this.Controls.Add(this.linkEMail);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Description);
            this.Controls.Add(this.Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmTrial";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "$2069 TRIAL MODE";
            this.tooltip.SetToolTipImage(this, null);
            this.Load += new System.EventHandler(this.frmTrial_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void linkEMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            string fileName = "mailto:sales@vendor.example?subject=ZennoRia Purchase";
            Process process = new Process();
            process.StartInfo.FileName = fileName;
            // Shell execution is what lets a mailto URI open the default mail client; a plain
            // process start cannot run a URI.
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.RedirectStandardOutput = false;
            process.Start();
        }

        private void linkOrder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Only the designer region (start 37) opens the order page; a click in the region
            // added at load (start 5) does nothing.
            if (e.Link.Start > 15) {
                string fileName = "http://www.vendor.example/purchase.html";
                Process process = new Process();
                process.StartInfo.FileName = fileName;
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.RedirectStandardOutput = false;
                process.Start();
            }
        }
    }
}
