namespace ZennoRia
    {
    partial class BeamToolbar
        {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
            {
            if ( disposing && ( components != null ) )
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
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.cmdBeamsetVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdVelocityShear = new System.Windows.Forms.ToolStripButton();
            this.cmdVelocityCompression = new System.Windows.Forms.ToolStripButton();
            this.cmdShowGate = new System.Windows.Forms.ToolStripButton();
            this.cmdShowNearField = new System.Windows.Forms.ToolStripButton();
            this.cmdHalfSkips = new System.Windows.Forms.ToolStripDropDownButton();
            this.sep1 = new System.Windows.Forms.ToolStripSeparator();
            this.sep2 = new System.Windows.Forms.ToolStripSeparator();
            this.sep3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdFocusType = new System.Windows.Forms.ToolStripDropDownButton();
            this.sep4 = new System.Windows.Forms.ToolStripSeparator();
            this.sepSpread = new System.Windows.Forms.ToolStripSeparator();
            this.sep6 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdShowBeamSpread = new System.Windows.Forms.ToolStripButton();
            this.cmdCatch = new System.Windows.Forms.ToolStripButton();
            this.cmdShowDimVPath = new System.Windows.Forms.ToolStripButton();
            this.cmdShowWeldRefAngle = new System.Windows.Forms.ToolStripButton();
            this.cmdShowDimBeamExitWeld = new System.Windows.Forms.ToolStripButton();
            this.cmdShowDimBeamExitWedge = new System.Windows.Forms.ToolStripButton();
            this.cmdShowDimSurfaceDistance = new System.Windows.Forms.ToolStripButton();
            this.sepRef = new System.Windows.Forms.ToolStripSeparator();
            this.cmdReflectWeld = new System.Windows.Forms.ToolStripButton();
            this.SuspendLayout();
            // 
            // toolTips
            // 
            this.toolTips.InitialDelay = 1000;
            this.toolTips.ShowDelay = 10000;
            // 
            // cmdBeamsetVisible
            // 
            this.cmdBeamsetVisible.CheckOnClick = true;
            this.cmdBeamsetVisible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdBeamsetVisible.Image = global::ZennoRia.Properties.Resources.BeamsetVisible;
            this.cmdBeamsetVisible.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamsetVisible.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdBeamsetVisible.Name = "cmdBeamsetVisible";
            this.cmdBeamsetVisible.Size = new System.Drawing.Size(23, 20);
            this.cmdBeamsetVisible.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdBeamsetVisible, "$1021 Toggle beamset visibility");
            this.toolTips.SetToolTipImage(this.cmdBeamsetVisible, null);
            this.cmdBeamsetVisible.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdVelocityShear
            // 
            this.cmdVelocityShear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdVelocityShear.Image = global::ZennoRia.Properties.Resources.VelocityShear;
            this.cmdVelocityShear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdVelocityShear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdVelocityShear.Name = "cmdVelocityShear";
            this.cmdVelocityShear.Size = new System.Drawing.Size(23, 20);
            this.cmdVelocityShear.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdVelocityShear, "$1199 Use piece shear velocity");
            this.toolTips.SetToolTipImage(this.cmdVelocityShear, global::ZennoRia.Properties.Resources.TipVelocitySheer);
            this.cmdVelocityShear.Click += new System.EventHandler(this.cmdVelocityShear_Click);
            // 
            // cmdVelocityCompression
            // 
            this.cmdVelocityCompression.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdVelocityCompression.Image = global::ZennoRia.Properties.Resources.VelocityCompression;
            this.cmdVelocityCompression.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdVelocityCompression.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdVelocityCompression.Name = "cmdVelocityCompression";
            this.cmdVelocityCompression.Size = new System.Drawing.Size(23, 20);
            this.cmdVelocityCompression.Text = "toolStripButton3";
            this.toolTips.SetToolTip(this.cmdVelocityCompression, "$1200 Use piece compression velocity");
            this.toolTips.SetToolTipImage(this.cmdVelocityCompression, global::ZennoRia.Properties.Resources.TipVelocityCompression);
            this.cmdVelocityCompression.Click += new System.EventHandler(this.cmdVelocityCompression_Click);
            // 
            // cmdShowGate
            // 
            this.cmdShowGate.CheckOnClick = true;
            this.cmdShowGate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowGate.Image = global::ZennoRia.Properties.Resources.Gate;
            this.cmdShowGate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowGate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowGate.Name = "cmdShowGate";
            this.cmdShowGate.Size = new System.Drawing.Size(23, 20);
            this.cmdShowGate.Text = "toolStripButton5";
            this.toolTips.SetToolTip(this.cmdShowGate, "$1337 Display Gate");
            this.toolTips.SetToolTipImage(this.cmdShowGate, global::ZennoRia.Properties.Resources.TipGate);
            this.cmdShowGate.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowNearField
            // 
            this.cmdShowNearField.CheckOnClick = true;
            this.cmdShowNearField.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowNearField.Image = global::ZennoRia.Properties.Resources.NearField;
            this.cmdShowNearField.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowNearField.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowNearField.Name = "cmdShowNearField";
            this.cmdShowNearField.Size = new System.Drawing.Size(23, 20);
            this.cmdShowNearField.Text = "toolStripButton6";
            this.toolTips.SetToolTip(this.cmdShowNearField, "$1232 Display beam nearfield");
            this.toolTips.SetToolTipImage(this.cmdShowNearField, global::ZennoRia.Properties.Resources.TipNearField);
            this.cmdShowNearField.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdHalfSkips
            // 
            this.cmdHalfSkips.Image = global::ZennoRia.Properties.Resources.HalfSkip;
            this.cmdHalfSkips.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHalfSkips.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdHalfSkips.Name = "cmdHalfSkips";
            this.cmdHalfSkips.Size = new System.Drawing.Size(43, 20);
            this.cmdHalfSkips.Text = "1";
            this.toolTips.SetToolTip(this.cmdHalfSkips, "$1022 Number of Beam Skips");
            this.toolTips.SetToolTipImage(this.cmdHalfSkips, global::ZennoRia.Properties.Resources.TipRefSkips);
            // 
            // sep1
            // 
            this.sep1.Name = "sep1";
            this.sep1.Size = new System.Drawing.Size(6, 23);
            this.toolTips.SetToolTipImage(this.sep1, null);
            // 
            // sep2
            // 
            this.sep2.Name = "sep2";
            this.sep2.Size = new System.Drawing.Size(6, 23);
            this.toolTips.SetToolTipImage(this.sep2, null);
            // 
            // sep3
            // 
            this.sep3.Name = "sep3";
            this.sep3.Size = new System.Drawing.Size(6, 23);
            this.toolTips.SetToolTipImage(this.sep3, null);
            // 
            // cmdFocusType
            // 
            this.cmdFocusType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdFocusType.Image = global::ZennoRia.Properties.Resources.FocusH;
            this.cmdFocusType.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFocusType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFocusType.Name = "cmdFocusType";
            this.cmdFocusType.Size = new System.Drawing.Size(51, 20);
            this.cmdFocusType.Text = "toolStripDropDownButton1";
            this.toolTips.SetToolTip(this.cmdFocusType, "$1336 BeamFocus");
            this.toolTips.SetToolTipImage(this.cmdFocusType, null);
            // 
            // sep4
            // 
            this.sep4.Name = "sep4";
            this.sep4.Size = new System.Drawing.Size(6, 23);
            this.toolTips.SetToolTipImage(this.sep4, null);
            // 
            // sepSpread
            // 
            this.sepSpread.Name = "sepSpread";
            this.sepSpread.Size = new System.Drawing.Size(6, 23);
            this.toolTips.SetToolTipImage(this.sepSpread, null);
            // 
            // sep6
            // 
            this.sep6.Name = "sep6";
            this.sep6.Size = new System.Drawing.Size(6, 23);
            this.toolTips.SetToolTipImage(this.sep6, null);
            // 
            // cmdShowBeamSpread
            // 
            this.cmdShowBeamSpread.CheckOnClick = true;
            this.cmdShowBeamSpread.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowBeamSpread.Image = global::ZennoRia.Properties.Resources.BeamSpread;
            this.cmdShowBeamSpread.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowBeamSpread.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowBeamSpread.Name = "cmdShowBeamSpread";
            this.cmdShowBeamSpread.Size = new System.Drawing.Size(23, 20);
            this.cmdShowBeamSpread.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdShowBeamSpread, "$1233 Display beam spread");
            this.toolTips.SetToolTipImage(this.cmdShowBeamSpread, global::ZennoRia.Properties.Resources.TipBeamSpread);
            this.cmdShowBeamSpread.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdCatch
            // 
            this.cmdCatch.CheckOnClick = true;
            this.cmdCatch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCatch.Image = global::ZennoRia.Properties.Resources.BeamCatch;
            this.cmdCatch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCatch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCatch.Name = "cmdCatch";
            this.cmdCatch.Size = new System.Drawing.Size(23, 20);
            this.cmdCatch.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdCatch, "$1378 Pitch Catch");
            this.toolTips.SetToolTipImage(this.cmdCatch, global::ZennoRia.Properties.Resources.TipPitchCatch);
            this.cmdCatch.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowDimVPath
            // 
            this.cmdShowDimVPath.CheckOnClick = true;
            this.cmdShowDimVPath.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowDimVPath.Image = global::ZennoRia.Properties.Resources.DimV;
            this.cmdShowDimVPath.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowDimVPath.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowDimVPath.Name = "cmdShowDimVPath";
            this.cmdShowDimVPath.Size = new System.Drawing.Size(23, 20);
            this.cmdShowDimVPath.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdShowDimVPath, "$1025 Show VPath");
            this.toolTips.SetToolTipImage(this.cmdShowDimVPath, global::ZennoRia.Properties.Resources.TipRefVPath);
            this.cmdShowDimVPath.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowWeldRefAngle
            // 
            this.cmdShowWeldRefAngle.CheckOnClick = true;
            this.cmdShowWeldRefAngle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowWeldRefAngle.Image = global::ZennoRia.Properties.Resources.WeldRefAngle;
            this.cmdShowWeldRefAngle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowWeldRefAngle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowWeldRefAngle.Name = "cmdShowWeldRefAngle";
            this.cmdShowWeldRefAngle.Size = new System.Drawing.Size(23, 20);
            this.cmdShowWeldRefAngle.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdShowWeldRefAngle, "$1134 Display Weld Angle");
            this.toolTips.SetToolTipImage(this.cmdShowWeldRefAngle, global::ZennoRia.Properties.Resources.TipRefWeldAngle);
            this.cmdShowWeldRefAngle.Visible = false;
            this.cmdShowWeldRefAngle.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowDimBeamExitWeld
            // 
            this.cmdShowDimBeamExitWeld.CheckOnClick = true;
            this.cmdShowDimBeamExitWeld.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowDimBeamExitWeld.Image = global::ZennoRia.Properties.Resources.DimBeamExit;
            this.cmdShowDimBeamExitWeld.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowDimBeamExitWeld.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowDimBeamExitWeld.Name = "cmdShowDimBeamExitWeld";
            this.cmdShowDimBeamExitWeld.Size = new System.Drawing.Size(23, 20);
            this.cmdShowDimBeamExitWeld.Text = "toolStripButton3";
            this.toolTips.SetToolTip(this.cmdShowDimBeamExitWeld, "$1173 Display Beam Exit to Weld");
            this.toolTips.SetToolTipImage(this.cmdShowDimBeamExitWeld, global::ZennoRia.Properties.Resources.TipRefExitWeld);
            this.cmdShowDimBeamExitWeld.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowDimBeamExitWedge
            // 
            this.cmdShowDimBeamExitWedge.CheckOnClick = true;
            this.cmdShowDimBeamExitWedge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowDimBeamExitWedge.Image = global::ZennoRia.Properties.Resources.DimBeamInWedge;
            this.cmdShowDimBeamExitWedge.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowDimBeamExitWedge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowDimBeamExitWedge.Name = "cmdShowDimBeamExitWedge";
            this.cmdShowDimBeamExitWedge.Size = new System.Drawing.Size(23, 20);
            this.cmdShowDimBeamExitWedge.Text = "toolStripButton4";
            this.toolTips.SetToolTip(this.cmdShowDimBeamExitWedge, "$1153 Display Beam Exit to Front Face");
            this.toolTips.SetToolTipImage(this.cmdShowDimBeamExitWedge, global::ZennoRia.Properties.Resources.TipRefWedgeExit);
            this.cmdShowDimBeamExitWedge.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // cmdShowDimSurfaceDistance
            // 
            this.cmdShowDimSurfaceDistance.CheckOnClick = true;
            this.cmdShowDimSurfaceDistance.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowDimSurfaceDistance.Image = global::ZennoRia.Properties.Resources.DimSurface;
            this.cmdShowDimSurfaceDistance.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowDimSurfaceDistance.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowDimSurfaceDistance.Name = "cmdShowDimSurfaceDistance";
            this.cmdShowDimSurfaceDistance.Size = new System.Drawing.Size(23, 20);
            this.cmdShowDimSurfaceDistance.Text = "toolStripButton5";
            this.toolTips.SetToolTip(this.cmdShowDimSurfaceDistance, "$1024 Display Surface Distance Dimension");
            this.toolTips.SetToolTipImage(this.cmdShowDimSurfaceDistance, global::ZennoRia.Properties.Resources.TipRefSurfaceDistance);
            this.cmdShowDimSurfaceDistance.Visible = false;
            this.cmdShowDimSurfaceDistance.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // sepRef
            // 
            this.sepRef.Name = "sepRef";
            this.sepRef.Size = new System.Drawing.Size(6, 23);
            this.toolTips.SetToolTipImage(this.sepRef, null);
            // 
            // cmdReflectWeld
            // 
            this.cmdReflectWeld.CheckOnClick = true;
            this.cmdReflectWeld.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdReflectWeld.Image = global::ZennoRia.Properties.Resources.BeamReflectWeld;
            this.cmdReflectWeld.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdReflectWeld.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdReflectWeld.Name = "cmdReflectWeld";
            this.cmdReflectWeld.Size = new System.Drawing.Size(23, 20);
            this.cmdReflectWeld.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdReflectWeld, "$1379 Reflect Off Weld");
            this.toolTips.SetToolTipImage(this.cmdReflectWeld, null);
            this.cmdReflectWeld.Click += new System.EventHandler(this.ParameterChanged);
            // 
            // BeamToolbar
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdBeamsetVisible,
            this.sep1,
            this.cmdHalfSkips,
            this.sep2,
            this.cmdVelocityShear,
            this.cmdVelocityCompression,
            this.sep3,
            this.cmdFocusType,
            this.sep4,
            this.cmdShowGate,
            this.sepSpread,
            this.cmdShowNearField,
            this.cmdShowBeamSpread,
            this.sep6,
            this.cmdShowDimSurfaceDistance,
            this.cmdShowDimVPath,
            this.cmdShowDimBeamExitWedge,
            this.cmdShowWeldRefAngle,
            this.cmdShowDimBeamExitWeld,
            this.sepRef,
            this.cmdCatch,
            this.cmdReflectWeld});
            this.ShowItemToolTips = false;
            this.Size = new System.Drawing.Size(1242, 28);
            this.toolTips.SetToolTipImage(this, null);
            this.ResumeLayout(false);

            }

        #endregion
        private System.Windows.Forms.ToolStripButton cmdBeamsetVisible;
        private SYTAREX.UI.Popups.SuperTooltip toolTips;
        private System.Windows.Forms.ToolStripButton cmdVelocityShear;
        private System.Windows.Forms.ToolStripButton cmdVelocityCompression;
        private System.Windows.Forms.ToolStripButton cmdShowGate;
        private System.Windows.Forms.ToolStripButton cmdShowNearField;
        private System.Windows.Forms.ToolStripDropDownButton cmdHalfSkips;
        private System.Windows.Forms.ToolStripSeparator sep1;
        private System.Windows.Forms.ToolStripSeparator sep2;
        private System.Windows.Forms.ToolStripSeparator sep3;
        private System.Windows.Forms.ToolStripDropDownButton cmdFocusType;
        private System.Windows.Forms.ToolStripSeparator sep4;
        private System.Windows.Forms.ToolStripSeparator sepSpread;
        private System.Windows.Forms.ToolStripSeparator sep6;
        private System.Windows.Forms.ToolStripButton cmdShowBeamSpread;
        private System.Windows.Forms.ToolStripButton cmdCatch;
        private System.Windows.Forms.ToolStripButton cmdShowDimVPath;
        private System.Windows.Forms.ToolStripButton cmdShowWeldRefAngle;
        private System.Windows.Forms.ToolStripButton cmdShowDimBeamExitWeld;
        private System.Windows.Forms.ToolStripButton cmdShowDimBeamExitWedge;
        private System.Windows.Forms.ToolStripButton cmdShowDimSurfaceDistance;
        private System.Windows.Forms.ToolStripSeparator sepRef;
        private System.Windows.Forms.ToolStripButton cmdReflectWeld;
        }
    }
