/*
 * Shows a fixed, parent-centred dialog with a resource-loaded text block above two stretched beam
 * illustrations placed side by side, and an OK button whose only action is closing the form.
 */
using ZennoRia.Properties;
using SYTAREX.UI.Plastic;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.Modules.AScan
{
    public class AscanSimulatorMoreInfo : Form
    {
        private Label label1;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private ToolButton toolButton1;
        private System.ComponentModel.IContainer components = null;

        public AscanSimulatorMoreInfo()
        {
            InitializeComponent();
        }

        private void toolButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on explicit disposal, not when called
            // with false from finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AscanSimulatorMoreInfo));
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.toolButton1 = new ToolButton();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox2).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(426, 265);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.ascanParallelBeams;
            this.pictureBox1.Location = new Point(15, 143);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(230, 163);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = Resources.ascanMultiAngleBeams;
            this.pictureBox2.Location = new Point(251, 143);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(230, 163);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // toolButton1
            // 
            this.toolButton1.BackgroundStyle = default(ToolButton.ToolButtonBackground);
            this.toolButton1.ButtonStyle = ToolButton.ToolButtonStyle.ImageAndText;
            this.toolButton1.ButtonType = default(ToolButton.ToolButtonType);
            this.toolButton1.Checked = false;
            this.toolButton1.CustomDraw = null;
            this.toolButton1.DialogResult = DialogResult.None;
            this.toolButton1.DropArrowBehaviour = default(ToolButton.ToolButtonDropStyle);
            this.toolButton1.DropDownControl = null;
            this.toolButton1.DropDownMenu = null;
            this.toolButton1.Font = new Font("Tahoma", 8.25F);
            this.toolButton1.Image = Resources.OK;
            this.toolButton1.Location = new Point(409, 326);
            this.toolButton1.Margin = new Padding(2);
            this.toolButton1.MaximumSize = new Size(200, 22);
            this.toolButton1.MinimumSize = new Size(24, 22);
            this.toolButton1.Name = "toolButton1";
            this.toolButton1.ShowArrow = false;
            this.toolButton1.ShowDisabledBackground = true;
            this.toolButton1.Size = new Size(63, 22);
            this.toolButton1.TabIndex = 3;
            this.toolButton1.Text = "OK";
            this.toolButton1.TextAlignment = default(ToolButton.TextAlignments);
            this.toolButton1.Click += new EventHandler(this.toolButton1_Click);
            // 
            // AscanSimulatorMoreInfo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(495, 359);
            this.Controls.Add(this.toolButton1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AscanSimulatorMoreInfo";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ascan Simulation";
            ((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox2).EndInit();
            this.ResumeLayout(false);
        }
    }
}
