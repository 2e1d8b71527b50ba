namespace ZennoRia
{
    partial class PrintDrawings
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Preview = new System.Windows.Forms.PrintPreviewControl();
            this.panelDrawings = new System.Windows.Forms.Panel();
            this.pageCalBlock = new ZennoRia.Printing.PrintPageOptions();
            this.pageSubject = new ZennoRia.Printing.PrintPageOptions();
            this.plasticToolStrip2 = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdPrint = new System.Windows.Forms.ToolStripButton();
            this.cmdPageSetup = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdPageFirst = new System.Windows.Forms.ToolStripButton();
            this.cmdPagePrevious = new System.Windows.Forms.ToolStripButton();
            this.txtPage = new System.Windows.Forms.ToolStripLabel();
            this.cmdPageNext = new System.Windows.Forms.ToolStripButton();
            this.cmdPageLast = new System.Windows.Forms.ToolStripButton();
            this.cmdClose = new System.Windows.Forms.ToolStripButton();
            this.statusbar = new SYTAREX.UI.Plastic.PlasticStatusStrip();
            this.miniToolStrip = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.plasticToolStrip1 = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.tooltip = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.panelDrawings.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // Preview
            // 
            this.Preview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Preview.Location = new System.Drawing.Point(245, 30);
            this.Preview.Name = "Preview";
            this.Preview.Size = new System.Drawing.Size(895, 769);
            this.Preview.TabIndex = 3;
            this.tooltip.SetToolTipImage(this.Preview, null);
            this.Preview.UseAntiAlias = true;
            this.Preview.StartPageChanged += new System.EventHandler(this.Preview_StartPageChanged);
            // 
            // panelDrawings
            // 
            this.panelDrawings.AutoScroll = true;
            this.panelDrawings.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelDrawings.Controls.Add(this.plasticToolStrip2);
            this.panelDrawings.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelDrawings.Location = new System.Drawing.Point(0, 0);
            this.panelDrawings.Name = "panelDrawings";
            this.panelDrawings.Size = new System.Drawing.Size(245, 799);
            this.panelDrawings.TabIndex = 2;
            this.tooltip.SetToolTipImage(this.panelDrawings, null);
            // 
            // pageCalBlock
            // 
            this.pageCalBlock.Caption = "Calibration Block";
            this.pageCalBlock.Dock = System.Windows.Forms.DockStyle.Top;
            this.pageCalBlock.DrawingID = null;
            this.pageCalBlock.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pageCalBlock.Location = new System.Drawing.Point(0, 230);
            this.pageCalBlock.Name = "pageCalBlock";
            this.pageCalBlock.PrintPage = true;
            this.pageCalBlock.ShowPrintOptions = true;
            this.pageCalBlock.ShowProbes = true;
            this.pageCalBlock.ShowSideView = true;
            this.pageCalBlock.ShowTopView = true;
            this.pageCalBlock.Size = new System.Drawing.Size(245, 200);
            this.pageCalBlock.TabIndex = 1;
            this.tooltip.SetToolTipImage(this.pageCalBlock, null);
            // 
            // pageSubject
            // 
            this.pageSubject.Caption = "Subject Piece";
            this.pageSubject.Dock = System.Windows.Forms.DockStyle.Top;
            this.pageSubject.DrawingID = null;
            this.pageSubject.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pageSubject.Location = new System.Drawing.Point(0, 30);
            this.pageSubject.Name = "pageSubject";
            this.pageSubject.PrintPage = true;
            this.pageSubject.ShowPrintOptions = true;
            this.pageSubject.ShowProbes = true;
            this.pageSubject.ShowSideView = true;
            this.pageSubject.ShowTopView = true;
            this.pageSubject.Size = new System.Drawing.Size(245, 200);
            this.pageSubject.TabIndex = 0;
            this.tooltip.SetToolTipImage(this.pageSubject, null);
            // 
            // plasticToolStrip2
            // 
            this.plasticToolStrip2.AutoSize = false;
            this.plasticToolStrip2.ClickThrough = true;
            this.plasticToolStrip2.Font = new System.Drawing.Font("Calibri", 10F);
            this.plasticToolStrip2.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.plasticToolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.plasticToolStrip2.Location = new System.Drawing.Point(0, 0);
            this.plasticToolStrip2.Name = "plasticToolStrip2";
            this.plasticToolStrip2.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.plasticToolStrip2.OverrideBackground = false;
            this.plasticToolStrip2.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.plasticToolStrip2.ShowButtonAlways = false;
            this.plasticToolStrip2.ShowDropButtonAlways = false;
            this.plasticToolStrip2.Size = new System.Drawing.Size(245, 30);
            this.plasticToolStrip2.SuppressHighlighting = false;
            this.plasticToolStrip2.TabIndex = 2;
            this.plasticToolStrip2.Text = "plasticToolStrip2";
            this.tooltip.SetToolTipImage(this.plasticToolStrip2, null);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdPrint,
            this.cmdPageSetup,
            this.toolStripLabel1,
            this.cmdPageFirst,
            this.cmdPagePrevious,
            this.txtPage,
            this.cmdPageNext,
            this.cmdPageLast,
            this.cmdClose});
            this.toolbar.Location = new System.Drawing.Point(245, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.Size = new System.Drawing.Size(895, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "plasticToolStrip1";
            this.tooltip.SetToolTipImage(this.toolbar, null);
            // 
            // cmdPrint
            // 
            this.cmdPrint.Image = ZennoRia.Properties.Resources.Print;
            this.cmdPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Size = new System.Drawing.Size(93, 22);
            this.cmdPrint.Text = "$1063 Print";
            this.tooltip.SetToolTipImage(this.cmdPrint, null);
            this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
            // 
            // cmdPageSetup
            // 
            this.cmdPageSetup.Image = ZennoRia.Properties.Resources.FilePageSetup;
            this.cmdPageSetup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPageSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPageSetup.Name = "cmdPageSetup";
            this.cmdPageSetup.Size = new System.Drawing.Size(129, 22);
            this.cmdPageSetup.Text = "$1397 Page Setup";
            this.tooltip.SetToolTipImage(this.cmdPageSetup, null);
            this.cmdPageSetup.Click += new System.EventHandler(this.cmdPageSetup_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(29, 22);
            this.toolStripLabel1.Text = "       ";
            this.tooltip.SetToolTipImage(this.toolStripLabel1, null);
            // 
            // cmdPageFirst
            // 
            this.cmdPageFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPageFirst.Image = ZennoRia.Properties.Resources.MoveFirst;
            this.cmdPageFirst.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPageFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPageFirst.Name = "cmdPageFirst";
            this.cmdPageFirst.Size = new System.Drawing.Size(23, 22);
            this.cmdPageFirst.Text = "toolStripButton3";
            this.tooltip.SetToolTipImage(this.cmdPageFirst, null);
            this.cmdPageFirst.Click += new System.EventHandler(this.cmdPageFirst_Click);
            // 
            // cmdPagePrevious
            // 
            this.cmdPagePrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPagePrevious.Image = ZennoRia.Properties.Resources.MovePrevious;
            this.cmdPagePrevious.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPagePrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPagePrevious.Name = "cmdPagePrevious";
            this.cmdPagePrevious.Size = new System.Drawing.Size(23, 22);
            this.cmdPagePrevious.Text = "toolStripButton4";
            this.tooltip.SetToolTipImage(this.cmdPagePrevious, null);
            this.cmdPagePrevious.Click += new System.EventHandler(this.cmdPagePrevious_Click);
            // 
            // txtPage
            // 
            this.txtPage.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.txtPage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.txtPage.Name = "txtPage";
            this.txtPage.Size = new System.Drawing.Size(12, 22);
            this.txtPage.Text = "-";
            this.tooltip.SetToolTipImage(this.txtPage, null);
            // 
            // cmdPageNext
            // 
            this.cmdPageNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPageNext.Image = ZennoRia.Properties.Resources.MoveNext;
            this.cmdPageNext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPageNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPageNext.Name = "cmdPageNext";
            this.cmdPageNext.Size = new System.Drawing.Size(23, 22);
            this.cmdPageNext.Text = "toolStripButton5";
            this.tooltip.SetToolTipImage(this.cmdPageNext, null);
            this.cmdPageNext.Click += new System.EventHandler(this.cmdPageNext_Click);
            // 
            // cmdPageLast
            // 
            this.cmdPageLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPageLast.Image = ZennoRia.Properties.Resources.MoveLast;
            this.cmdPageLast.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPageLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPageLast.Name = "cmdPageLast";
            this.cmdPageLast.Size = new System.Drawing.Size(23, 22);
            this.cmdPageLast.Text = "toolStripButton6";
            this.tooltip.SetToolTipImage(this.cmdPageLast, null);
            this.cmdPageLast.Click += new System.EventHandler(this.cmdPageLast_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdClose.Image = ZennoRia.Properties.Resources.FileExit;
            this.cmdClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(95, 22);
            this.cmdClose.Text = "$1514 Close";
            this.tooltip.SetToolTipImage(this.cmdClose, null);
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // statusbar
            // 
            this.statusbar.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.statusbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.statusbar.Location = new System.Drawing.Point(0, 775);
            this.statusbar.Name = "statusbar";
            this.statusbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.statusbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.statusbar.ShowButtonAlways = false;
            this.statusbar.ShowDropButtonAlways = false;
            this.statusbar.Size = new System.Drawing.Size(1140, 24);
            this.statusbar.TabIndex = 1;
            this.statusbar.Text = "plasticStatusStrip1";
            this.tooltip.SetToolTipImage(this.statusbar, null);
            this.statusbar.Visible = false;
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.ClickThrough = true;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.Font = new System.Drawing.Font("Calibri", 10F);
            this.miniToolStrip.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(3, 6);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.miniToolStrip.OverrideBackground = false;
            this.miniToolStrip.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.miniToolStrip.ShowButtonAlways = false;
            this.miniToolStrip.ShowDropButtonAlways = false;
            this.miniToolStrip.Size = new System.Drawing.Size(245, 30);
            this.miniToolStrip.SuppressHighlighting = false;
            this.miniToolStrip.TabIndex = 3;
            this.tooltip.SetToolTipImage(this.miniToolStrip, null);
            // 
            // plasticToolStrip1
            // 
            this.plasticToolStrip1.AutoSize = false;
            this.plasticToolStrip1.ClickThrough = true;
            this.plasticToolStrip1.Font = new System.Drawing.Font("Calibri", 10F);
            this.plasticToolStrip1.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.plasticToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.plasticToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.plasticToolStrip1.Name = "plasticToolStrip1";
            this.plasticToolStrip1.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.plasticToolStrip1.OverrideBackground = false;
            this.plasticToolStrip1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.plasticToolStrip1.ShowButtonAlways = false;
            this.plasticToolStrip1.ShowDropButtonAlways = false;
            this.plasticToolStrip1.Size = new System.Drawing.Size(245, 30);
            this.plasticToolStrip1.SuppressHighlighting = false;
            this.plasticToolStrip1.TabIndex = 3;
            this.plasticToolStrip1.Text = "plasticToolStrip1";
            this.tooltip.SetToolTipImage(this.plasticToolStrip1, null);
            // 
            // tooltip
            // 
            this.tooltip.InitialDelay = 1000;
            this.tooltip.ShowDelay = 10000;
            // 
            // PrintDrawings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1140, 799);
            this.ControlBox = false;
            this.Controls.Add(this.Preview);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.panelDrawings);
            this.Controls.Add(this.statusbar);
            this.MinimizeBox = false;
            this.Name = "PrintDrawings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "$2102 Print Drawings";
            this.tooltip.SetToolTipImage(this, null);
            this.panelDrawings.ResumeLayout(false);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
        private SYTAREX.UI.Plastic.PlasticStatusStrip statusbar;
        private System.Windows.Forms.PrintPreviewControl Preview;
        private System.Windows.Forms.ToolStripButton cmdPrint;
        private System.Windows.Forms.ToolStripButton cmdPageSetup;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton cmdPageFirst;
        private System.Windows.Forms.ToolStripButton cmdPagePrevious;
        private System.Windows.Forms.ToolStripButton cmdPageNext;
        private System.Windows.Forms.ToolStripButton cmdPageLast;
        private System.Windows.Forms.ToolStripLabel txtPage;
        private System.Windows.Forms.ToolStripButton cmdClose;
        private SYTAREX.UI.Plastic.PlasticToolStrip miniToolStrip;
        private System.Windows.Forms.Panel panelDrawings;
        private ZennoRia.Printing.PrintPageOptions pageCalBlock;
        private ZennoRia.Printing.PrintPageOptions pageSubject;
        private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip1;
        private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip2;
        private SYTAREX.UI.Popups.SuperTooltip tooltip;
    }
}
