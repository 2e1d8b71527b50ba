using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.UI.SuperList.Utility.Win32;

namespace SYTAREX.UI
{
    /// <summary>
    /// A window that is always on top of all others and cannot be covered up
    /// </summary>
    public class DragImageHelperWindow : Form
    {
        private const int WM_NCHITTEST = 0x84;

        private Image _image;

        public DragImageHelperWindow(Image image)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            // No autoscaling, so the window size set from the image is not rescaled.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            // Half opacity applies to the whole window. TransparencyKey then drops any pixel in
            // the back colour entirely.
            this.Opacity = 0.5;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Visible = false;
            this.WindowState = FormWindowState.Normal;
            this.TransparencyKey = this.BackColor;

            this.Image = image;
        }

        public Image Image
        {
            get { return _image; }

            set
            {
                _image = value;
                // Image must not be null, because the window size is taken from it.
                this.Size = _image.Size;
                Invalidate();
            }
        }

        /// <summary>
        /// Set the window to be on top, but not active
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                // Re-asserts topmost placement each time the window becomes visible.
                IntPtr hWndInsertAfter = new IntPtr((int)SpecialWindowHandles.HWND_TOPMOST);

                //we use the special flags here 
                // SWP_NOSIZE, SWP_NOMOVE = we won't change size or pos, just change the order
                // SWP_NOREDRAW = avoids flickering
                // SWP_NOACTIVATE = do not let the window be focused
                User.SetWindowPos(Handle, hWndInsertAfter, 0, 0, 0, 0,
                    SetWindowPosOptions.SWP_NOSIZE | SetWindowPosOptions.SWP_NOMOVE | SetWindowPosOptions.SWP_NOREDRAW | SetWindowPosOptions.SWP_NOACTIVATE);
            }
        }

        /// <summary>
        /// Alwats transparent : cannot be hit
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            //if mouse hit-tests the window... make it transparent, do not let the mouse enter
            if (m.Msg == WM_NCHITTEST)
            {
                // -1 is HTTRANSPARENT. Hit tests pass to the window beneath, so the drop target
                // under the cursor keeps receiving the mouse.
                m.Result = new IntPtr(-1);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Draw the image at the top left corner
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_image != null)
            {
                e.Graphics.DrawImage(_image, 0, 0);
            }
        }

        /// <summary>
        /// The showWithoutActivation property is not exposed, so we have to lie
        /// and cause it to be visible after forcing activation = false
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                // True, so Show() does not take focus from the control running the drag.
                return true;
            }
        }
    }


    /// <summary>
    /// A Helper class used by controls such as Trees, Grids and Lists to 
    /// implement Drag and Drop operations via mouse with a custom image
    /// 
    /// This class is used to keep track of a drag image and display it
    /// regardless of the user interface element under the mouse position
    /// </summary>
    public class DragImageHelper
    {
        /// <summary>
        /// All state is static, so only one drag image can be tracked at a time.
        /// </summary>
        private static bool _inDrag;
        private static int _offsetX;
        private static int _offsetY;
        private static DragImageHelperWindow _dragImageHelperWindow;
        private static Point _lastPosition;
        private static Timer _updateTimer;

        static DragImageHelper()
        {
            _inDrag = false;
            _offsetX = 0;
            _offsetY = 0;
            _lastPosition = Point.Empty;
            _updateTimer = new Timer();
            _updateTimer.Tick += _updateTimer_Tick;
            _updateTimer.Enabled = false;
            // Polls the cursor every 100 ms, so the image follows even when no drag events arrive.
            // It can lag by up to one interval.
            _updateTimer.Interval = 100;

        }

   
        private static void _updateTimer_Tick(object sender, EventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Call this method to start the drag.
        /// </summary>
        /// <param name="dragImage">The image to display as the drag cursor.</param>
        /// <param name="x">The mouse cursor horizontal offset from the top left of the drag image.</param>
        /// <param name="y">The mouse cursor vertical offset from the top left of the drag image.</param>
        public static void BeginDrag(Bitmap dragImage, int x = 0, int y = -1)
        {
            _offsetX = x;
            _offsetY = y;
            _inDrag = true;
            // The window starts hidden. The first DragMove that sees the cursor move places it and
            // shows it.
            _dragImageHelperWindow = new DragImageHelperWindow(dragImage);
            _updateTimer.Start();
        }

        /// <summary>
        /// Moves the drag image. This is typically called from a window's QueryContinueDrag 
        /// method.
        /// </summary>
        /// <param name="x">The new horizontal position.</param>
        /// <param name="y">The new vertical position.</param>
        private static void DragMove(int x,int y)
        {
            if (_inDrag && _dragImageHelperWindow != null)
            {
                // The offsets are subtracted, so the cursor stays at the same point over the image
                // throughout the drag.
                _dragImageHelperWindow.Location = new Point(x - _offsetX, y - _offsetY);

                if (!_dragImageHelperWindow.Visible)
                {
                    _dragImageHelperWindow.Show();
                }
            }

            // Restart timer, because mouse is still in motion.
            _updateTimer.Start();
        }

        public static void DragMove()
        {
            // Moves only when the cursor has moved since the last move. _lastPosition is not reset
            // by BeginDrag, so a drag starting exactly where the last one ended stays hidden until
            // the cursor moves.
            if (_lastPosition != Cursor.Position)
            {
                DragMove(Cursor.Position.X, Cursor.Position.Y);
                _lastPosition = Cursor.Position;
            }
        }

        /// <summary>
        /// Ends an image drag. This is typically called from a window's 
        /// QueryContinueDrag method.
        /// </summary>
        public static void EndDrag()
        {
            // Cleared before closing, so a later DragMove cannot show the window again.
            _inDrag = false;

            if (_dragImageHelperWindow != null)
            {
                // After this, DragMove does nothing until the next BeginDrag creates a new window.
                _dragImageHelperWindow.Close();
                _dragImageHelperWindow.Dispose();
                _dragImageHelperWindow = null;
            }

            _updateTimer.Stop();
        }

        /// <summary>
        /// This is called from the releated window DragEnter method, so that the image is brought up and moved with the mouse
        /// Without this, the image is hidden until the first move event fires when the mouse is over the control
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void DragEnter(IntPtr handle, int x, int y)
        {
            // Placement comes from Cursor.Position, the same source the timer uses.
            DragMove();
        }

        /// <summary>
        /// This is called from the releated window DragLeave method, so that the image is brought up and moved with the mouse
        /// Without this, the last image is always ber displayed, as though there is a last move event
        /// </summary>
        public static void DragLeave ()
        {
            DragMove();
        }

    }
}
