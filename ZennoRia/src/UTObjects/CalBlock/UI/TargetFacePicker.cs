/*
 * Windows Forms control that lets the user pick one of the CalTargetFaces values Front, Back or
 * Middle by clicking one of two or three side-by-side regions. SetupRegions splits the client area
 * into those regions when the control resizes or ShowMiddle changes, and both painting and click
 * handling read the resulting rectangles. Mouse movement stores the pointer position and repaints
 * so the region under it is highlighted. A click then uses that stored position to choose the
 * face, raises Changed and repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.Properties;
using SYTAREX.UI;

namespace ZennoRia.UTObjects.CalBlock.UI
{
    public class TargetFacePicker : Control, INoAutoLayout
    {
        CalTargetFaces _TargetFace = CalTargetFaces.Front;

        Rectangle _rectFront;
        Rectangle _rectBack;
        Rectangle _rectMiddle;
        Bitmap _bmpFaceFront = Resources.AlignFront;
        Bitmap _bmpFaceBack = Resources.AlignBack;
        Bitmap _bmpFaceMiddle = Resources.AlignMiddle;
        Point _ptMouse = Point.Empty;
        bool _showMiddle = false;

        public event SimpleEventHandler Changed;

        public TargetFacePicker()
        {
            // Double buffering with all painting in WM_PAINT avoids flicker on the frequent hover
            // repaints, and ResizeRedraw repaints the whole control after a size change.
            SetStyle(ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public CalTargetFaces TargetFace
        {
            get { return _TargetFace; }
            // Assigning from code does not raise Changed; only a click does.
            set
            {
                _TargetFace = value;
            }
        }

        private Rectangle DrawRectangle
        {
            get
            {
                Rectangle rect = ClientRectangle;
                // Shrinks by one pixel because Graphics.DrawRectangle covers Width+1 by Height+1
                // pixels, so the outline would otherwise fall outside the client area.
                rect.Width--;
                rect.Height--;
                return rect;
            }
        }

        public bool ShowMiddle
        {
            get { return _showMiddle; }
            set { _showMiddle = value; SetupRegions(); Invalidate(); }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SetupRegions();
        }

        void SetupRegions()
        {
            Rectangle r = DrawRectangle;
            if (_showMiddle)
            {
                // Example: r.Width 301 gives front 0..100 and back 201..301, and the middle takes
                // the remaining 101 pixels between them.
                _rectFront = new Rectangle(0, 0, r.Width / 3, r.Height);
                _rectBack = new Rectangle(r.Right - r.Width / 3, 0, r.Width / 3, r.Height);
                _rectMiddle = new Rectangle(_rectFront.Right, 0, _rectBack.Left - _rectFront.Right, _rectFront.Height);
            }
            else
            {
                // With an odd width such as 301, front covers 0..149 and back starts at 151, so
                // column 150 belongs to neither region.
                _rectFront = new Rectangle(0, 0, r.Width / 2, r.Height);
                _rectBack = new Rectangle(r.Right - r.Width / 2, 0, r.Width / 2, r.Height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle r = DrawRectangle;

            Graphics g = e.Graphics;

            g.FillRectangle(Brushes.White, r);

            // The selected face is filled first so the orange hover fill below paints over it.
            if (_TargetFace == CalTargetFaces.Front)
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(254, 217, 138)), _rectFront);
            }
            else if (_TargetFace == CalTargetFaces.Back)
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(254, 217, 138)), _rectBack);
            }
            else if (_TargetFace == CalTargetFaces.Middle)
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(254, 217, 138)), _rectMiddle);
            }
            // _ptMouse equal to Point.Empty means no hover, so a pointer exactly at (0,0) also
            // shows none.
            if (!_ptMouse.IsEmpty && _rectFront.Contains(_ptMouse))
            {
                g.FillRectangle(Brushes.Orange, _rectFront);
            }
            else if (!_ptMouse.IsEmpty && _rectBack.Contains(_ptMouse))
            {
                g.FillRectangle(Brushes.Orange, _rectBack);
            }
            else if (!_ptMouse.IsEmpty && _rectMiddle.Contains(_ptMouse))
            {
                g.FillRectangle(Brushes.Orange, _rectMiddle);
            }

            // Centers each bitmap in its region, shifted down one pixel; e.g. region width 100 and
            // bitmap width 32 give x = 50 - 16 = 34.
            g.DrawImage(_bmpFaceFront, _rectFront.X + _rectFront.Width / 2 - _bmpFaceFront.Width / 2, _rectFront.Y + _rectFront.Height / 2 - _bmpFaceFront.Height / 2 + 1);
            g.DrawImage(_bmpFaceBack, _rectBack.X + _rectBack.Width / 2 - _bmpFaceBack.Width / 2, _rectBack.Y + _rectBack.Height / 2 - _bmpFaceBack.Height / 2 + 1);

            g.DrawRectangle(Pens.Red, r);

            g.DrawRectangle(Pens.Black, _rectFront);
            g.DrawRectangle(Pens.Black, _rectBack);

            if (_showMiddle)
            {
                g.DrawImage(_bmpFaceMiddle, _rectMiddle.X + _rectMiddle.Width / 2 - _bmpFaceMiddle.Width / 2, _rectMiddle.Y + _rectMiddle.Height / 2 - _bmpFaceMiddle.Height / 2 + 1);
                g.DrawRectangle(Pens.Black, _rectMiddle);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _ptMouse = Point.Empty;
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Uses the position stored by the last mouse move, not the click location; a click
            // outside every region keeps the current face.
            if (_rectFront.Contains(_ptMouse))
            {
                _TargetFace = CalTargetFaces.Front;
            }
            else if (_rectBack.Contains(_ptMouse))
            {
                _TargetFace = CalTargetFaces.Back;
            }
            else if (_rectMiddle.Contains(_ptMouse))
            {
                _TargetFace = CalTargetFaces.Middle;
            }

            // Changed fires on every click, even when the face stayed the same.
            if (Changed != null)
                Changed(this);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _ptMouse = e.Location;
            Invalidate();
        }
    }
}
