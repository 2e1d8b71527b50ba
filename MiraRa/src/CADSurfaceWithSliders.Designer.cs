using SYTAREX.UI.Graphite;

namespace MiraRa
{
    partial class CADSurfaceWithSliders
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
        private void InitializeComponent()
        {
            esgGraphic esgGraphic1 = new esgGraphic();
            this.scaleScrollBarH1 = new SYTAREX.UI.Graphite.ScaleScrollBarH();
            this.scaleScrollBarV1 = new SYTAREX.UI.Graphite.ScaleScrollBarV();
            this.cadSurface1 = new MiraRa.CADSurface();
            this.SuspendLayout();
            // 
            // scaleScrollBarH1
            // 
            this.scaleScrollBarH1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scaleScrollBarH1.End = 60;
            this.scaleScrollBarH1.Length = 50;
            this.scaleScrollBarH1.Location = new System.Drawing.Point(25, 434);
            this.scaleScrollBarH1.Max = 100;
            this.scaleScrollBarH1.Min = 0;
            this.scaleScrollBarH1.Name = "scaleScrollBarH1";
            this.scaleScrollBarH1.Padding = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this.scaleScrollBarH1.Size = new System.Drawing.Size(430, 11);
            this.scaleScrollBarH1.Start = 10;
            this.scaleScrollBarH1.TabIndex = 1;
            this.scaleScrollBarH1.Text = "scaleScrollBarH1";
            this.scaleScrollBarH1.Changed += new SimpleEventHandler(this.scaleScrollBarH1_Changed);
            this.scaleScrollBarH1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.scaleScrollBarH1_MouseDoubleClick);
            // 
            // scaleScrollBarV1
            // 
            this.scaleScrollBarV1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scaleScrollBarV1.Length = 50;
            this.scaleScrollBarV1.Location = new System.Drawing.Point(455, 25);
            this.scaleScrollBarV1.Max = 100;
            this.scaleScrollBarV1.MaximumSize = new System.Drawing.Size(11, 1000);
            this.scaleScrollBarV1.MinimumSize = new System.Drawing.Size(11, 11);
            this.scaleScrollBarV1.Name = "scaleScrollBarV1";
            this.scaleScrollBarV1.Size = new System.Drawing.Size(11, 408);
            this.scaleScrollBarV1.Start = 10;
            this.scaleScrollBarV1.TabIndex = 2;
            this.scaleScrollBarV1.Text = "scaleScrollBarV1";
            this.scaleScrollBarV1.Changed += new SimpleEventHandler(this.scaleScrollBarV1_Changed);
            this.scaleScrollBarV1.Click += new System.EventHandler(this.scaleScrollBarV1_Click);
            this.scaleScrollBarV1.DoubleClick += new System.EventHandler(this.scaleScrollBarV1_DoubleClick);
            // 
            // cadSurface1
            // 
            this.cadSurface1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cadSurface1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.cadSurface1.BackColor = System.Drawing.Color.White;
            this.cadSurface1.CrosshairStyle = MiraRa.CrosshairStyles.Small;
            this.cadSurface1.Cursor = System.Windows.Forms.Cursors.SizeAll;
            esgGraphic1.AbsorbRay = false;
            esgGraphic1.Category = MiraRa.GeometryCategories.None;
            esgGraphic1.Color = System.Drawing.Color.Black;
            esgGraphic1.ContributesToExtents = true;
            esgGraphic1.Density = 0F;
            esgGraphic1.ExtrudeDepth = 0D;
            esgGraphic1.ExtrudeFrom = MiraRa.ExtrudeFromModes.Start;
            esgGraphic1.ExtrudeTransformMode = MiraRa.ExtrudeTransformMode.Sweep;
            esgGraphic1.ExtrudeZ = 0D;
            esgGraphic1.FillStyle = null;
            esgGraphic1.Hide3D = false;
            esgGraphic1.Hilighted = false;
            esgGraphic1.LineColor = System.Drawing.Color.Black;
            esgGraphic1.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            esgGraphic1.LineEndCap = System.Drawing.Drawing2D.LineCap.Flat;
            esgGraphic1.LineStartCap = System.Drawing.Drawing2D.LineCap.Flat;
            esgGraphic1.LineWidth = 1F;
            esgGraphic1.LockAspectRatio = true;
            esgGraphic1.MaterialName = "";
            esgGraphic1.Matrix3DTransform = null;
            esgGraphic1.Name = "";
            esgGraphic1.Reflective = false;
            esgGraphic1.Refractive = false;
            esgGraphic1.Tag = "";
            esgGraphic1.TagObject = null;
            esgGraphic1.UUID = "";
            esgGraphic1.Velocity = 0F;
            esgGraphic1.VelocityLong = 0F;
            esgGraphic1.VelocityShear = 0F;
            this.cadSurface1.DefaultGraphicProperties = esgGraphic1;
            this.cadSurface1.DrawBorder = true;
            this.cadSurface1.EditGeometryMenu = true;
            this.cadSurface1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cadSurface1.GridColor = System.Drawing.Color.LightGray;
            this.cadSurface1.GridX = 1F;
            this.cadSurface1.GridY = 1F;
            this.cadSurface1.LayerLocked = false;
            this.cadSurface1.Location = new System.Drawing.Point(0, 0);
            this.cadSurface1.MouseWheelMode = MiraRa.MouseZoomModes.CenterMouse;
            this.cadSurface1.Name = "cadSurface1";
            this.cadSurface1.Pad = 20;
            this.cadSurface1.RetainTool = false;
            this.cadSurface1.ScaleMode = SYTAREX.Services.UnitsSystems.Metric;
            this.cadSurface1.SelectionBox = false;
            this.cadSurface1.ShowAlignmentMarker = false;
            this.cadSurface1.ShowAnnotations = true;
            this.cadSurface1.ShowAxisLabels = true;
            this.cadSurface1.ShowCLI = false;
            this.cadSurface1.ShowCrossHair = false;
            this.cadSurface1.ShowGeometryInspector = false;
            this.cadSurface1.ShowGrid = false;
            this.cadSurface1.ShowGridAxis = false;
            this.cadSurface1.ShowImages = true;
            this.cadSurface1.ShowNextGenFeatures = false;
            this.cadSurface1.ShowRulerMarkers = true;
            this.cadSurface1.ShowRulers = true;
            this.cadSurface1.ShowToolbar = false;
            this.cadSurface1.ShowViewports = true;
            this.cadSurface1.Size = new System.Drawing.Size(455, 434);
            this.cadSurface1.SnapAlign = false;
            this.cadSurface1.SnapGrid = true;
            this.cadSurface1.SnapMidPoint = false;
            this.cadSurface1.SnapNearest = false;
            this.cadSurface1.SnapOrtho = false;
            this.cadSurface1.SnapPoint = false;
            this.cadSurface1.TabIndex = 0;
            // 
            // CADSurfaceWithSliders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.scaleScrollBarH1);
            this.Controls.Add(this.scaleScrollBarV1);
            this.Controls.Add(this.cadSurface1);
            this.Name = "CADSurfaceWithSliders";
            this.Size = new System.Drawing.Size(466, 445);
            this.ResumeLayout(false);

        }

        #endregion

        private CADSurface cadSurface1;
        private SYTAREX.UI.Graphite.ScaleScrollBarH scaleScrollBarH1;
        private SYTAREX.UI.Graphite.ScaleScrollBarV scaleScrollBarV1;
    }
}
