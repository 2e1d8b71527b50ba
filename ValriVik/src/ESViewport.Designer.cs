namespace ValriVik
{
    partial class ESViewport
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) ) components.Dispose();
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            devDept.Eyeshot.DisplayModeSettingsRendered displayModeSettingsRendered1 = new devDept.Eyeshot.DisplayModeSettingsRendered(true, devDept.Eyeshot.edgeColorMethodType.EntityColor, System.Drawing.Color.Black, 1F, 2F, devDept.Eyeshot.silhouettesDrawingType.Always, false, devDept.Graphics.shadowType.Realistic, null, false, false, 0.3F, devDept.Graphics.realisticShadowQualityType.High);
            devDept.Graphics.BackgroundSettings backgroundSettings1 = new devDept.Graphics.BackgroundSettings(devDept.Graphics.backgroundStyleType.LinearGradient, System.Drawing.Color.White, System.Drawing.Color.White, System.Drawing.Color.White, 0.75D, null);
            devDept.Eyeshot.Camera camera1 = new devDept.Eyeshot.Camera(new devDept.Geometry.Point3D(0D, 0D, 50D), 600D, new devDept.Geometry.Quaternion(0.0868240888334652D, 0.150383733180435D, 0.492403876506104D, 0.852868531952443D), devDept.Graphics.projectionType.Perspective, 50D, 2D, false);
            devDept.Eyeshot.ZoomWindowToolBarButton zoomWindowToolBarButton1 = new devDept.Eyeshot.ZoomWindowToolBarButton("Zoom Window", devDept.Eyeshot.ToolBarButton.styleType.ToggleButton, true, true);
            devDept.Eyeshot.ZoomToolBarButton zoomToolBarButton1 = new devDept.Eyeshot.ZoomToolBarButton("Zoom", devDept.Eyeshot.ToolBarButton.styleType.ToggleButton, true, true);
            devDept.Eyeshot.PanToolBarButton panToolBarButton1 = new devDept.Eyeshot.PanToolBarButton("Pan", devDept.Eyeshot.ToolBarButton.styleType.ToggleButton, true, true);
            devDept.Eyeshot.RotateToolBarButton rotateToolBarButton1 = new devDept.Eyeshot.RotateToolBarButton("Rotate", devDept.Eyeshot.ToolBarButton.styleType.ToggleButton, true, true);
            devDept.Eyeshot.ZoomFitToolBarButton zoomFitToolBarButton1 = new devDept.Eyeshot.ZoomFitToolBarButton("Zoom Fit", devDept.Eyeshot.ToolBarButton.styleType.PushButton, true, true);
            devDept.Eyeshot.ToolBar toolBar1 = new devDept.Eyeshot.ToolBar(devDept.Eyeshot.ToolBar.positionType.HorizontalTopCenter, false, new devDept.Eyeshot.ToolBarButton[] {
            zoomWindowToolBarButton1,
            zoomToolBarButton1,
            panToolBarButton1,
            rotateToolBarButton1,
            zoomFitToolBarButton1});
            devDept.Eyeshot.Grid grid1 = new devDept.Eyeshot.Grid(new devDept.Geometry.Point3D(-100D, -100D, 0D), new devDept.Geometry.Point3D(100D, 100D, 0D), 5D, new devDept.Geometry.Plane(new devDept.Geometry.Point3D(0D, 0D, 0D), new devDept.Geometry.Vector3D(0D, 0D, 1D)), System.Drawing.Color.FromArgb(((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))), ((int) (((byte) (128))))), System.Drawing.Color.FromArgb(((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))), ((int) (((byte) (128))))), System.Drawing.Color.FromArgb(((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))), ((int) (((byte) (128))))), false, false, false, false, 10, 100, 5, System.Drawing.Color.FromArgb(((int) (((byte) (127)))), ((int) (((byte) (90)))), ((int) (((byte) (90)))), ((int) (((byte) (90))))), System.Drawing.Color.Transparent);
            devDept.Eyeshot.OriginSymbol originSymbol2 = new devDept.Eyeshot.OriginSymbol(10, devDept.Eyeshot.originSymbolStyleType.Ball, new System.Drawing.Font("Tahoma", 8.25F), System.Drawing.Color.Black, System.Drawing.Color.Red, System.Drawing.Color.Green, System.Drawing.Color.Blue, "Origin", "X", "Z", "Y", false);
            devDept.Eyeshot.RotateSettings rotateSettings1 = new devDept.Eyeshot.RotateSettings(new devDept.Eyeshot.MouseButton(devDept.Eyeshot.mouseButtonsZPR.Right, devDept.Eyeshot.modifierKeys.None), 10D, true, 1D, devDept.Eyeshot.rotationType.Trackball, devDept.Eyeshot.rotationCenterType.CursorLocation, new devDept.Geometry.Point3D(0D, 0D, 0D));
            devDept.Eyeshot.ZoomSettings zoomSettings1 = new devDept.Eyeshot.ZoomSettings(new devDept.Eyeshot.MouseButton(devDept.Eyeshot.mouseButtonsZPR.Middle, devDept.Eyeshot.modifierKeys.Shift), 25, true, devDept.Eyeshot.zoomStyleType.AtCursorLocation, false, 1D, System.Drawing.Color.DeepSkyBlue, devDept.Eyeshot.Camera.perspectiveFitType.Accurate, false, 10);
            devDept.Eyeshot.PanSettings panSettings1 = new devDept.Eyeshot.PanSettings(new devDept.Eyeshot.MouseButton(devDept.Eyeshot.mouseButtonsZPR.Middle, devDept.Eyeshot.modifierKeys.Ctrl), 25, true);
            devDept.Eyeshot.NavigationSettings navigationSettings1 = new devDept.Eyeshot.NavigationSettings(devDept.Eyeshot.Camera.navigationType.Examine, new devDept.Eyeshot.MouseButton(devDept.Eyeshot.mouseButtonsZPR.Left, devDept.Eyeshot.modifierKeys.None), new devDept.Geometry.Point3D(-1000D, -1000D, -1000D), new devDept.Geometry.Point3D(1000D, 1000D, 1000D), 8D, 50D, 50D);
            devDept.Eyeshot.CoordinateSystemIcon coordinateSystemIcon1 = new devDept.Eyeshot.CoordinateSystemIcon(new System.Drawing.Font("Tahoma", 8.25F), System.Drawing.Color.Black, System.Drawing.Color.FromArgb(((int) (((byte) (80)))), ((int) (((byte) (80)))), ((int) (((byte) (80))))), System.Drawing.Color.FromArgb(((int) (((byte) (80)))), ((int) (((byte) (80)))), ((int) (((byte) (80))))), System.Drawing.Color.OrangeRed, "Origin", "X", "Z", "Y", true, devDept.Eyeshot.coordinateSystemPositionType.BottomLeft, 37);
            devDept.Eyeshot.ViewCubeIcon viewCubeIcon1 = new devDept.Eyeshot.ViewCubeIcon(devDept.Eyeshot.coordinateSystemPositionType.TopRight, true, System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (69)))), ((int) (((byte) (0))))), true, 300, "FRONT", "BACK", "LEFT", "RIGHT", "TOP", "BOTTOM", System.Drawing.Color.FromArgb(((int) (((byte) (240)))), ((int) (((byte) (77)))), ((int) (((byte) (77)))), ((int) (((byte) (77))))), System.Drawing.Color.FromArgb(((int) (((byte) (240)))), ((int) (((byte) (77)))), ((int) (((byte) (77)))), ((int) (((byte) (77))))), System.Drawing.Color.FromArgb(((int) (((byte) (240)))), ((int) (((byte) (77)))), ((int) (((byte) (77)))), ((int) (((byte) (77))))), System.Drawing.Color.FromArgb(((int) (((byte) (240)))), ((int) (((byte) (77)))), ((int) (((byte) (77)))), ((int) (((byte) (77))))), System.Drawing.Color.FromArgb(((int) (((byte) (240)))), ((int) (((byte) (77)))), ((int) (((byte) (77)))), ((int) (((byte) (77))))), System.Drawing.Color.FromArgb(((int) (((byte) (240)))), ((int) (((byte) (77)))), ((int) (((byte) (77)))), ((int) (((byte) (77))))), 'S', 'N', 'W', 'E', true, ((System.Drawing.Font)(null)), System.Drawing.Color.White, System.Drawing.Color.Black, 120, true, true, null, null, null, null, null, null);
            devDept.Eyeshot.Viewport.SavedViewsManager savedViews1 = new devDept.Eyeshot.Viewport.SavedViewsManager(8);
            devDept.Eyeshot.Viewport viewport1 = new devDept.Eyeshot.Viewport(new System.Drawing.Point(0, 0), new System.Drawing.Size(300, 300), backgroundSettings1, camera1, toolBar1, new devDept.Eyeshot.Legend[0], devDept.Eyeshot.displayType.Rendered, true, false, false, false, new devDept.Eyeshot.Grid[] { grid1 }, originSymbol2, false, rotateSettings1, zoomSettings1, panSettings1, navigationSettings1, coordinateSystemIcon1, viewCubeIcon1, savedViews1, devDept.Eyeshot.viewType.Trimetric);
            this.view = new devDept.Eyeshot.ViewportLayout();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdRenderModeShaded = new System.Windows.Forms.ToolStripButton();
            this.cmdRenderModeHiddenLine = new System.Windows.Forms.ToolStripButton();
            this.cmdRenderModeDashedLine = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdView3D = new System.Windows.Forms.ToolStripButton();
            this.cmdViewFront = new System.Windows.Forms.ToolStripButton();
            this.cmdViewBack = new System.Windows.Forms.ToolStripButton();
            this.cmdViewTop = new System.Windows.Forms.ToolStripButton();
            this.cmdViewBottom = new System.Windows.Forms.ToolStripButton();
            this.cmdViewLeft = new System.Windows.Forms.ToolStripButton();
            this.cmdViewRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cmdViewGrid = new System.Windows.Forms.ToolStripButton();
            this.cmdViewPerspective = new System.Windows.Forms.ToolStripButton();
            this.cmdViewISO = new System.Windows.Forms.ToolStripButton();
            this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this.toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.AntiAliasing = true;
            this.view.AskForAntiAliasing = true;
            this.view.Cursor = System.Windows.Forms.Cursors.Default;
            this.view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view.LayoutMode = devDept.Eyeshot.viewportLayoutType.SingleViewport;
            this.view.Location = new System.Drawing.Point(0, 0);
            this.view.Name = "view";
            this.view.Rendered = displayModeSettingsRendered1;
            this.view.Renderer = devDept.Eyeshot.rendererType.OpenGL;
            this.view.ShowJoint = false;
            this.view.ShowLoad = false;
            this.view.Size = new System.Drawing.Size(710, 384);
            this.view.TabIndex = 2;
            this.view.Text = "viewportLayout1";
            this.toolTips.SetToolTipImage(this.view, null);
            this.view.ViewportBorder = new devDept.Eyeshot.BorderSettings(System.Drawing.Color.FromArgb(((int) (((byte) (130)))), ((int) (((byte) (130)))), ((int) (((byte) (130))))), 0, false);
            viewport1.CoordinateSystemIcon = coordinateSystemIcon1;
            this.view.Viewports.Add(viewport1);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdRenderModeShaded,
            this.cmdRenderModeHiddenLine,
            this.cmdRenderModeDashedLine,
            this.toolStripLabel1,
            this.cmdView3D,
            this.cmdViewFront,
            this.cmdViewBack,
            this.cmdViewTop,
            this.cmdViewBottom,
            this.cmdViewLeft,
            this.cmdViewRight,
            this.toolStripLabel2,
            this.cmdViewGrid,
            this.cmdViewPerspective,
            this.cmdViewISO});
            this.toolbar.Location = new System.Drawing.Point(710, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Plastic;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.ShowItemToolTips = false;
            this.toolbar.Size = new System.Drawing.Size(30, 384);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 1;
            this.toolbar.Text = "plasticToolStrip1";
            this.toolTips.SetToolTipImage(this.toolbar, null);
            // 
            // cmdRenderModeShaded
            // 
            this.cmdRenderModeShaded.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdRenderModeShaded.Image = global::ValriVik.Properties.Resources.RenderShaded;
            this.cmdRenderModeShaded.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRenderModeShaded.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRenderModeShaded.Name = "cmdRenderModeShaded";
            this.cmdRenderModeShaded.Size = new System.Drawing.Size(23, 20);
            this.cmdRenderModeShaded.Text = "toolStripButton1";
            this.toolTips.SetToolTipImage(this.cmdRenderModeShaded, null);
            this.cmdRenderModeShaded.Click += new System.EventHandler(this.cmdRenderModeShaded_Click);
            // 
            // cmdRenderModeHiddenLine
            // 
            this.cmdRenderModeHiddenLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdRenderModeHiddenLine.Image = global::ValriVik.Properties.Resources.RenderHiddenLine;
            this.cmdRenderModeHiddenLine.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRenderModeHiddenLine.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRenderModeHiddenLine.Name = "cmdRenderModeHiddenLine";
            this.cmdRenderModeHiddenLine.Size = new System.Drawing.Size(23, 20);
            this.cmdRenderModeHiddenLine.Text = "toolStripButton2";
            this.toolTips.SetToolTipImage(this.cmdRenderModeHiddenLine, null);
            this.cmdRenderModeHiddenLine.Click += new System.EventHandler(this.cmdRenderModeHiddenLine_Click);
            // 
            // cmdRenderModeDashedLine
            // 
            this.cmdRenderModeDashedLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdRenderModeDashedLine.Image = global::ValriVik.Properties.Resources.RenderDashedLine;
            this.cmdRenderModeDashedLine.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRenderModeDashedLine.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRenderModeDashedLine.Name = "cmdRenderModeDashedLine";
            this.cmdRenderModeDashedLine.Size = new System.Drawing.Size(23, 20);
            this.cmdRenderModeDashedLine.Text = "toolStripButton2";
            this.toolTips.SetToolTipImage(this.cmdRenderModeDashedLine, null);
            this.cmdRenderModeDashedLine.Click += new System.EventHandler(this.cmdRenderModeDashedLine_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(23, 17);
            this.toolStripLabel1.Text = "   ";
            this.toolTips.SetToolTipImage(this.toolStripLabel1, null);
            // 
            // cmdView3D
            // 
            this.cmdView3D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdView3D.Image = global::ValriVik.Properties.Resources.View3D;
            this.cmdView3D.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdView3D.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdView3D.Name = "cmdView3D";
            this.cmdView3D.Size = new System.Drawing.Size(23, 20);
            this.cmdView3D.Text = "toolStripButton1";
            this.toolTips.SetToolTipImage(this.cmdView3D, null);
            this.cmdView3D.Click += new System.EventHandler(this.cmdView3D_Click);
            // 
            // cmdViewFront
            // 
            this.cmdViewFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewFront.Image = global::ValriVik.Properties.Resources.ViewFront;
            this.cmdViewFront.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewFront.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewFront.Name = "cmdViewFront";
            this.cmdViewFront.Size = new System.Drawing.Size(23, 20);
            this.cmdViewFront.Text = "toolStripButton1";
            this.toolTips.SetToolTipImage(this.cmdViewFront, null);
            this.cmdViewFront.Click += new System.EventHandler(this.cmdViewFront_Click);
            // 
            // cmdViewBack
            // 
            this.cmdViewBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewBack.Image = global::ValriVik.Properties.Resources.ViewBack;
            this.cmdViewBack.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewBack.Name = "cmdViewBack";
            this.cmdViewBack.Size = new System.Drawing.Size(23, 20);
            this.cmdViewBack.Text = "toolStripButton1";
            this.toolTips.SetToolTipImage(this.cmdViewBack, null);
            this.cmdViewBack.Click += new System.EventHandler(this.cmdViewBack_Click);
            // 
            // cmdViewTop
            // 
            this.cmdViewTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewTop.Image = global::ValriVik.Properties.Resources.ViewTop;
            this.cmdViewTop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewTop.Name = "cmdViewTop";
            this.cmdViewTop.Size = new System.Drawing.Size(23, 20);
            this.cmdViewTop.Text = "toolStripButton1";
            this.toolTips.SetToolTipImage(this.cmdViewTop, null);
            this.cmdViewTop.Click += new System.EventHandler(this.cmdViewTop_Click);
            // 
            // cmdViewBottom
            // 
            this.cmdViewBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewBottom.Image = global::ValriVik.Properties.Resources.ViewBottom;
            this.cmdViewBottom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewBottom.Name = "cmdViewBottom";
            this.cmdViewBottom.Size = new System.Drawing.Size(23, 20);
            this.cmdViewBottom.Text = "toolStripButton1";
            this.toolTips.SetToolTipImage(this.cmdViewBottom, null);
            this.cmdViewBottom.Click += new System.EventHandler(this.cmdViewBottom_Click);
            // 
            // cmdViewLeft
            // 
            this.cmdViewLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewLeft.Image = global::ValriVik.Properties.Resources.ViewLeft;
            this.cmdViewLeft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewLeft.Name = "cmdViewLeft";
            this.cmdViewLeft.Size = new System.Drawing.Size(23, 20);
            this.cmdViewLeft.Text = "toolStripButton1";
            this.toolTips.SetToolTipImage(this.cmdViewLeft, null);
            this.cmdViewLeft.Click += new System.EventHandler(this.cmdViewLeft_Click);
            // 
            // cmdViewRight
            // 
            this.cmdViewRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewRight.Image = global::ValriVik.Properties.Resources.ViewRight;
            this.cmdViewRight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewRight.Name = "cmdViewRight";
            this.cmdViewRight.Size = new System.Drawing.Size(23, 20);
            this.cmdViewRight.Text = "toolStripButton1";
            this.toolTips.SetToolTipImage(this.cmdViewRight, null);
            this.cmdViewRight.Click += new System.EventHandler(this.cmdViewRight_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(23, 17);
            this.toolStripLabel2.Text = "   ";
            this.toolTips.SetToolTipImage(this.toolStripLabel2, null);
            // 
            // cmdViewGrid
            // 
            this.cmdViewGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewGrid.Image = global::ValriVik.Properties.Resources.ViewGrid;
            this.cmdViewGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewGrid.Name = "cmdViewGrid";
            this.cmdViewGrid.Size = new System.Drawing.Size(23, 20);
            this.cmdViewGrid.Text = "toolStripButton1";
            this.toolTips.SetToolTipImage(this.cmdViewGrid, null);
            this.cmdViewGrid.Click += new System.EventHandler(this.cmdViewGrid_Click);
            // 
            // cmdViewPerspective
            // 
            this.cmdViewPerspective.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewPerspective.Image = global::ValriVik.Properties.Resources.ViewPerspective;
            this.cmdViewPerspective.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewPerspective.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewPerspective.Name = "cmdViewPerspective";
            this.cmdViewPerspective.Size = new System.Drawing.Size(23, 20);
            this.cmdViewPerspective.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdViewPerspective, "Perspective View");
            this.toolTips.SetToolTipImage(this.cmdViewPerspective, null);
            this.cmdViewPerspective.Click += new System.EventHandler(this.cmdViewPerspective_Click);
            // 
            // cmdViewISO
            // 
            this.cmdViewISO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewISO.Image = global::ValriVik.Properties.Resources.ViewISO;
            this.cmdViewISO.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewISO.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewISO.Name = "cmdViewISO";
            this.cmdViewISO.Size = new System.Drawing.Size(23, 20);
            this.cmdViewISO.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdViewISO, "Isometric View");
            this.toolTips.SetToolTipImage(this.cmdViewISO, null);
            this.cmdViewISO.Click += new System.EventHandler(this.cmdViewISO_Click);
            // 
            // toolTips
            // 
            this.toolTips.InitialDelay = 1000;
            this.toolTips.ShowDelay = 10000;
            // 
            // ESViewport
            // 
            this.Controls.Add(this.view);
            this.Controls.Add(this.toolbar);
            this.Name = "ESViewport";
            this.Size = new System.Drawing.Size(740, 384);
            this.toolTips.SetToolTipImage(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public devDept.Eyeshot.ViewportLayout view;
        private System.Windows.Forms.ToolStripButton cmdViewFront;
        private System.Windows.Forms.ToolStripButton cmdViewBack;
        private System.Windows.Forms.ToolStripButton cmdViewTop;
        private System.Windows.Forms.ToolStripButton cmdViewBottom;
        private System.Windows.Forms.ToolStripButton cmdViewLeft;
        private System.Windows.Forms.ToolStripButton cmdViewRight;
        private System.Windows.Forms.ToolStripButton cmdView3D;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton cmdRenderModeShaded;
        private System.Windows.Forms.ToolStripButton cmdRenderModeHiddenLine;
        private System.Windows.Forms.ToolStripButton cmdRenderModeDashedLine;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton cmdViewGrid;
        private SYTAREX.UI.Popups.SuperTooltip toolTips;
        public SYTAREX.UI.ShowHelpDelegate ShowHelp;

        public event System.EventHandler<System.Exception> OnHandleException;
        public event System.EventHandler<(string message, System.Exception ex, bool showToUser, string debugData)> OnHandleException2;

        public MiraRa._3D.SceneBuilder3D SceneBuilder { get; set; }
        private System.Windows.Forms.ToolStripButton cmdViewPerspective;
        private System.Windows.Forms.ToolStripButton cmdViewISO;
    }
}
