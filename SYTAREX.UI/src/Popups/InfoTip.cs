/*
 * Shows a 16-by-16 bulb icon that opens a popup list of caption and value rows when the user
 * clicks it or keeps the mouse over it for one second. Hovering lights the bulb and starts the
 * timer, and leaving dims the bulb and stops the timer. A tick or a click goes through
 * ActivateBulb. ActivateBulb builds the popup on first use, raises PopupOpening so handlers can
 * fill the list through AddItem, then lays the list out and shows it. Painting reads the lit flag
 * and the popup's visibility, and the popup's Closed event dims the bulb again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Properties;
using SYTAREX.Services;
using SYTAREX.UI.Plastic.Gallery;

namespace SYTAREX.UI.Popups
{
    /// <summary>
    /// DefaultEvent makes PopupOpening the event the designer wires up when the control is
    /// double-clicked.
    /// </summary>
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Popups\InfoTip\Toolbox.png")]
    [DefaultEvent("PopupOpening")]
    public class InfoTip : Control
    {
        public delegate void TipOpeningDelegate(InfoTip sender);

        /// <summary>
        /// Set on hover and on activation, cleared on leave or popup close; OnPaint also treats a
        /// visible popup as lit, so the bulb stays on while the popup is open even after the mouse
        /// leaves.
        /// </summary>
        private bool _blnBulbLit;


        private Popup _popupInfoTip;
        /// <summary>
        /// Null until the first activation, so AddItem and Clear called before then are dropped by
        /// their null-conditional calls.
        /// </summary>
        private InfoTipList _contentInfoTip;
        /// <summary>
        /// Delays opening: enabled on mouse enter, disabled on leave or once the popup opens, so
        /// each hover of one second opens the popup at most once.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Zero shows the popup below the bulb and left-aligned; any other value right-aligns it
        /// under the bulb, as ShowTooltip computes.
        /// </summary>
        private CaptionAlignments _dropAlignment;


        // Events
        public event TipOpeningDelegate PopupOpening;

        #region Methods

        public InfoTip() : base()
        {
            timer = new System.Windows.Forms.Timer();
            timer.Interval = 1000;
            timer.Tick += timer_Tick;
            // Minimum, maximum and current size are all pinned to 16x16, the size the bulb images
            // are drawn at, so layout cannot resize the control.
            this.MinimumSize = this.MaximumSize = this.Size = new Size(16, 16);
            // This performs double buffering
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        public CaptionAlignments DropAlignment
        {
            set
            {
                _dropAlignment = value;
            }
            get
            {
                return _dropAlignment;
            }
        }

        private void PopupClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // The popup is closing, so light down the bulb.
            _blnBulbLit = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image img;
            if (_blnBulbLit || (_popupInfoTip != null && _popupInfoTip.Visible))
            {
                img = Resources.BulbOn;
            }
            else
            {
                img = Resources.BulbOff;
            }
            e.Graphics.DrawImage(img, 0, 0);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            _blnBulbLit = true;
            timer.Enabled = true;

            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Stopping the timer here means a hover shorter than the one-second interval never
            // opens the popup.
            timer.Enabled = false;
            _blnBulbLit = false;

            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ActivateBulb();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The mouse is still over the bulb... activate content
            ActivateBulb();
        }

        /// <summary>
        /// Creates the popup on the first call and reuses it afterwards; PopupOpening is raised
        /// after creation and before ShowTooltip, so handlers can Clear and refill the list and
        /// have it measured with the new rows.
        /// </summary>
        private void ActivateBulb()
        {
            if (_popupInfoTip == null)
            {
                _contentInfoTip = new InfoTipList();
                _contentInfoTip.Size = new Size(300, 300); // Default Size 
                _popupInfoTip = new Popup(_contentInfoTip);
                _popupInfoTip.FocusOnOpen = true;
                _popupInfoTip.AutoClose = true;
                // Closed is subscribed only inside the creation branch, so later activations don't
                // add the handler again.
                _popupInfoTip.Closed += PopupClosed;
            }

            _blnBulbLit = true;
            timer.Enabled = false;

            Invalidate();
            PopupOpening?.Invoke(this);
            ShowTooltip();
        }

        public void AddItem(string Caption, float Value, UnitModes Units, UnitsSystems System = UnitsSystems.UseStatic, Bitmap Image = null, int extraDecimals = 0)
        {
            _contentInfoTip?.AddItem(Caption, Value, Units, System, Image, extraDecimals);
        }

        public void AddItem(string Caption, string Value, Bitmap Image = null)
        {
            _contentInfoTip?.AddItem(Caption, Value, Image);
        }

        public void Clear()
        {
            _contentInfoTip?.Clear();
        }

        /// <summary>
        /// Layout must run before ResizeContents so the popup takes the size of the current rows.
        /// </summary>
        private void ShowTooltip()
        {
            // First, create layout for contents,
            // so that we know the right size to
            // present to the popup.
            _contentInfoTip.DoLayout();

            _popupInfoTip.ResizeContents();
            if (this.DropAlignment == 0) // Left
            {
                _popupInfoTip.ShowBelow(this);
            }
            else  // Right
            {
                // Lines the popup's right edge up with the bulb's: with the bulb at screen X 500,
                // width 16, and a 300-wide popup, X becomes 500 - (300 - 16) = 216, so the popup
                // spans 216 to 516; Y moves to just below the bulb. Parent must be set, since
                // Location is in parent coordinates.
                Point p = Parent.PointToScreen(this.Location);
                p.X -= _popupInfoTip.Width - this.Width;
                p.Y += this.Height;
                _popupInfoTip.Show(p);
            }
        }

        /// <summary>
        /// Hide runs before Close, and only while the popup is visible.
        /// </summary>
        private void HideTooltip()
        {
            if (_popupInfoTip != null && _popupInfoTip.Visible)
            {
                _popupInfoTip.Hide();
                _popupInfoTip.Close();
            }
        }

        #endregion
    }
}
