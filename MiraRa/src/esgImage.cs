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
    /// A picture stretched over the axis-aligned rectangle from Start to End. The picture is kept
    /// as a CompressedImage and saved in the XML as Base64 text.
    /// </summary>
    public class esgImage : esgRectangle
    {
        public CompressedImage Image = new CompressedImage();

        public esgImage()
        {
            CanRayTrace = false;
        }

        public esgImage(double StartX, double StartY, double EndX, double EndY) : base(StartX, StartY, EndX, EndY)
        {
            CanRayTrace = false;
        }

        public esgImage(double StartX, double StartY, double EndX, double EndY, CompressedImage Image) : this(StartX, StartY, EndX, EndY)
        {
            if (Image != null)
            {
                this.Image = Image;
            }
        }

        public override string GeometryTypeName
        {
            get { return "Bitmap"; }
        }

        public override esgGraphic Clone()
        {
            esgImage cloned = new esgImage();
            cloned.Copy(this);
            return cloned;
        }

        public void Copy(esgImage Source)
        {
            base.Copy(Source);
            Image = Source.Image;
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            RectangleF rect = ViewRectangle(Surface);
            if (Image.Image != null)
            {
                dc.DrawImage(Image.Image, rect);
            }
            if (_Hilighted)
            {
                dc.DrawRectangle(HilightPen, rect.X, rect.Y, rect.Width, rect.Height);
            }
        }

        /// <summary>
        /// Lets the user choose a picture file; returns true when one was loaded.
        /// </summary>
        public bool PickPicture()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff|All files|*.*";
                if (dialog.ShowDialog() != DialogResult.OK)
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
