/*
 * Extends a file-open dialog with a 200×150 picture box that previews ".ebwk" workbook files. When
 * OnFileNameChanged receives such a path, the file is loaded as XML, and the Base64 "Preview"
 * attribute on the document's first child node is decoded into the image. Any other extension, or
 * any load or decode failure, leaves the box empty. The previous image is disposed before being
 * replaced in each case.
 */
using System;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Popups;

namespace ZennoRia.Controls
{
    public class OpenFileDialogPreview : OpenFileDialogEx
    {
        /// <summary>
        /// Created in InitializeComponent, which the constructor runs before any file name change
        /// can reach OnFileNameChanged.
        /// </summary>
        PictureBox picPreview;

        public OpenFileDialogPreview()
        {
            // This call is required by the designer.
            InitializeComponent();
        }

        public override void OnFileNameChanged(string FilePath)
        {
            // Load the preview image stored in the workbook file
            if (FilePath.ToLower().EndsWith(".ebwk"))
            {
                if (picPreview.Image != null) picPreview.Image.Dispose();
                try
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(FilePath);
                    picPreview.Image = sytarexXML.BitmapFromBase64(sytarexXML.GetAttribute(xmldoc.FirstChild, "Preview"));
                }
                catch (Exception)
                {
                    if (picPreview.Image != null) picPreview.Image.Dispose();
                    // The old image is already disposed but still assigned, so clearing it keeps
                    // the box from painting a disposed bitmap.
                    picPreview.Image = null;
                }
            }
            else
            {
                if (picPreview.Image != null) picPreview.Image.Dispose();
                picPreview.Image = null;
            }
        }

        #region retore UI

        #region Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picPreview = new PictureBox();
            ((ISupportInitialize)(this.picPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // picPreview
            // 
            this.picPreview.BackColor = Color.White;
            this.picPreview.BorderStyle = BorderStyle.FixedSingle;
            this.picPreview.Location = new Point(3, 36);
            this.picPreview.Name = "picPreview";
            this.picPreview.Size = new Size(200, 150);
            this.picPreview.TabIndex = 0;
            this.picPreview.TabStop = false;
            // 
            // OpenFileDialogPreview
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.picPreview);
            this.Name = "OpenFileDialogPreview";
            this.Size = new Size(208, 198);
            ((ISupportInitialize)(this.picPreview)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
