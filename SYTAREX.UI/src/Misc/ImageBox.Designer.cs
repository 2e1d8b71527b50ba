using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;
using SYTAREX.UI;

namespace SYTAREX.UI.Misc
{
	partial class ImageBox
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageBox));
			this.menuPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuZoomFit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuZoom1to1 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuZoomIn = new System.Windows.Forms.ToolStripMenuItem();
			this.menuZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.Preview = new DoubleBufferPanel();
			this.Toolbar = new PlasticToolStrip();
			this.cmdFileOpen = new System.Windows.Forms.ToolStripButton();
			this.cmdFileSave = new System.Windows.Forms.ToolStripButton();
			this.sepFile = new System.Windows.Forms.ToolStripLabel();
			this.cmdEditCut = new System.Windows.Forms.ToolStripButton();
			this.cmdEditCopy = new System.Windows.Forms.ToolStripButton();
			this.cmdEditPaste = new System.Windows.Forms.ToolStripButton();
			this.cmdZoomOut = new System.Windows.Forms.ToolStripButton();
			this.cmdZoomIn = new System.Windows.Forms.ToolStripButton();
			this.cmdZoom1to1 = new System.Windows.Forms.ToolStripButton();
			this.cmdZoomFit = new System.Windows.Forms.ToolStripButton();
			this.cmdEditDelete = new System.Windows.Forms.ToolStripButton();
			this.cmdRotateRight = new System.Windows.Forms.ToolStripButton();
			this.cmdRotateLeft = new System.Windows.Forms.ToolStripButton();
			this.menuPopup.SuspendLayout();
			this.Toolbar.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuPopup
			// 
			this.menuPopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuZoomFit,
            this.menuZoom1to1,
            this.menuZoomIn,
            this.menuZoomOut});
			this.menuPopup.Name = "menuPopup";
			this.menuPopup.Size = new System.Drawing.Size(139, 92);
			// 
			// menuZoomFit
			// 
			this.menuZoomFit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.menuZoomFit.Image = global::SYTAREX.UI.Properties.Resources.ZoomFit;
			this.menuZoomFit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.menuZoomFit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.menuZoomFit.Name = "menuZoomFit";
			this.menuZoomFit.Size = new System.Drawing.Size(138, 22);
			this.menuZoomFit.Text = "Zoom Fit";
			this.menuZoomFit.ToolTipText = "Zoom Fit";
			this.menuZoomFit.Click += new System.EventHandler(this.cmdZoomFit_Click);
			// 
			// menuZoom1to1
			// 
			this.menuZoom1to1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.menuZoom1to1.Image = global::SYTAREX.UI.Properties.Resources.Zoom1to1;
			this.menuZoom1to1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.menuZoom1to1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.menuZoom1to1.Name = "menuZoom1to1";
			this.menuZoom1to1.Size = new System.Drawing.Size(138, 22);
			this.menuZoom1to1.Text = "Zoom 1 to 1";
			this.menuZoom1to1.ToolTipText = "Zoom to actual size of image";
			this.menuZoom1to1.Click += new System.EventHandler(this.cmdZoom1to1_Click);
			// 
			// menuZoomIn
			// 
			this.menuZoomIn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.menuZoomIn.Image = global::SYTAREX.UI.Properties.Resources.ZoomIn;
			this.menuZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.menuZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.menuZoomIn.Name = "menuZoomIn";
			this.menuZoomIn.Size = new System.Drawing.Size(138, 22);
			this.menuZoomIn.Text = "Zoom In";
			this.menuZoomIn.ToolTipText = "Zoom In";
			this.menuZoomIn.Click += new System.EventHandler(this.cmdZoomIn_Click);
			// 
			// menuZoomOut
			// 
			this.menuZoomOut.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.menuZoomOut.Image = global::SYTAREX.UI.Properties.Resources.ZoomOut;
			this.menuZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.menuZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.menuZoomOut.Name = "menuZoomOut";
			this.menuZoomOut.Size = new System.Drawing.Size(138, 22);
			this.menuZoomOut.Text = "Zoom Out";
			this.menuZoomOut.ToolTipText = "Zoom Out";
			this.menuZoomOut.Click += new System.EventHandler(this.cmdZoomOut_Click);
			// 
			// Preview
			// 
			this.Preview.AllowDrop = true;
			this.Preview.BackColor = System.Drawing.Color.White;
			this.Preview.ContextMenuStrip = this.menuPopup;
			this.Preview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Preview.Location = new System.Drawing.Point(0, 30);
			this.Preview.Name = "Preview";
			this.Preview.Size = new System.Drawing.Size(468, 300);
			this.Preview.TabIndex = 5;
			this.Preview.DragDrop += new System.Windows.Forms.DragEventHandler(this.Preview_DragDrop);
			this.Preview.DragEnter += new System.Windows.Forms.DragEventHandler(this.Preview_DragEnter);
			this.Preview.Paint += new System.Windows.Forms.PaintEventHandler(this.Preview_Paint);
			this.Preview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Image_MouseDown);
			this.Preview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Image_MouseMove);
			this.Preview.Resize += new System.EventHandler(this.Preview_Resize);
			// 
			// Toolbar
			// 
			this.Toolbar.AutoSize = false;
			this.Toolbar.ClickThrough = true;
			this.Toolbar.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
			this.Toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdFileOpen,
            this.cmdFileSave,
            this.sepFile,
            this.cmdEditCut,
            this.cmdEditCopy,
            this.cmdEditPaste,
            this.cmdZoomOut,
            this.cmdZoomIn,
            this.cmdZoom1to1,
            this.cmdZoomFit,
            this.cmdEditDelete,
            this.cmdRotateRight,
            this.cmdRotateLeft});
			this.Toolbar.Location = new System.Drawing.Point(0, 0);
			this.Toolbar.Name = "Toolbar";
			this.Toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2010;
			this.Toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
			this.Toolbar.ShowButtonAlways = false;
			this.Toolbar.ShowDropButtonAlways = false;
			this.Toolbar.Size = new System.Drawing.Size(468, 30);
			this.Toolbar.SuppressHighlighting = false;
			this.Toolbar.TabIndex = 3;
			this.Toolbar.Text = "plasticToolStrip1";
			// 
			// cmdFileOpen
			// 
			this.cmdFileOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdFileOpen.Image = global::SYTAREX.UI.Properties.Resources.FileOpen;
			this.cmdFileOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdFileOpen.Name = "cmdFileOpen";
			this.cmdFileOpen.Size = new System.Drawing.Size(23, 22);
			this.cmdFileOpen.Text = "toolStripButton1";
			this.cmdFileOpen.ToolTipText = "Import image from file";
			this.cmdFileOpen.Click += new System.EventHandler(this.cmdFileOpen_Click);
			// 
			// cmdFileSave
			// 
			this.cmdFileSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdFileSave.Image = global::SYTAREX.UI.Properties.Resources.FileSave;
			this.cmdFileSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdFileSave.Name = "cmdFileSave";
			this.cmdFileSave.Size = new System.Drawing.Size(23, 22);
			this.cmdFileSave.Text = "toolStripButton2";
			this.cmdFileSave.ToolTipText = "Export image to file";
			this.cmdFileSave.Click += new System.EventHandler(this.cmdFileSave_Click);
			// 
			// sepFile
			// 
			this.sepFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.sepFile.Name = "sepFile";
			this.sepFile.Size = new System.Drawing.Size(13, 22);
			this.sepFile.Text = "  ";
			// 
			// cmdEditCut
			// 
			this.cmdEditCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdEditCut.Image = global::SYTAREX.UI.Properties.Resources.EditCut;
			this.cmdEditCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdEditCut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdEditCut.Name = "cmdEditCut";
			this.cmdEditCut.Size = new System.Drawing.Size(23, 22);
			this.cmdEditCut.Text = "toolStripButton3";
			this.cmdEditCut.ToolTipText = "Cut Image";
			this.cmdEditCut.Click += new System.EventHandler(this.cmdEditCut_Click);
			// 
			// cmdEditCopy
			// 
			this.cmdEditCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdEditCopy.Image = global::SYTAREX.UI.Properties.Resources.EditCopy;
			this.cmdEditCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdEditCopy.Name = "cmdEditCopy";
			this.cmdEditCopy.Size = new System.Drawing.Size(23, 22);
			this.cmdEditCopy.Text = "toolStripButton4";
			this.cmdEditCopy.ToolTipText = "Copy Image";
			this.cmdEditCopy.Click += new System.EventHandler(this.cmdEditCopy_Click);
			// 
			// cmdEditPaste
			// 
			this.cmdEditPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdEditPaste.Image = global::SYTAREX.UI.Properties.Resources.EditPaste;
			this.cmdEditPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdEditPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdEditPaste.Name = "cmdEditPaste";
			this.cmdEditPaste.Size = new System.Drawing.Size(23, 22);
			this.cmdEditPaste.Text = "toolStripButton5";
			this.cmdEditPaste.ToolTipText = "Paste Image";
			this.cmdEditPaste.Click += new System.EventHandler(this.cmdEditPaste_Click);
			// 
			// cmdZoomOut
			// 
			this.cmdZoomOut.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.cmdZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdZoomOut.Image = global::SYTAREX.UI.Properties.Resources.ZoomOut;
			this.cmdZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdZoomOut.Name = "cmdZoomOut";
			this.cmdZoomOut.Size = new System.Drawing.Size(23, 22);
			this.cmdZoomOut.Text = "toolStripButton3";
			this.cmdZoomOut.ToolTipText = "Zoom Out";
			this.cmdZoomOut.Click += new System.EventHandler(this.cmdZoomOut_Click);
			// 
			// cmdZoomIn
			// 
			this.cmdZoomIn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.cmdZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdZoomIn.Image = global::SYTAREX.UI.Properties.Resources.ZoomIn;
			this.cmdZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdZoomIn.Name = "cmdZoomIn";
			this.cmdZoomIn.Size = new System.Drawing.Size(23, 22);
			this.cmdZoomIn.Text = "toolStripButton2";
			this.cmdZoomIn.ToolTipText = "Zoom In";
			this.cmdZoomIn.Click += new System.EventHandler(this.cmdZoomIn_Click);
			// 
			// cmdZoom1to1
			// 
			this.cmdZoom1to1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.cmdZoom1to1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdZoom1to1.Image = global::SYTAREX.UI.Properties.Resources.Zoom1to1;
			this.cmdZoom1to1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdZoom1to1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdZoom1to1.Name = "cmdZoom1to1";
			this.cmdZoom1to1.Size = new System.Drawing.Size(23, 22);
			this.cmdZoom1to1.Text = "toolStripButton1";
			this.cmdZoom1to1.ToolTipText = "Zoom to actual size of image";
			this.cmdZoom1to1.Click += new System.EventHandler(this.cmdZoom1to1_Click);
			// 
			// cmdZoomFit
			// 
			this.cmdZoomFit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.cmdZoomFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdZoomFit.Image = global::SYTAREX.UI.Properties.Resources.ZoomFit;
			this.cmdZoomFit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdZoomFit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdZoomFit.Name = "cmdZoomFit";
			this.cmdZoomFit.Size = new System.Drawing.Size(23, 22);
			this.cmdZoomFit.Text = "toolStripButton1";
			this.cmdZoomFit.ToolTipText = "Zoom Fit";
			this.cmdZoomFit.Click += new System.EventHandler(this.cmdZoomFit_Click);
			// 
			// cmdEditDelete
			// 
			this.cmdEditDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdEditDelete.Image = ((System.Drawing.Image)(resources.GetObject("cmdEditDelete.Image")));
			this.cmdEditDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdEditDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdEditDelete.Name = "cmdEditDelete";
			this.cmdEditDelete.Size = new System.Drawing.Size(23, 22);
			this.cmdEditDelete.Text = "toolStripButton1";
			this.cmdEditDelete.ToolTipText = "Delete Image";
			this.cmdEditDelete.Visible = false;
			this.cmdEditDelete.Click += new System.EventHandler(this.cmdEditDelete_Click);
			// 
			// cmdRotateRight
			// 
			this.cmdRotateRight.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.cmdRotateRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdRotateRight.Image = global::SYTAREX.UI.Properties.Resources.RotateRight;
			this.cmdRotateRight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdRotateRight.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdRotateRight.Name = "cmdRotateRight";
			this.cmdRotateRight.Size = new System.Drawing.Size(23, 22);
			this.cmdRotateRight.Text = "toolStripButton2";
			this.cmdRotateRight.ToolTipText = "Rotate Clockwise";
			this.cmdRotateRight.Click += new System.EventHandler(this.cmdRotateRight_Click);
			// 
			// cmdRotateLeft
			// 
			this.cmdRotateLeft.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.cmdRotateLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cmdRotateLeft.Image = global::SYTAREX.UI.Properties.Resources.RotateLeft;
			this.cmdRotateLeft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cmdRotateLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cmdRotateLeft.Name = "cmdRotateLeft";
			this.cmdRotateLeft.Size = new System.Drawing.Size(23, 22);
			this.cmdRotateLeft.Text = "toolStripButton2";
			this.cmdRotateLeft.ToolTipText = "Rotate Counter-Clockwise";
			this.cmdRotateLeft.Click += new System.EventHandler(this.cmdRotateLeft_Click);
			// 
			// ImageBox
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.Preview);
			this.Controls.Add(this.Toolbar);
			this.DoubleBuffered = true;
			this.Name = "ImageBox";
			this.Size = new System.Drawing.Size(468, 330);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Image_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Image_MouseMove);
			this.menuPopup.ResumeLayout(false);
			this.Toolbar.ResumeLayout(false);
			this.Toolbar.PerformLayout();
			this.ResumeLayout(false);

		}


		#endregion


		private PlasticToolStrip Toolbar;
		private ToolStripButton cmdFileOpen;
		private ToolStripButton cmdFileSave;
		private ToolStripLabel sepFile;
		private ToolStripButton cmdEditCut;
		private ToolStripButton cmdEditCopy;
		private ToolStripButton cmdEditPaste;
		private ToolStripButton cmdZoomOut;
		private ToolStripButton cmdZoomIn;
		private ToolStripButton cmdZoom1to1;
		private ToolStripButton cmdZoomFit;
		private DoubleBufferPanel Preview;
		private ContextMenuStrip menuPopup;
		private ToolStripMenuItem menuZoomFit;
		private ToolStripMenuItem menuZoom1to1;
		private ToolStripMenuItem menuZoomIn;
		private ToolStripMenuItem menuZoomOut;
		private ToolStripButton cmdEditDelete;
		private ToolStripButton cmdRotateLeft;
		private ToolStripButton cmdRotateRight;
	}
}
