/*
 * Base for graphics whose geometric edits all reduce to a single affine transform. Subclasses
 * supply Transform, GetCenter and GetWorldGraphicsPath. Flips, scaling, moves, rotations, matrix
 * transforms and Center assignment each build a Transformation2D and pass it to Transform, and the
 * hit-testing region is derived from the world path.
 */
using devDept.Eyeshot;
using devDept.Geometry;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MiraRa
{
    public abstract class esgGraphic2 : esgGraphic
    {
        public abstract void Transform(MathUtils.Transformation2D xform);
        public abstract esgPoint GetCenter();
        public abstract GraphicsPath GetWorldGraphicsPath();

        public override void FlipH(esgPoint Center)
        {
            Transform(MathUtils.Transformation2D.FlipX(Center.X));
        }

        public override void FlipV(esgPoint Center)
        {
            Transform(MathUtils.Transformation2D.FlipY(Center.Y));
        }

        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            Transform(MathUtils.Transformation2D.Scale(ScaleX, ScaleY, RefPoint.X, RefPoint.Y));
        
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
        {
           Transform(MathUtils.Transformation2D.Translation(deltaX, deltaY));
        }

        public override void Rotate(esgPoint RefPoint, double Degrees, MathUtils.ArcDirections Direction)
        {
            // Clockwise is expressed by negating Degrees before building the rotation about
            // RefPoint.
            if (Direction == MathUtils.ArcDirections.Clockwise)
                Transform(MathUtils.Transformation2D.Rotation_deg(-Degrees, RefPoint.X, RefPoint.Y));
            else
                Transform(MathUtils.Transformation2D.Rotation_deg(Degrees, RefPoint.X, RefPoint.Y));
        }

        public override void Transform(Matrix2 m)
        {
            Transform(MathUtils.Transformation2D.From6ColumnElements(m.Elements));
        }

        public override esgPoint Center
        {
            get => GetCenter();
            set
            {
                var c = GetCenter();
                // Setting Center translates the whole shape by the offset from the current center;
                // an equal center does nothing.
                if (c == value) return;

                var dist = value - c;

                MathUtils.Transformation2D Tr = MathUtils.Transformation2D.Translation(dist.X, dist.Y);
                Transform(Tr);
            }
        }

        /// <summary>
        /// The world path is converted to view coordinates; unfilled shapes are widened by AreaPen
        /// so clicks near the outline count. An exception from Widen is swallowed, and the
        /// unwidened path is used instead.
        /// </summary>
        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
            AreaPath = GetWorldGraphicsPath();
            AreaPath.Transform(Surface.GetTransWorldToView().CopyFromMe());

            if (this.FillStyle == null)
                try
                {
                    AreaPath.Widen(AreaPen);
                }
                catch { };

            AreaRegion = new Region(AreaPath);
        }
    }
}
