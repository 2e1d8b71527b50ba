using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Security.Permissions;
using SYTAREX.Services;

namespace SYTAREX.UI.Popups
{
    /// <summary>
    /// Class for creating pop up dialog like thins.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.Drawing.ToolboxBitmap("P:\\_Net\\SYTAREX\\sytarexLibrary\\sytarexPopups\\Popup\\Toolbox.png")]
    public class Popup : ToolStripDropDown
    {
        private bool _blnAcceptAlt;
        private bool _blnFocusOnOpen;
        private System.Windows.Forms.Control _content;
        private ToolStripControlHost _host;


        /// <summary>
        /// Initializes a new instance of the <see cref="Popup"/> class.
        /// </summary>
        /// <param name="content">The content.</param>
        public Popup(Control content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            this.AutoSize = false;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            if (content is PopupContentControl) (content as PopupContentControl)._popup = this;
            if (content is PopupContentUserControl) (content as PopupContentUserControl)._popup = this;

            _content = content;

            _host = new ToolStripControlHost(content);

            _host.Padding = _host.Margin = this.Margin = this.Padding = System.Windows.Forms.Padding.Empty;

            this.ResizeContents();

            // When the content is disposed the popup disposes itself too, so a popup never
            // outlives the control it hosts.
            content.Disposed += (sender, e) => { _content = null; this.Dispose(true); };
        }

        protected override void Dispose(bool disposing)
        {
            if (_content != null)
            {
                try
                {
                    _content.Dispose();
                }
                catch { }
            }

            if (_host != null)
            {
                try
                {
                    _host.Dispose();
                }
                catch { }

            }

            base.Dispose(disposing);
        }

        public void ResizeContents()
        {
            // The host is taken out and re-added so the drop-down lays out again with the new
            // size; setting the sizes while it is still an item may not resize the drop-down.
            this.Items.Remove(_host);
            // Pinning minimum and maximum to the current size keeps the content from being
            // stretched or shrunk by the drop-down's layout.
            _content.MinimumSize = _content.MaximumSize = _content.Size;
            _host.Size = _content.Size;
            this.Size = _content.Size;
            _content.Location = new System.Drawing.Point(0, 0);
            this.Items.Add(_host);

            UpdateRegion();
        }

        public void ResizeContents(System.Drawing.Size newSize)
        {
            // prevent flicker
            this.SuspendLayout();
            // The location is saved because removing and re-adding the host can move the
            // drop-down; it is put back after layout resumes.
            Point l = Location;

            this.Items.Remove(_host);
            _content.MinimumSize = newSize;
            _content.MaximumSize = newSize;
            _content.Size = newSize;
            _host.Size = newSize;
            this.Size = newSize;
            this.Items.Add(_host);

            UpdateRegion();

            this.ResumeLayout();

            Location = l;
        }

        /// <summary>
        /// Used to update the form's region so that it matches
        /// the shape of the content control's region.
        /// </summary>
        protected void UpdateRegion()
        {
            // The old region was cloned from the content, so the popup owns it and must dispose it
            // before replacing it.
            if (Region != null)
            {
                // clean up cloned region data
                Region.Dispose();
                Region = null;
            }

            // Region of content is not null
            if (_content.Region != null)
            {
                // clone the content region to set the form's region property
                Region = _content.Region.Clone();
            }
        }

        #region Form Properties

        /// <summary>
        /// Gets the required creation parameters when the control handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {

