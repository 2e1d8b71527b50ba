namespace ZennoRia.Controls
{
	partial class BeamFiringGroupTree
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamFiringGroupTree));
			this.tree = new SYTAREX.UI.Graphite.GraphiteTree();
			this.SuspendLayout();
			// 
			// tree
			// 
			this.tree.CheckBoxes = true;
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
			this.tree.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tree.GlyphChecked = ((System.Drawing.Bitmap)(resources.GetObject("graphiteTree1.GlyphChecked")));
			this.tree.GlyphUnChecked = ((System.Drawing.Bitmap)(resources.GetObject("graphiteTree1.GlyphUnChecked")));
			this.tree.HilightBackground = System.Drawing.Color.RoyalBlue;
			this.tree.HilightText = System.Drawing.Color.White;
			this.tree.ImageIndex = 0;
			this.tree.Location = new System.Drawing.Point(0, 0);
			this.tree.Name = "graphiteTree1";
			this.tree.SelectedImageIndex = 0;
			this.tree.Selecting = true;
			this.tree.Size = new System.Drawing.Size(295, 356);
			this.tree.TabIndex = 1;
			// 
			// BeamFiringGroupTree
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tree);
			this.Name = "BeamFiringTree";
			this.Size = new System.Drawing.Size(295, 356);
			this.ResumeLayout(false);
		}

		private SYTAREX.UI.Graphite.GraphiteTree tree;
	}
}
