/*
 * Represents an indication as an ellipse filled with a color taken from its amplitude, with a
 * centered, outlined text label. When the shape has a 3D ellipsoid primitive, it also supplies a
 * scaled sphere mesh for ray tracing. Every constructor ends in Setup, which marks the shape
 * reflective and hooks getraytraceable in as the ray-trace source, so clones made through the
 * parameterless constructor get the same hook. Draw paints in two passes: first the ellipse under
 * a world-to-view transform that is always restored, then the label in view pixels around the
 * projected center. Persistence adds only Amplitude to what the base class writes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;

using SYTAREX;
using MathUtils;
using devDept.Graphics;
using devDept.Geometry;
using SYTAREX.Services;
using TelmeTra;

using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using MiraRa._3D.RayTracing;
using MiraRa.Primitives;
using MiraRa._3D;

namespace MiraRa
{
    public class esgIndication : esgEllipse
    {
        // Fields
        private float _amplitude;
        private string _text;
        private float _scale = 1;

        public esgIndication()
        {
            this._amplitude = 0;
            Setup();
        }

        public esgIndication(float Amplitude, double StartX, double StartY, double EndX, double EndY) : base(StartX, StartY, EndX, EndY)
        {
            this._amplitude = Amplitude;
            Setup();
        }

        public esgIndication(double StartX, double StartY, double EndX, double EndY) : base(StartX, StartY, EndX, EndY)
        {
            Setup();
        }

        public esgIndication(esgPoint Start, esgPoint End) : base(Start, End)
        {
            Setup();
        }

        public esgIndication(float Amplitude, esgPoint Start, esgPoint End) : base(Start, End)
        {
            this._amplitude = Amplitude;
            Setup();
        }

        /// <summary>
        /// Start becomes the top-left corner and End the bottom-right, with Y growing upward:
        /// Center (5,5) and Radius 2 give Start (3,7) and End (7,3).
        /// </summary>
        public esgIndication(esgPoint Center, float Radius) // using a point as the center and a radius to define Start END
        {
            this.Start.X = Center.X - Radius;
            this.Start.Y = Center.Y + Radius;

            this.End.X = Center.X + Radius;
            this.End.Y = Center.Y - Radius;
            Setup();
        }

        /// <summary>
        /// Same corner layout with separate half-widths: Center (0,0), RadiusX 4 and RadiusY 1 give
        /// Start (-4,1) and End (4,-1).
        /// </summary>
        public esgIndication(esgPoint Center, float RadiusX, float RadiusY) // using a point as the center and a radius to define Start END
        {
            this.Start.X = Center.X - RadiusX;
            this.Start.Y = Center.Y + RadiusY;

            this.End.X = Center.X + RadiusX;
            this.End.Y = Center.Y - RadiusY;
            Setup();
        }

        /// <summary>
        /// Yields one mesh face when the primitive is an esg3DEllipsoid, and nothing for any other
        /// primitive.
        /// </summary>
        private IEnumerable<IRayTraceable> getraytraceable(SceneBuilder3D b)
        {
            if (this.Primative is esg3DEllipsoid sphere)
            {

                // A unit-radius sphere is scaled by half the width, length and height, so its
                // diameters match the ellipsoid's extents.
                devDept.Eyeshot.Entities.Mesh newMesh = Mesh.CreateSphere(1, 16, 16);
                newMesh.Scale(sphere.Width / 2, sphere.Length / 2, sphere.Height / 2);

                // The Y and Z components are swapped here: the ellipsoid's Z becomes the
                // translation's Y, and its Y becomes Z.
                var tran = new devDept.Geometry.Vector3D(sphere.Center.X, sphere.Center.Z, sphere.Center.Y);
                b.PerformTranslate(newMesh, tran);

                yield return new MeshWrapperFace(newMesh, this);
            }
            yield break;
        }

        private void Setup()
        {
            this.Reflective = true;
            this.GetRayTraceable = getraytraceable;
        }

        public override esgGraphic Clone()
        {
            // The parameterless constructor runs Setup, and Copy then overwrites amplitude, scale,
            // text and the base state.
            esgIndication NewObject = new esgIndication();
            NewObject.Copy(this);
            return NewObject;
        }

        public void Copy(esgIndication Source)
        {
            this._amplitude = Source.Amplitude;
            this._scale = Source.Scale;
            this._text = Source.Text;
            base.Copy(Source);
        }

        // Properties (Public)
        public float Amplitude
        {
            set
            {
                this._amplitude = value;
            }
            get
            {
                return this._amplitude;
            }
        }

        public override string GeometryTypeName
        {
            get
            {
                return "Indication";
            }
        }

        public float Scale
        {
            get { return this._scale; }
            set { this._scale = value; }
        }

        public string Text
        {
            get { return this._text; }
            set { this._text = value; }
        }

        public Color Color
        {
            // Amplitude is clamped to the palette maximum before the lookup; with a maximum of
            // 100, an amplitude of 150 is shown in the color for 100.
            get { return ESPaletteService.ValueColor(System.Math.Min(this.Amplitude, ESPaletteService.Palette.MaxValue)); }
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // A new brush is created on every draw, so the fill always follows the current
            // Amplitude.
            this.FillStyle = new SolidBrush(this.Color);

            ViewRectangle(Surface);
            // The caller's transform is saved so the finally block can put it back even if drawing
            // throws.
            var lastTransform = dc.Transform;
            try
            {

                var TransWorldToView = Surface.GetTransWorldToView();
                var TransViewToWorld = TransWorldToView.CloneInverse();

                esgPoint TopLeft = this.TopLeft;
                esgPoint BottomRight = this.BottomRight;

                float ptSizeX = (float)(BottomRight.X - TopLeft.X);
                float ptSizeY = (float)(TopLeft.Y - BottomRight.Y);
                var cnt = this.Center;

                // The rectangle is in world units, with its Y at the bottom edge. TopLeft (0,10)
                // and BottomRight (20,0) give ptSizeX 20, ptSizeY 10 and the rectangle (0, 0, 20,
                // 10); the world-to-view transform set next maps it to the screen.
                System.Drawing.RectangleF rect = new RectangleF((float)TopLeft.X, (float)TopLeft.Y - ptSizeY, ptSizeX, ptSizeY);

                dc.Transform = TransWorldToView.CopyFromMe();
                if (this._Hilighted)
                {
                    // The highlight outline is drawn first, and the fill is painted over it.
                    dc.DrawEllipse(this.HilightPenForTransform(TransWorldToView), rect);
                }
                if (this.FillStyle != null)
                {
                    dc.FillEllipse(FillStyle, rect);
                }
            }
            finally
            {
                dc.Transform = lastTransform;
            }


            // The label pass starts from the restored transform and moves the origin to the
            // ellipse center in view pixels, so the text is drawn around (0,0).
            var stdc = dc.Transform;
            PointF PointInView = Surface.TransWorldToView(this.Center);
            dc.TranslateTransform(PointInView.X, PointInView.Y);
            var adjScale = this.Scale;
            var sc = (float)Surface.ScaleFactor;
            Font MyFont = new Font("Arial Unicode MS", sc * adjScale * Surface.TextScale, GraphicsUnit.Pixel);
            var thSize = dc.MeasureString(this.Text, MyFont);
            // The label shrinks until its width fits the ellipse Length converted to view pixels,
            // or until it is 1 pixel or less. Inside the loop the size also carries a /2 factor,
            // so the first pass drops the font to 0.99 of half its starting size, and each later
            // pass takes off another 1%.
            while (thSize.Width > Surface.TransWorldToView(this.Length) && thSize.Width > 1)
            {
                adjScale *= 0.99f;
                MyFont = new Font("Arial Unicode MS", sc * adjScale * Surface.TextScale / 2, GraphicsUnit.Pixel);
                thSize = dc.MeasureString(this.Text, MyFont);
            }
            using (StringFormat sf = new StringFormat())
            {


                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // Four black copies offset one pixel on each diagonal, then a white copy on top,
                // give the text a dark outline that stays readable over any fill color.
                dc.DrawString(this.Text, MyFont, Brushes.Black, -1, 1, sf);
                dc.DrawString(this.Text, MyFont, Brushes.Black, 1, 1, sf);
                dc.DrawString(this.Text, MyFont, Brushes.Black, 1, -1, sf);
                dc.DrawString(this.Text, MyFont, Brushes.Black, -1, -1, sf);
                dc.DrawString(this.Text, MyFont, Brushes.White, 0, 0, sf);
            }
            // The saved transform is put back so the translation to the center does not carry into
            // later drawing on dc.
            dc.ResetTransform();
            dc.Transform = stdc;
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // Only Amplitude is added to the base attributes; Text and Scale are not written here.
            Node.AddAttribute(nameof(Amplitude), Amplitude);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            Amplitude = Node.GetAttributeFloat(nameof(Amplitude));
        }
    }
}
