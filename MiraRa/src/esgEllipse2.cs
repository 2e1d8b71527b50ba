/*
 * Draws an ellipse inscribed in the rotated rectangle inherited from esgRectangle2, which is
 * defined by Start, Length, _Height and Angle. It also converts that ellipse into an Ellipse2D for
 * geometry queries, a scaled sphere mesh for the 3D scene, and a closed composite polygon made of
 * two arc spans. All state lives in the base class, and the constructors only forward to it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using MathUtils;
using MathUtils.Geometry.Primitives;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

using MiraRa._3D;

namespace MiraRa
{
	public class esgEllipse2 : esgRectangle2
	{

		#region Constructors
		public esgEllipse2() { }

        public esgEllipse2(Color Color, float Weight, double StartX,double StartY,double EndX,double EndY, double Height = 0) : base(Color,Weight,  StartX,  StartY, EndX, EndY, Height) { }
		
        public esgEllipse2(double StartX, double StartY, double EndX, double EndY, double Height = 0) : base(StartX, StartY, EndX, EndY, Height) { }

        public esgEllipse2(esgPoint Start, esgPoint End, double Height = 0) : base(Start, End, Height) { }

        public esgEllipse2(Color Color, float Weight, esgPoint Start, esgPoint End, double Height = 0) : base(Color,Weight,Start,End, Height) { }

		public esgEllipse2(System.Drawing.RectangleF rect) : base(rect) {}

        public esgEllipse2(esgRectangle objRectangle) : base(objRectangle) { }

		public esgEllipse2(Ellipse2D ellipse) : base(ellipse.RectangleRegion) { }

		#endregion

		#region Copy

		/// <summary>
		/// Copies everything into a new instance through the base Copy.
		/// </summary>
		public override esgGraphic Clone()
        {
            esgEllipse2 CloneMe = new esgEllipse2();
            CloneMe.Copy(this);
            return CloneMe;
        }
        public void Copy(esgEllipse2 Source)
        {
            base.Copy(Source);
        }

        #endregion

        #region Draw

        /// <summary>
        /// Rotates the world-to-view matrix about Start by Angle and draws an axis-aligned ellipse
        /// box in world units, so GDI+ applies both the rotation and the view mapping. The rotation
        /// is built as translate(-Start), rotate, translate(Start) and is prepended so it acts on
        /// world points before the view transform.
        /// </summary>
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            Matrix SaveMatrix = dc.Transform;
            try
            {
                Matrix2 WorldTransMinorGrid = Surface.GetTransWorldToView();
                Matrix2 WorldTransMinorGridInverse = WorldTransMinorGrid.CloneInverse();
                // The box is Length wide and _Height tall, with its corner at the point projected
                // _Height/2 from Start at 90 degrees.
                var bl = Start.Project(_Height / 2, 90, PointTypes.Vertex);
                var rect = new System.Drawing.RectangleF((float)bl.X, (float)bl.Y, (float)Length, (float)_Height);

                Matrix2 needRotate = new Matrix2();
                needRotate.Translate(-Start.X, -Start.Y, MatrixOrder.Append);
                needRotate.Rotate(Angle, MatrixOrder.Append);
                needRotate.Translate(Start.X, Start.Y, MatrixOrder.Append);
                WorldTransMinorGrid.Multiply(needRotate, MatrixOrder.Prepend);
                
                dc.Transform = WorldTransMinorGrid.CopyFromMe();
                // Order is highlight, then fill, then outline, so the outline stays on top.
                if (_Hilighted)
                    dc.DrawEllipse(HilightPen, rect);
                if (FillStyle != null)
                    dc.FillEllipse(FillStyle, rect);
                dc.DrawEllipse(LineStyle, rect);
            }
            finally
            {
                // Restoring the transform in finally leaves the Graphics transform unchanged for
                // later drawing even if drawing throws.
                dc.Transform = SaveMatrix;
            }
        }

        #endregion

        #region 3D

        /// <summary>
        /// Scales a unit sphere to half the width, half the extrude depth and half the height,
        /// turns it about the Y axis by -Angle in radians, and moves it to the center. The center
        /// is passed as (X, Z, Y) because the mesh's Y axis carries the extrude depth.
        /// </summary>
        public Mesh GetMesh(SceneBuilder3D b, int slices = 16, int stacks = 16)
        {

            
            var center = Center;
            center.Z = b.GetExtrudeMiddle(this);

            Mesh mesh = Mesh.CreateSphere(1, slices, stacks);
            mesh.Scale(Width / 2, b.GetExtrudeDepth(this) /2, Height / 2);
            mesh.Rotate(MathUtils.Angles.Radians(-Angle), devDept.Geometry.Vector3D.AxisY);

            devDept.Geometry.Vector3D net = new devDept.Geometry.Vector3D(center.X, center.Z, center.Y);
            b.PerformTranslate(mesh, net);

            mesh.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byLayer;
            mesh.Color = Color;

            return mesh;
        }

        #endregion

        #region Overrides

        public override string GeometryTypeName { get { return "Ellipse2"; } }

        /// <summary>
        /// A new Ellipse2D is built from the rectangle on each call, so it follows the current
        /// geometry.
        /// </summary>
        public Ellipse2D GetEllipse2D()
        {
            return new Ellipse2D(GetRectangle2D());
        }

        public override MathUtils.Geometry.ICurve2D GetCurve2D()
        {
            return GetEllipse2D();
        }

        /// <summary>
        /// OriginEllipse is from 0,0 going counter clockwise, top to bottom
        /// </summary>
        public Transformation2D ToOriginEllipse()
        {
            return GetEllipse2D().ToOriginEllipse;
        }

        /// <summary>
        /// OriginEllipse is from 0,0 going counter clockwise, top to bottom
        /// Y is what is earlier defined as Z
        /// </summary>
        public Transformation2D FromOriginEllipse()
        {
            return GetEllipse2D().FromOriginEllipse;
        }

        #endregion

        /// <summary>
        /// Adds left, top, right and bottom, with top and bottom marked Arc, and ClosePolygon then
        /// repeats the left point. The result is two three-point arc spans, left-top-right and
        /// right-bottom-left.
        /// </summary>
        public override esgCompositPolygon GetCompositePolygon()
        {
            esgCompositPolygon ReturnValue = new esgCompositPolygon();
            ReturnValue.CopyEsgGraphicClassProperties(this);
            ReturnValue.Points.Add(CenterLeft);

            var pTop = TopCenter;
            pTop.PointType = PointTypes.Arc;
            ReturnValue.Points.Add(pTop);
            ReturnValue.Points.Add(CenterRight);
            
            var pBottom = BottomCenter;
            pBottom.PointType = PointTypes.Arc;
            ReturnValue.Points.Add(pBottom);
            ReturnValue.ClosePolygon();
            return ReturnValue;
        }

        /// <summary>
        /// Returns the same closed polygon.
        /// </summary>
        public override esgCompositPolyline GetCompositePolyline()
        {
            return GetCompositePolygon();
        }
    }//End Class

   
}
