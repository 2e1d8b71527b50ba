namespace ZennoRia.Modules.Visualizations
{
    partial class frmExplanation
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private SYTAREX.UI.Plastic.ToolButton toolButton1;
        private SYTAREX.UI.Plastic.ToolButton cmdOK;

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
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolButton1 = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdOK = new SYTAREX.UI.Plastic.ToolButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(83, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(475, 53);
            this.label1.TabIndex = 0;
            this.label1.Text = "$2191 BeamTool is now calculating the sound field animation. The progress is shown in the bottom left of BeamTool.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZennoRia.Properties.Resources.Warning;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(65, 50);
            this.pictureBox1.TabIndex = 107;
            this.pictureBox1.TabStop = false;
            // 
            // toolButton1
            // 
            this.toolButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.toolButton1.BackColor = System.Drawing.Color.Gainsboro;
            this.toolButton1.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Default;
            this.toolButton1.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Plastic;
            this.toolButton1.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            this.toolButton1.Checked = false;
            this.toolButton1.CustomDraw = null;
            this.toolButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.toolButton1.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.toolButton1.DropDownControl = null;
            this.toolButton1.DropDownMenu = null;
            this.toolButton1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolButton1.Image = null;
            this.toolButton1.Location = new System.Drawing.Point(86, 72);
            this.toolButton1.Margin = new System.Windows.Forms.Padding(2);
            this.toolButton1.MaximumSize = new System.Drawing.Size(200, 22);
            this.toolButton1.MinimumSize = new System.Drawing.Size(61, 22);
            this.toolButton1.Name = "toolButton1";
            this.toolButton1.ShowArrow = false;
            this.toolButton1.ShowDisabledBackground = true;
            this.toolButton1.Size = new System.Drawing.Size(164, 22);
            this.toolButton1.TabIndex = 108;
            this.toolButton1.Text = "$2156 Don't Show Again";
            this.toolButton1.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.toolButton1.Click += new System.EventHandler(this.cmdNoAgain_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdOK.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Default;
            this.cmdOK.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Plastic;
            this.cmdOK.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            this.cmdOK.Checked = false;
            this.cmdOK.CustomDraw = null;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdOK.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdOK.DropDownControl = null;
            this.cmdOK.DropDownMenu = null;
            this.cmdOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.cmdOK.Image = null;
            this.cmdOK.Location = new System.Drawing.Point(471, 72);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(2);
            this.cmdOK.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdOK.MinimumSize = new System.Drawing.Size(61, 22);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.ShowArrow = false;
            this.cmdOK.ShowDisabledBackground = true;
            this.cmdOK.Size = new System.Drawing.Size(87, 22);
            this.cmdOK.TabIndex = 109;
            this.cmdOK.Text = "$1000 OK";
            this.cmdOK.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.cmdOK.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // frmExplanation
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new System.Drawing.Size(570, 105);
            this.ControlBox = false;
            this.Controls.Add(this.toolButton1);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmExplanation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sound Field Render";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
