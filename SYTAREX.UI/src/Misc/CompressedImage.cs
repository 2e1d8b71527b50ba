using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using SYTAREX.Services;

namespace SYTAREX.UI.Misc
{
    /// <summary>
    /// An image with the rectangle it is drawn into: Left, Top, Width and Height place and scale
    /// it, ImageRectangle is the whole source image and ScaleRectangle the target.
    /// </summary>
    public class CompressedImage
    {
        private Image _image;

        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Setting Right or Bottom moves the image, keeping its size.
        /// </summary>
        public int Right
        {
            get { return Left + Width; }
            set { Left = value - Width; }
        }

        public int Bottom
        {
            get { return Top + Height; }
            set { Top = value - Height; }
        }

        /// <summary>
        /// Setting an image sizes the target to it.
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                if (_image != null)
                {
                    Width = _image.Width;
                    Height = _image.Height;
                }
            }
        }

        /// <summary>
        /// The image as Base64 PNG text, the form the drawing XML keeps it in: "" for no image,
        /// and text that does not decode gives no image.
        /// </summary>
        public string Base64
        {
            get { return _image == null ? "" : sytarexXML.BitmapToBase64(_image, ImageFormat.Png); }
            set { Image = sytarexXML.BitmapFromBase64(value); }
        }

        public Rectangle ImageRectangle
        {
            get { return _image == null ? Rectangle.Empty : new Rectangle(0, 0, _image.Width, _image.Height); }
        }

        public Rectangle ScaleRectangle
        {
            get { return new Rectangle(Left, Top, Width, Height); }
        }

        /// <summary>
        /// Turns or mirrors the image; a quarter turn swaps the target's width and height.
        /// </summary>
        public void RotateFlip(RotateFlipType type)
        {
            if (_image == null)
            {
                return;
            }
            _image.RotateFlip(type);
            switch (type)
            {
                case RotateFlipType.Rotate90FlipNone:
                case RotateFlipType.Rotate270FlipNone:
                case RotateFlipType.Rotate90FlipX:
                case RotateFlipType.Rotate90FlipY:
                    int w = Width;
                    Width = Height;
                    Height = w;
                    break;
            }
        }

        public void LoadFromFile(string FileName)
        {
            // Read through a copy so the file is not kept open.
            using (var original = Image.FromFile(FileName))
            {
                Image = new Bitmap(original);
            }
        }

        /// <summary>
        /// Saves in the format the extension names (.jpg, .bmp, .gif); PNG otherwise.
        /// </summary>
        public void FileSave(string FileName)
        {
            if (_image == null)
            {
                return;
            }
            ImageFormat format;
            switch (Path.GetExtension(FileName).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    format = ImageFormat.Jpeg;
                    break;
                case ".bmp":
                    format = ImageFormat.Bmp;
                    break;
                case ".gif":
                    format = ImageFormat.Gif;
                    break;
                default:
                    format = ImageFormat.Png;
                    break;
            }
            _image.Save(FileName, format);
        }
    }
}