                CreateParams cParams = base.CreateParams;
                // Without this extended style, showing the popup would take activation away from
                // the window the user is working in.
                cParams.ExStyle |= 0x08000000; // WS_EX_NOACTIVATE
                return cParams;
            }
        }

        /// <summary>
        /// Sets the control to the specified visible state.
        /// </summary>
        /// <param name="visible"><c>true</c> to make the control visible; otherwise, <c>false</c>.</param>
        /// <remarks>
        /// This code is used to solve the problem of the PopUp appearing in the wrong position at the start
        /// </remarks>
        protected override void SetVisibleCore(bool visible)
        {
            // While the window is first shown it is kept fully transparent, so the user never sees
            // it at its starting position; the earlier opacity is restored once it is visible.
            double dPrevOpacity = Opacity;

            if (visible && _blnFocusOnOpen)
                Opacity = 0;
            base.SetVisibleCore(visible);
            if (visible && _blnFocusOnOpen)
            {
                Opacity = dPrevOpacity;
            }
        }

        /// <summary>
        /// Gets or sets the content control to display. 
        /// (e.g. The quickfilter editor, or the spinner)
        /// </summary>
        /// <value>The content.</value>
        public System.Windows.Forms.Control Content
        {
            get => _content;
            set => _content = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [keep open].
        /// </summary>
        /// <value><c>true</c> if [keep open]; otherwise, <c>false</c>.</value>
        public bool KeepOpen { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [focus on open].
        /// </summary>
        /// <value><c>true</c> if [focus on open]; otherwise, <c>false</c>.</value>
        public bool FocusOnOpen
        {
            get => _blnFocusOnOpen;
            set => _blnFocusOnOpen = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [accept alt].
        /// </summary>
        /// <value><c>true</c> if [accept alt]; otherwise, <c>false</c>.</value>
        public bool AcceptAlt
        {
            get => _blnAcceptAlt;
            set => _blnAcceptAlt = value;
        }

        /// <summary>
        /// Dropdowns the control.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns></returns>
        public static Popup DropDownControl(Control content) => new Popup(content);

        /// <summary>
        /// Show below the specified control.
        /// </summary>
        /// <param name="control">The control.</param>
        public void ShowBelow(Control control)
        {
            SetOwnerItem(control);
            ResizeContents();
            Show(control.PointToScreen(new Point(0, control.Height)), ToolStripDropDownDirection.BelowRight);
        }

        /// <summary>
        /// Show above the specified control.
        /// </summary>
        /// <param name="control">The control.</param>
        public void ShowAbove(Control control)
        {
            SetOwnerItem(control);
            ResizeContents();
            Show(control.PointToScreen(new Point(0, 0)), ToolStripDropDownDirection.AboveRight);
        }

        /// <summary>
        /// Show below the specified control, or if the screen is beyond the bottom of the control
        /// Show at the top of the control.
        /// 
        /// Used mainly by the QuickFilter Popup
        /// </summary>
        /// <param name="control">The control.</param>
        public void ShowSmartPlacement(Control control)
        {
            SetOwnerItem(control);
            ResizeContents();
            Screen scr = sytarexScreen.GetControlScreen(control);

            // If the popup's bottom edge would pass the bottom of the control's screen, it opens
            // above the control instead. For example, with the control's bottom left at Y 1000, a
            // popup 150 high and a screen bottom of 1080, 1150 > 1080, so it opens above.
            if (control.GetBLScreen().Y + this.Height > scr.Bounds.Bottom)
            {
                Show(control.GetTLScreen(), ToolStripDropDownDirection.AboveRight);
                return;
            }

            Show(control.PointToScreen(control.GetBL()), ToolStripDropDownDirection.BelowRight);
        }

        public void Show(Control control)
        {
            ResizeContents();
            Show(control, control.ClientRectangle);
        }

        public void Show(Control control, Rectangle area)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            SetOwnerItem(control);

            // calculate where to put the top corner of the dropdown

            // start by putting it right below the bottom left corner of the control
            Point location = control.PointToScreen(new Point(area.Left, area.Top + area.Height));

            // get the working area of the screen the control is in
            Rectangle screen = Screen.FromControl(control).WorkingArea;

            // if the dropdown would get cut off on the right side of the screen, 
            // align it with the right edge of the screen
            if (location.X + this.Size.Width > screen.Left + screen.Width)
            {
                // Pull the popup left so that its right edge lines up with the right edge of the
                // working area.
                location.X = (screen.Left + screen.Width) - this.Size.Width;
            }

            // if the dropdown would run past the right side of the screen
            // open it to the left of the control
            if ((location.X + control.Width + Width > Screen.FromControl(control).WorkingArea.Right))
            {
                // if it would get cut off at the bottom, show it above the control
                if ((location.Y + control.Height + Height > Screen.FromControl(control).WorkingArea.Bottom))
                {

                    // The 6 px offset raises the popup slightly above the control's top edge.
                    Show(control, new Point(control.Width, -6), //6 px shift up
                        ToolStripDropDownDirection.AboveLeft);

                }
                else
                {


                    Show(control, new Point(control.Width, control.Height), ToolStripDropDownDirection.BelowLeft);
                }
            }
            else
            {
                if ((location.Y + control.Height + Height > Screen.FromControl(control).WorkingArea.Bottom))
                {
                    Show(control, new Point(0, -6), ToolStripDropDownDirection.AboveRight);
                }
                else
                {
                    Show(control, new Point(0, control.Height), ToolStripDropDownDirection.BelowRight);
                }

            }
        }


        #endregion

        #region Eventhandlers
        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            base.OnClosing(e);
            if (KeepOpen)
            {
                // Cancelling here keeps the popup open against every close request, including a
                // call to Close, for as long as KeepOpen is set.
                e.Cancel = true;
            }
        }
        #endregion

        #region Static Methodes

        /// <summary>
        /// Walks up the parent chain of the control.
        /// </summary>
        /// <param name="control">The control.</param>
        private void SetOwnerItem(Control control)
        {
            // This only recurses up to the top-level parent and sets nothing on the way, so the
            // popup's owner item is left unchanged.
            if (control != null && control.Parent != null)
            {
                SetOwnerItem(control.Parent);
            }
        }
        #endregion
    }

}
