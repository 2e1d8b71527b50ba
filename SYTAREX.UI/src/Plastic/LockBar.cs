/*
 * Draws a grey bracket with a lock icon at one side, and flips Checked when the user presses and
 * releases the mouse on the icon. The mouse handlers track hover and press state and invalidate on
 * each change. The paint handler picks one row of the LockButton sprite from the hover and checked
 * flags. Painting and hit testing share LockPosition, so the clickable area follows LockSide and
 * the control height.
 */
using SYTAREX.UI.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace SYTAREX.UI.Plastic
{
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Plastic\LockBar\LockBar.toolBox.png")]
    [DefaultEvent("Changed")]
    public class LockBar : UserControl
    {
        public enum LockSides
        {
            Right,
            Left
        }

        private LockSides _LockSide = LockSides.Right;
        bool _blnChecked = false;
        bool _blnMouseOver = false;
        bool _isMouseDownOnLock = false;

        /// <summary>
        /// Sprite rows are stacked vertically at this size: row 0 normal, 1 hover, 2 checked with
        /// hover, 3 checked.
        /// </summary>
        const int BMP_WIDTH = 14;   // width of each image
        const int BMP_HEIGHT = 15;  // height of each image

        private System.ComponentModel.IContainer components = null;

        public event EventHandler Changed;

        public LockBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Insets the bracket's top and bottom lines from the control edges.
        /// </summary>
        int _intOffset = 7;
        public int OffsetPad
        {
            get { return _intOffset; }
            set { _intOffset = value; this.Invalidate(); }
        }

        public LockSides LockSide
        {
            get { return _LockSide; }
            set { _LockSide = value; this.Invalidate(); }
        }

        /// <summary>
        /// Setting Checked from code repaints but does not raise Changed; only a mouse toggle does.
        /// </summary>
        public bool Checked
        {
            get { return _blnChecked; }
            set { _blnChecked = value; this.Invalidate(); }
        }

        double _lockRatio = 1;

        public double LockRatio
        {
            get { return _lockRatio; }
            set { _lockRatio = value; }
        }

        private void sytarexLockBar_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            using (Pen p = new Pen(Color.DarkGray, 4))
            {
                GraphicsPath path = new GraphicsPath();
                // The bracket uses a 4-pixel pen: a top line, a right side 7 pixels in from the
                // edge and a bottom line, open on the left whatever LockSide is.
                path.AddLines(new Point[] { new Point(0, 4 + _intOffset), new Point(this.Width - 7, 4 + _intOffset),
                    new Point(this.Width - 7, this.Height - 4 - _intOffset), new Point(0, this.Height - 4 - _intOffset)});

                g.DrawPath(p, path);

                int intY = 0;
                if (_blnChecked && _blnMouseOver)
                    intY = 2;
                else if (_blnChecked)
                    intY = 3;
                else if (_blnMouseOver)
                    intY = 1;

                // Example: checked with hover gives row 2, so the source rectangle is (0, 30, 14,
                // 15).
                g.DrawImage(Resources.LockButton, LockPosition(), new Rectangle(0, intY * BMP_HEIGHT, BMP_WIDTH, BMP_HEIGHT), GraphicsUnit.Pixel);
            }
        }

        private bool MouseOverLock(MouseEventArgs e)
        {
            Rectangle rectLock = LockPosition();
            // The inclusive comparisons accept one pixel past the right and bottom edges, unlike
            // Rectangle.Contains.
            return ((e.X >= rectLock.Left) && (e.X <= rectLock.Right) && (e.Y >= rectLock.Top) && (e.Y <= rectLock.Bottom));
        }

        private Rectangle LockPosition()
        {
            Rectangle rectLock;
            // The icon is centred vertically: with the default height of 109 its top is 54 - 7 =
            // 47.
            if (_LockSide == LockSides.Right)
                rectLock = new Rectangle(this.Width - BMP_WIDTH, (this.Height / 2) - 7, BMP_WIDTH, BMP_HEIGHT);
            else
                rectLock = new Rectangle(0, (this.Height / 2) - 7, BMP_WIDTH, BMP_HEIGHT);
            return rectLock;
        }

        private void sytarexLockBar_MouseEnter(object sender, EventArgs e)
        {
        }

        private void sytarexLockBar_MouseMove(object sender, MouseEventArgs e)
        {
            bool blnOver = MouseOverLock(e);
            if (blnOver != _blnMouseOver)
            {
                _blnMouseOver = blnOver;
                this.Invalidate();
            }
        }

        private void sytarexLockBar_MouseLeave(object sender, EventArgs e)
        {
            _blnMouseOver = false;
            this.Invalidate();
        }

        private void sytarexLockBar_MouseDown(object sender, MouseEventArgs e)
        {
            // Records whether the press started on the icon, so MouseUp can require both ends of
            // the click to be on it.
            _isMouseDownOnLock = MouseOverLock(e);
        }

        private void sytarexLockBar_MouseUp(object sender, MouseEventArgs e)
        {
            // we only want to toggle it if they mouse down'ed on it too - otherwise they might have moused down over the button and lifted up off it
            if ((_isMouseDownOnLock) && (MouseOverLock(e)))
            {
                _blnChecked = !_blnChecked;
                // Changed is raised with null EventArgs, after the state has flipped.
                Changed?.Invoke(this, null);
                this.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // sytarexLockBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "sytarexLockBar";
            this.Size = new System.Drawing.Size(90, 109);
            this.MouseLeave += new System.EventHandler(this.sytarexLockBar_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.sytarexLockBar_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.sytarexLockBar_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sytarexLockBar_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.sytarexLockBar_MouseUp);
            this.MouseEnter += new System.EventHandler(this.sytarexLockBar_MouseEnter);
            this.ResumeLayout(false);
        }
    }
}
