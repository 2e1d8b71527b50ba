namespace ZennoRia.UTObjects
{
    partial class BeamTreeDebug
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.stackLayoutPanel1 = new SYTAREX.UI.StackLayoutPanel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // stackLayoutPanel1
            // 
            this.stackLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.stackLayoutPanel1.Location = new System.Drawing.Point(197, 122);
            this.stackLayoutPanel1.Name = "stackLayoutPanel1";
            this.stackLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            this.stackLayoutPanel1.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(83, 48);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(121, 97);
            this.treeView1.TabIndex = 1;
            // 
            // BeamTreeDebug
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.stackLayoutPanel1);
            this.Name = "BeamTreeDebug";
            this.Size = new System.Drawing.Size(583, 682);
            this.ResumeLayout(false);

        }

        #endregion

        private SYTAREX.UI.StackLayoutPanel stackLayoutPanel1;
        private System.Windows.Forms.TreeView treeView1;
    }
}
