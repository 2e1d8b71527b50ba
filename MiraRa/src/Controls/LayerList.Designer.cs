namespace MiraRa.Controls;

partial class LayerList {
    private System.ComponentModel.IContainer components;
    private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
    private System.Windows.Forms.ToolStripButton cmdAdd;
    private System.Windows.Forms.ToolStripButton cmdDelete;
    private System.Windows.Forms.ToolStripButton cmdClose;
    private SYTAREX.UI.Popups.SuperTooltip tooltips;
    private System.Windows.Forms.TextBox txtRename;
    private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    private System.Windows.Forms.ToolStripButton cmdLayerUp;
    private System.Windows.Forms.ToolStripButton cmdLayerDown;
    private System.Windows.Forms.ToolStripLabel toolStripLabel2;
    private System.Windows.Forms.ToolStripButton cmdMoveGeometries;
    private System.Windows.Forms.ToolStripButton cmdRename;
    private System.Windows.Forms.ToolStripLabel toolStripLabel4;
    private System.Windows.Forms.ToolStripButton cmdCloneLayer;
    private System.Windows.Forms.ToolStripButton cmdPin;

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.txtRename = new System.Windows.Forms.TextBox();
        this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
        this.cmdAdd = new System.Windows.Forms.ToolStripButton();
        this.cmdDelete = new System.Windows.Forms.ToolStripButton();
        this.cmdClose = new System.Windows.Forms.ToolStripButton();
        this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
        this.cmdLayerUp = new System.Windows.Forms.ToolStripButton();
        this.cmdLayerDown = new System.Windows.Forms.ToolStripButton();
        this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
        this.cmdMoveGeometries = new System.Windows.Forms.ToolStripButton();
        this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
        this.cmdCloneLayer = new System.Windows.Forms.ToolStripButton();
        this.cmdRename = new System.Windows.Forms.ToolStripButton();
        this.cmdPin = new System.Windows.Forms.ToolStripButton();
        this.tooltips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
        this.toolbar.SuspendLayout();
        this.SuspendLayout();
        // 
        // txtRename
        // 
        this.txtRename.Location = new System.Drawing.Point(35, 91);
        this.txtRename.Name = "txtRename";
        this.txtRename.Size = new System.Drawing.Size(100, 20);
        this.txtRename.TabIndex = 1;
        this.tooltips.SetToolTipImage(this.txtRename, null);
        this.txtRename.Visible = false;
        this.txtRename.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRename_KeyDown);
        this.txtRename.Leave += new System.EventHandler(this.txtRename_Leave);
        this.txtRename.LostFocus += new System.EventHandler(this.txtRename_LostFocus);
        this.txtRename.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtRename_PreviewKeyDown);
        // 
        // toolbar
        // 
        this.toolbar.AutoSize = false;
        this.toolbar.ClickThrough = true;
        this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
        this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
        this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdAdd,
            this.cmdDelete,
            this.cmdClose,
            this.cmdCloneLayer,
            this.toolStripLabel1,
            this.cmdLayerUp,
            this.cmdLayerDown,
            this.toolStripLabel2,
            this.cmdMoveGeometries,
            this.toolStripLabel4,
            this.cmdRename,
            this.cmdPin});
        this.toolbar.Location = new System.Drawing.Point(0, 0);
        this.toolbar.Name = "toolbar";
        this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Silver;
        this.toolbar.OverrideBackground = false;
        this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
        this.toolbar.ShowButtonAlways = false;
        this.toolbar.ShowDropButtonAlways = false;
        this.toolbar.ShowItemToolTips = false;
        this.toolbar.Size = new System.Drawing.Size(324, 30);
        this.toolbar.SuppressHighlighting = false;
        this.toolbar.TabIndex = 0;
        this.tooltips.SetToolTipImage(this.toolbar, null);
        this.toolbar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolbar_MouseDown);
        this.toolbar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.toolbar_MouseMove);
        this.toolbar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolbar_MouseUp);
        // 
        // cmdAdd
        // 
        this.cmdAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cmdAdd.Image = Properties.Resources.LayersAdd;
        this.cmdAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.cmdAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cmdAdd.Name = "cmdAdd";
        this.cmdAdd.Size = new System.Drawing.Size(23, 22);
        this.tooltips.SetToolTip(this.cmdAdd, "$1471 Add Layer");
        this.tooltips.SetToolTipImage(this.cmdAdd, null);
        this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
        // 
        // cmdDelete
        // 
        this.cmdDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cmdDelete.Image = Properties.Resources.LayersDelete;
        this.cmdDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.cmdDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cmdDelete.Name = "cmdDelete";
        this.cmdDelete.Size = new System.Drawing.Size(23, 22);
        this.tooltips.SetToolTip(this.cmdDelete, "$1472 Delete Layer");
        this.tooltips.SetToolTipImage(this.cmdDelete, null);
        this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
        // 
        // cmdClose
        // 
        this.cmdClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.cmdClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cmdClose.Image = Properties.Resources.LayersClose;
        this.cmdClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.cmdClose.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new System.Drawing.Size(23, 22);
        this.tooltips.SetToolTipImage(this.cmdClose, null);
        this.cmdClose.Visible = false;
        this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
        // 
        // toolStripLabel1
        // 
        this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.toolStripLabel1.Name = "toolStripLabel1";
        this.toolStripLabel1.Size = new System.Drawing.Size(11, 22);
        this.toolStripLabel1.Text = " ";
        this.tooltips.SetToolTipImage(this.toolStripLabel1, null);
        // 
        // cmdLayerUp
        // 
        this.cmdLayerUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cmdLayerUp.Image = Properties.Resources.LayersUp;
        this.cmdLayerUp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.cmdLayerUp.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cmdLayerUp.Name = "cmdLayerUp";
        this.cmdLayerUp.Size = new System.Drawing.Size(23, 22);
        this.tooltips.SetToolTip(this.cmdLayerUp, "$1473 Move Layer Up");
        this.tooltips.SetToolTipImage(this.cmdLayerUp, null);
        this.cmdLayerUp.Click += new System.EventHandler(this.cmdLayerUp_Click);
        // 
        // cmdLayerDown
        // 
        this.cmdLayerDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cmdLayerDown.Image = Properties.Resources.LayersDown;
        this.cmdLayerDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.cmdLayerDown.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cmdLayerDown.Name = "cmdLayerDown";
        this.cmdLayerDown.Size = new System.Drawing.Size(23, 22);
        this.tooltips.SetToolTip(this.cmdLayerDown, "$1474 Move Layer Down");
        this.tooltips.SetToolTipImage(this.cmdLayerDown, null);
        this.cmdLayerDown.Click += new System.EventHandler(this.cmdLayerDown_Click);
        // 
        // toolStripLabel2
        // 
        this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.toolStripLabel2.Name = "toolStripLabel2";
        this.toolStripLabel2.Size = new System.Drawing.Size(11, 22);
        this.toolStripLabel2.Text = " ";
        this.tooltips.SetToolTipImage(this.toolStripLabel2, null);
        // 
        // cmdMoveGeometries
        // 
        this.cmdMoveGeometries.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cmdMoveGeometries.Image = Properties.Resources.LayersMove;
        this.cmdMoveGeometries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.cmdMoveGeometries.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cmdMoveGeometries.Name = "cmdMoveGeometries";
        this.cmdMoveGeometries.Size = new System.Drawing.Size(23, 22);
        this.tooltips.SetToolTip(this.cmdMoveGeometries, "$1475 Move Geometries");
        this.tooltips.SetToolTipImage(this.cmdMoveGeometries, null);
        this.cmdMoveGeometries.Click += new System.EventHandler(this.cmdMoveGeometries_Click);
        // 
        // toolStripLabel4
        // 
        this.toolStripLabel4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.toolStripLabel4.Name = "toolStripLabel4";
        this.toolStripLabel4.Size = new System.Drawing.Size(11, 22);
        this.toolStripLabel4.Text = " ";
        this.tooltips.SetToolTipImage(this.toolStripLabel4, null);
        // 
        // cmdCloneLayer
        // 
        this.cmdCloneLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cmdCloneLayer.Image = Properties.Resources.LayersClone;
        this.cmdCloneLayer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.cmdCloneLayer.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cmdCloneLayer.Name = "cmdCloneLayer";
        this.cmdCloneLayer.Size = new System.Drawing.Size(23, 22);
        this.tooltips.SetToolTip(this.cmdCloneLayer, "Clone Layer\nMake a copy of the selected layer and all of it's geometries.");
        this.tooltips.SetToolTipImage(this.cmdCloneLayer, null);
        this.cmdCloneLayer.Click += new System.EventHandler(this.cmdCloneLayer_Click);
        // 
        // cmdRename
        // 
        this.cmdRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cmdRename.Image = Properties.Resources.Rename;
        this.cmdRename.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.cmdRename.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cmdRename.Name = "cmdRename";
        this.cmdRename.Size = new System.Drawing.Size(23, 22);
        this.cmdRename.Text = "toolStripButton1";
        this.tooltips.SetToolTip(this.cmdRename, "Rename Layer\nRename the selected layer");
        this.tooltips.SetToolTipImage(this.cmdRename, null);
        this.cmdRename.Click += new System.EventHandler(this.cmdRename_Click);
        // 
        // cmdPin
        // 
        this.cmdPin.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.cmdPin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cmdPin.Image = Properties.Resources.PinSmall;
        this.cmdPin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.cmdPin.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cmdPin.Name = "cmdPin";
        this.cmdPin.Size = new System.Drawing.Size(23, 22);
        this.cmdPin.Text = "toolStripButton1";
        this.tooltips.SetToolTipImage(this.cmdPin, null);
        this.cmdPin.Click += new System.EventHandler(this.cmdPin_Click);
        // 
        // tooltips
        // 
        this.tooltips.InitialDelay = 1000;
        this.tooltips.ShowDelay = 10000;
        // 
        // LayerList
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.txtRename);
        this.Controls.Add(this.toolbar);
        this.DoubleBuffered = true;
        this.Name = "LayerList";
        this.Size = new System.Drawing.Size(324, 213);
        this.tooltips.SetToolTipImage(this, null);
        this.Load += new System.EventHandler(this.LayerList_Load);
        this.toolbar.ResumeLayout(false);
        this.toolbar.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
