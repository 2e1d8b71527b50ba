using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Popups;

namespace ZennoRia.UTObjects.Base
{
    /// <summary>
    /// Base of the panels that show one probe in the probe list (readout, edit and side panels).
    /// It holds the probe, paints the 22 px header (glyph and probe name) and, for panels that
    /// load a Content, opens that content in a popover laid over the panel when the panel is
    /// clicked.
    /// </summary>
    public class ProbePanel : UserControl
    {
        protected ProbeBase _probe;
        protected PopoverContent _content;
        private Popup _popover;
        private Bitmap _glyph;

        public ProbePanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// The probe shown by this panel. Setting it calls OnAfterProbeSet; the readouts are
        /// refreshed only by UpdateReadouts.
        /// </summary>
        public ProbeBase Probe
        {
            get { return _probe; }
            set
            {
                _probe = value;
                OnAfterProbeSet();
            }
        }

        protected virtual void OnAfterProbeSet()
        {
            Invalidate();
        }

        /// <summary>
        /// The probe-type image drawn at the left of the header.
        /// </summary>
        public Bitmap Glyph
        {
            get { return _glyph; }
            set
            {
                _glyph = value;
                Invalidate(RectHeader());
            }
        }

        /// <summary>
        /// The pop-over content; setting it hands the content this panel as its parent and then
        /// calls OnContentLoad.
        /// </summary>
        public PopoverContent Content
        {
            get { return _content; }
            set
            {
                _content = value;
                _popover = null;
                if (_content == null) return;
                _content._Parent = this;
                OnContentLoad();
            }
        }

        /// <summary>
        /// Creates the pop-over content; a panel without one leaves Content null and never opens a
        /// pop-over.
        /// </summary>
        protected virtual void LoadContents() { }

        protected virtual void OnContentLoad() { }

        protected virtual void OnBeforePopoverOpen() { }

        protected virtual void OnAfterPopoverClosed() { }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left) ShowPopover();
        }

        /// <summary>
        /// Opens the content over the panel, its top-left corner one pixel above and left of the
        /// panel's, so that the content's header covers this one.
        /// </summary>
        public void ShowPopover()
        {
            if (_content == null) LoadContents();
            if (_content == null) return;

            OnBeforePopoverOpen();
            if (_popover == null)
            {
                _popover = new Popup(_content);
                _popover.Closed += (sender, e) => OnAfterPopoverClosed();
            }
            _popover.ResizeContents();
            _popover.Show(PointToScreen(new Point(-1, -1)));
        }

        public void ClosePopover()
        {
            if (_popover != null && _popover.Visible) _popover.Close();
        }

        /// <summary>
        /// Keeps the pop-over open while the panel edits in place (the rename box), until
        /// ResumeBoundsCheck.
        /// </summary>
        protected void SuspendBoundsCheck()
        {
            if (_popover != null) _popover.KeepOpen = true;
        }

        protected void ResumeBoundsCheck()
        {
            if (_popover != null) _popover.KeepOpen = false;
        }

        /// <summary>
        /// Opens the probe's configuration form just below the panel.
        /// </summary>
        public void ShowProbeProperties()
        {
            _probe.ShowProbeProperties(PointToScreen(new Point(0, Height)));
        }

        public void RequestRender()
        {
            Controller.RequestRender();
            _probe.UpdateCalculatedProperties();
        }

        protected Rectangle RectHeader()
        {
            return new Rectangle(0, 0, Width, 22);
        }

        /// <summary>
        /// Draws the glyph and the probe name at the given offset; the pop-over content calls this
        /// to repeat the panel header on itself.
        /// </summary>
        public void PaintHeader(Graphics g, int x, int y)
        {
            if (_glyph != null) g.DrawImage(_glyph, x + 3, y + 3, 16, 16);
            if (_probe == null) return;
            using (StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                g.DrawString(_probe.Name, Font, Brushes.Black, new RectangleF(x + 22, y, Width - 24, 22), format);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintHeader(e.Graphics, 0, 0);
        }

        /// <summary>
        /// Repaints the header and its toggles after the probe's display flags change.
        /// </summary>
        protected void UpdateToolbar()
        {
            Invalidate(RectHeader());
        }

        public virtual void UpdateReadouts()
        {
            Invalidate();
        }

        public virtual void DoLayout() { }

        /// <summary>
        /// Every slider of the panel, nested ones included, takes up the current unit system.
        /// </summary>
        public virtual void UpdateReadoutUnits()
        {
            UpdateReadoutUnits(this);
        }

        private void UpdateReadoutUnits(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                UpdateReadoutUnits(c);
                if (c is SpinSlider)
                {
                    (c as SpinSlider).UpdateUnitState();
                    c.Invalidate();
                }
            }
        }

        public void UpdatePropertyBounds()
        {
            Invalidate(true);
        }

        public void UpdateCalculatedProperties()
        {
            Invalidate(true);
        }

        public void UpdateCalculatedBeams()
        {
            Invalidate(true);
        }
    }
}
