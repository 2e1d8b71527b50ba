/*
 * Draws a single-line picker of fixed height and, when it is clicked, shows a drop-down popup
 * below it. The popup's content control is built from a Type on the first opening and kept for
 * later ones. ShowDropDown drives each opening: it holds the parent popup open, raises
 * BeforeDropDown, creates the content and Popup if they don't exist yet, runs the OnBeforeDropDown
 * hook and shows the popup. The Popup's Closed handler then releases the parent hold. Mouse flags
 * set by the mouse event overrides choose the paint style, and a designer class adds a text
 * baseline snap line.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;

namespace SYTAREX.UI.Misc
{

    /// <summary>
    /// Fixed-height picker. A click opens a Popup holding a control created from
    /// DropdownContentType. That control is created once and reused.
    /// </summary>
    [Designer(typeof(ComboPickerBaseDesigner))]
    public abstract class CustomPickerBase : Control
    {

        /// <summary>
        /// The MinimumSize and MaximumSize setters force this height, so 22 is the only height the
        /// control can keep.
        /// </summary>
        private const int HEIGHT = 22;

        protected bool _isReadOnly;
        protected bool _isMouseDown;
        protected bool _isMouseOver;
        protected Image _image;
        /// <summary>
        /// Null until the first ShowDropDown and then reused, so any state held by the content
        /// persists from one opening to the next.
        /// </summary>
        protected Control _dropdownContent;
        /// <summary>
        /// Wraps _dropdownContent. It is null until the first drop-down.
        /// </summary>
        protected Popup _popup;
        protected Type _dropdownContentType;
        private IContainer components;

        /// <summary>
        /// Raised on each opening that ReadOnly does not block, before the content is created, so a
        /// handler can still set DropdownContentType in time for the first opening.
        /// </summary>
        public event SimpleEventHandler BeforeDropDown;
        public event SimpleEventHandler Changed;

        public CustomPickerBase()
        {
            // OnPaint draws the whole surface through ControlRenderHelper, so user painting is
            // double-buffered. ResizeRedraw repaints when the width changes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            InitializeComponent();
            // The overridden setters force the height to HEIGHT, replacing the 23 set in
            // InitializeComponent.
            MinimumSize = new Size(100, HEIGHT);
            MaximumSize = new Size(2000, HEIGHT);
            Height = HEIGHT;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PickerBase
            // 
            this.BackColor = SystemColors.Window;
            this.Cursor = Cursors.Arrow;
            this.MaximumSize = new Size(2000, 23);
            this.MinimumSize = new Size(21, 23);
            this.Size = new Size(150, 21);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Any exception raised while disposing is swallowed.
            try
            {
                if (disposing && (components != null)) components.Dispose();
                base.Dispose(disposing);
            }
            catch
            {
                // silent
            }
        }
        

        #region Properties

        public override Size MinimumSize
        {
            get
            {
                return base.MinimumSize;
            }
            set
            {
                // Widths below the current Height are ignored. The height is always HEIGHT,
                // whatever is passed.
                if (value.Width < Height) return;
                base.MinimumSize = new Size(value.Width, HEIGHT);
            }
        }

        public override Size MaximumSize
        {
            get
            {
                return base.MaximumSize;
            }
            set
            {
                // Uses the same rule as MinimumSize. With Height 22, a Size(10, 50) is ignored and
                // a Size(300, 50) becomes 300×22.
                if (value.Width < Height) return;
                base.MaximumSize = new Size(value.Width, HEIGHT);
            }
        }

        public virtual Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                Invalidate();
            }
        }

        /// <summary>
        /// When set, it blocks ShowDropDown and feeds the paint style.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Hidden from the designer and not serialized, so it must be set in code. Changing it
        /// after the first opening has no effect because the content already exists.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type DropdownContentType
        {
            get
            {
                return _dropdownContentType;
            }
            set
            {
                _dropdownContentType = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Hides the popup without disposing it, so the next click shows the same popup and content
        /// again.
        /// </summary>
        public void HideDropDown()
        {
            if (_popup != null)
            {
                _popup.Hide();
            }
        }

        #endregion

        #region Events wrappers

        protected override void OnPaint(PaintEventArgs e)
        {
            // The style comes from the hover, enabled, pressed and read-only flags, with the
            // fourth flag passed as false. Text is drawn left-aligned.
            ControlRenderHelper.DrawPicker(e.Graphics, ClientRectangle, ControlRenderHelper.StyleFromFlags(_isMouseOver, Enabled, _isMouseDown, false, _isReadOnly), _image, Text, Font, true, StringAlignment.Near);
        }

        public void ClosePopup()
        {
            _popup.Close();
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Every click, including a repeat click, goes through ShowDropDown.
            ShowDropDown();
        }

        protected virtual void ShowDropDown()
        {
            if (_isReadOnly) return;
            // This hold is released in _popup_Closed, so the two calls must stay paired.
            this.KeepParentPopupOpen(true);
            BeforeDropDown?.Invoke(this);
            // DropdownContentType must derive from Control and have a public parameterless
            // constructor. The content gets InitDropDown, then InitDropDownContent, then is
            // wrapped and sized by the Popup.
            if (DropdownContentType != null && _dropdownContent == null)
            {
                _dropdownContent = (Control)Activator.CreateInstance(DropdownContentType);
                (_dropdownContent as ICustomPickerDropDown)?.InitDropDown(this);
                InitDropDownContent(_dropdownContent);
                _popup = new Popup(_dropdownContent);
                // The popup is created once, so this handler is attached only once.
                _popup.Closed += _popup_Closed;
                _popup.ResizeContents();
            }
            // Runs on every opening, after the content exists.
            OnBeforeDropDown(_dropdownContent);
            _popup.ShowBelow(this);
        }

        /// <summary>
        /// Lets drop-down content in this assembly raise Changed.
        /// </summary>
        protected internal void RaiseChanged()
        {
            Changed?.Invoke(this);
        }

        private void _popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Releases the parent popup hold taken in ShowDropDown.
            this.KeepParentPopupOpen(false);
        }

        /// <summary>
        /// Hook for subclasses. It runs once per content instance, before the Popup wraps the
        /// content.
        /// </summary>
        protected virtual void InitDropDownContent(Control content)
        {
        }

        /// <summary>
        /// Hook that runs on every opening with the existing content, just before the popup is
        /// shown.
        /// </summary>
        protected virtual void OnBeforeDropDown(Control content)
        {
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _isMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _isMouseOver = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if(_isReadOnly) _isMouseDown = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Clears the pressed state on any button release.
            _isMouseDown = false;
            Invalidate();
        }

        #endregion

    }

    public class ComboPickerBaseDesigner : ControlDesigner
    {
        public override IList SnapLines
        {
            get
            {
                // Keeps the base designer's snap lines and adds one baseline to them.
                var snapLines = base.SnapLines;
                // A baseline 15 px down lets the designer align the picker's text with labels.
                snapLines.Add(new SnapLine(SnapLineType.Baseline, 15));
                return snapLines;
            }
        }
    }

}
