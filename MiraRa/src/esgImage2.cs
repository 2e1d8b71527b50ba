using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;
using SYTAREX.UI.Misc;

namespace MiraRa
{
    /// <summary>
    /// A picture laid on a rectangle that may be turned: the rectangle runs from Start to End with
    /// Height across, and the top of the picture lies along the TopLeft-TopRight side. Transforms
    /// move and turn the picture with the rectangle.
    /// </summary>
    public class esgImage2 : esgRectangle2
    {
        public CompressedImage Image = new CompressedImage();

        public esgImage2()
        {
            CanRayTrace = false;
        }

        public esgImage2(double StartX, double StartY, double EndX, double EndY, double Height, System.Drawing.Image Image)
            : base(StartX, StartY, EndX, EndY, Height)
        {
            CanRayTrace = false;
            this.Image.Image = Image;
        }

        /// <summary>
        /// The picture is read from the stream, from its start.
        /// </summary>
        public esgImage2(double StartX, double StartY, double EndX, double EndY, double Height, Stream ImageStream)
            : base(StartX, StartY, EndX, EndY, Height)
        {
            CanRayTrace = false;
            ImageStream.Position = 0;
            using (System.Drawing.Image read = System.Drawing.Image.FromStream(ImageStream))
            {
                Image.Image = new Bitmap(read);
            }
        }

        public override string GeometryTypeName
        {
            get { return "Bitmap2"; }
        }

        public override esgGraphic Clone()
        {
            esgImage2 cloned = new esgImage2();
            cloned.Copy(this);
            return cloned;
        }

        public void Copy(esgImage2 Source)
        {
            base.Copy(Source);
            Image = Source.Image;
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            PointF[] corners = new PointF[]
            {
                Surface.TransWorldToView(TopLeft),
                Surface.TransWorldToView(TopRight),
                Surface.TransWorldToView(BottomLeft)
            };
            if (Image.Image != null)
            {
                dc.DrawImage(Image.Image, corners);
            }
            if (_Hilighted)
            {
                PointF bottomRight = Surface.TransWorldToView(BottomRight);
                dc.DrawPolygon(HilightPen, new PointF[] { corners[0], corners[1], bottomRight, corners[2] });
            }
        }

        /// <summary>
        /// Lets the user choose a picture file; returns true when one was loaded.
        /// </summary>
        public bool PickPicture(RenderSurface Surface)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff|All files|*.*";
                if (dialog.ShowDialog(Surface) != DialogResult.OK)
                {
                    return false;
                }
                // The file is copied into a new bitmap so it is not kept locked.
                using (System.Drawing.Image picked = System.Drawing.Image.FromFile(dialog.FileName))
                {
                    Image.Image = new Bitmap(picked);
                }
                Invalidate();
                return true;
            }
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("Image", Image.Base64);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            Image = new CompressedImage();
            Image.Base64 = Node.GetAttribute("Image");
        }
    }
}
