using System;
using System.Windows.Forms ;
using System.Drawing;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Popups
{
    /// <summary>
    /// Shows HTML in a WebBrowser, built from the InfoTipTemplate resource.
    /// </summary>
    class InfoTipContent : UserControl
    {

        public string HTMLBody
        {
            set
            {
                // Each set rebuilds the page from the template, so the previous body is discarded.
                // The value is inserted without escaping and is read as HTML.
                webHTML.DocumentText = Resources.InfoTipTemplate.Replace("%%Body%%", value);
            }
        }

        #region Windows Form Designer generated code

        public InfoTipContent() : base()
        {

            // Required for Windows Form Designer support
            InitializeComponent();
            // Until HTMLBody is set, the template shows with its marker unreplaced.
            webHTML.DocumentText = Resources.InfoTipTemplate;
        }
        

        private void InfoTipContent_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Pins minimum, maximum and size together so layout cannot resize the control.
        /// </summary>
        public void ChangeSize(Size NewSize)
        {
            this.MinimumSize = NewSize;
            this.MaximumSize = NewSize;
            this.Size = NewSize;
        }


        //UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.webHTML = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webHTML
            // 
            this.webHTML.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webHTML.Location = new System.Drawing.Point(0, 0);
            this.webHTML.MinimumSize = new System.Drawing.Size(20, 20);
            this.webHTML.Name = "webHTML";
            this.webHTML.ScrollBarsEnabled = false;
            this.webHTML.Size = new System.Drawing.Size(178, 81);
            this.webHTML.TabIndex = 0;
            // 
            // InfoTipContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.webHTML);
            this.Name = "InfoTipContent";
            this.Size = new System.Drawing.Size(178, 81);
            this.Load += new System.EventHandler(this.InfoTipContent_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser webHTML;
        #endregion
    }

}
