namespace ZennoRia.Misc_Forms
{
    partial class AddOnStatus
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SYTAREX.UI.Graphite.BadgeButton status;
        private SYTAREX.UI.Plastic.ToolButton cmdMoreInfo;
        private SYTAREX.UI.Plastic.ToolButton cmdDeactivate;

        /// <summary>
        /// Releases the resources used by the control
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Initializes component things
        /// </summary>
        private void InitializeComponent()
        {
            this.status = new SYTAREX.UI.Graphite.BadgeButton();
            this.cmdMoreInfo = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdDeactivate = new SYTAREX.UI.Plastic.ToolButton();
            this.SuspendLayout();
            // 
            // status
            // 
            this.status.BorderColor = System.Drawing.Color.Silver;
            this.status.BorderSize = 2;
            this.status.ButtonColor = System.Drawing.Color.Red;
            this.status.CornerRadius = 3;
            this.status.HotTracking = false;
            this.status.Location = new System.Drawing.Point(3, 4);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(18, 18);
            this.status.TabIndex = 0;
            this.status.Text = null;
            // 
            // cmdMoreInfo
            // 
            this.cmdMoreInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdMoreInfo.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdMoreInfo.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Gradient;
            this.cmdMoreInfo.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Normal;
            this.cmdMoreInfo.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.AutofitToText;
            this.cmdMoreInfo.Checked = false;
            this.cmdMoreInfo.CustomDraw = null;
            this.cmdMoreInfo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdMoreInfo.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Standard;
            this.cmdMoreInfo.DropDownControl = null;
            this.cmdMoreInfo.DropDownMenu = null;
            this.cmdMoreInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.cmdMoreInfo.Image = null;
            this.cmdMoreInfo.Location = new System.Drawing.Point(406, 4);
            this.cmdMoreInfo.Margin = new System.Windows.Forms.Padding(2);
            this.cmdMoreInfo.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdMoreInfo.MinimumSize = new System.Drawing.Size(24, 16);
            this.cmdMoreInfo.Name = "cmdMoreInfo";
            this.cmdMoreInfo.ShowArrow = false;
            this.cmdMoreInfo.ShowDisabledBackground = true;
            this.cmdMoreInfo.Size = new System.Drawing.Size(80, 22);
            this.cmdMoreInfo.TabIndex = 6;
            this.cmdMoreInfo.Text = "More Info";
            this.cmdMoreInfo.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Middle;
            this.cmdMoreInfo.Click += new System.EventHandler(this.cmdMoreInfo_Click);
            // 
            // cmdDeactivate
            // 
            this.cmdDeactivate.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdDeactivate.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Gradient;
            this.cmdDeactivate.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Normal;
            this.cmdDeactivate.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.AutofitToText;
            this.cmdDeactivate.Checked = false;
            this.cmdDeactivate.CustomDraw = null;
            this.cmdDeactivate.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdDeactivate.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Standard;
            this.cmdDeactivate.DropDownControl = null;
            this.cmdDeactivate.DropDownMenu = null;
            this.cmdDeactivate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.cmdDeactivate.Image = null;
            this.cmdDeactivate.Location = new System.Drawing.Point(406, 30);
            this.cmdDeactivate.Margin = new System.Windows.Forms.Padding(2);
            this.cmdDeactivate.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDeactivate.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdDeactivate.Name = "cmdDeactivate";
            this.cmdDeactivate.ShowArrow = false;
            this.cmdDeactivate.ShowDisabledBackground = true;
            this.cmdDeactivate.Size = new System.Drawing.Size(80, 22);
            this.cmdDeactivate.TabIndex = 6;
            this.cmdDeactivate.Text = "De-activate";
            this.cmdDeactivate.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Middle;
            this.cmdDeactivate.Visible = false;
            this.cmdDeactivate.Click += new System.EventHandler(this.cmd_Click);
            // 
            // AddOnStatus
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cmdDeactivate);
            this.Controls.Add(this.cmdMoreInfo);
            this.Controls.Add(this.status);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AddOnStatus";
            this.Size = new System.Drawing.Size(488, 58);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
