namespace ZennoRia.Modules {
    partial class frmAScanModuleMessage {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private SYTAREX.UI.Plastic.ToolButton cmdCancel;
        private SYTAREX.UI.Plastic.ToolButton cmdMoreInfo;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cmdCancel = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdMoreInfo = new SYTAREX.UI.Plastic.ToolButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label1.Location = new System.Drawing.Point(74, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(358, 70);
            this.label1.TabIndex = 0;
            this.label1.Text = "ZennoRia AScan is an optional add-on for ZennoRia for AScan visualization for educational purposes.\r\n\r\nFor more information on the ZennoRia AScan module, please visit us online.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ZennoRia.Properties.Resources.InfoIcon;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(56, 50);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdCancel.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdCancel.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.cmdCancel.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Plastic;
            this.cmdCancel.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            this.cmdCancel.Checked = false;
            this.cmdCancel.CustomDraw = null;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdCancel.DropDownControl = null;
            this.cmdCancel.DropDownMenu = null;
            this.cmdCancel.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);
            this.cmdCancel.Image = null;
            this.cmdCancel.Location = new System.Drawing.Point(372, 103);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(2);
            this.cmdCancel.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdCancel.MinimumSize = new System.Drawing.Size(61, 22);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.ShowArrow = false;
            this.cmdCancel.ShowDisabledBackground = true;
            this.cmdCancel.Size = new System.Drawing.Size(61, 22);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "$1000 OK";
            this.cmdCancel.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdMoreInfo
            // 
            this.cmdMoreInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdMoreInfo.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdMoreInfo.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.cmdMoreInfo.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Plastic;
            this.cmdMoreInfo.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            this.cmdMoreInfo.Checked = false;
            this.cmdMoreInfo.CustomDraw = null;
            this.cmdMoreInfo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdMoreInfo.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdMoreInfo.DropDownControl = null;
            this.cmdMoreInfo.DropDownMenu = null;
            this.cmdMoreInfo.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);
            this.cmdMoreInfo.Image = null;
            this.cmdMoreInfo.Location = new System.Drawing.Point(77, 103);
            this.cmdMoreInfo.Margin = new System.Windows.Forms.Padding(2);
            this.cmdMoreInfo.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdMoreInfo.MinimumSize = new System.Drawing.Size(61, 22);
            this.cmdMoreInfo.Name = "cmdMoreInfo";
            this.cmdMoreInfo.ShowArrow = false;
            this.cmdMoreInfo.ShowDisabledBackground = true;
            this.cmdMoreInfo.Size = new System.Drawing.Size(137, 22);
            this.cmdMoreInfo.TabIndex = 3;
            this.cmdMoreInfo.Text = "More Information";
            this.cmdMoreInfo.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.cmdMoreInfo.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // frmAScanModuleMessage
            // 
            this.AcceptButton = this.cmdMoreInfo;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(444, 136);
            this.ControlBox = false;
            this.Controls.Add(this.cmdMoreInfo);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmAScanModuleMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ZennoRia AScan Module";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
