using System;
using System.Drawing;
using System.Windows.Forms; // UserControl

namespace SYTAREX.UI
{
    /// <summary>
    /// A Border can be added to the control by wrapping the containing panel (here, Panel1, Panel2) in a BorderControl, just straighforwardly,
    /// say when you add the control to the form.  You can change the bordersize any time afterward.  The menu and/or the eventhandler to
    /// change the border width may be left out if you wish, but that preserves the exact functionality tested for synchronized controls, 
    /// with which it was developed.  For better operation, maybe you should make the height of this control three units less than the height
    /// of the object it contains.  The height of the control and its border are preserved even when the border is changed by the eventhandler
    /// that allows the user to change it.
    /// 
    /// Add panel with added borders to form:
    /// 
    ///     var e = new Edit(MyList);
    ///     Panel1.Controls.Add(new BorderControl(e));
    /// </summary>
    internal class BorderControl : UserControl
    {
        private int _borderWidth = 3;
        /// <summary>
        /// This is always twice _borderWidth, and the BorderWidth setter keeps the two in step.
        /// </summary>
        private int _borderDoubleWidth = 6; // to simplify resizing below, which has to count the border on both sides

        private Control _userControl;

        public BorderControl(Control userControl)
        {
            _userControl = userControl;
            // The wrapped control is not placed inside the border until OnResize runs.
            Controls.Add(_userControl);
        }

        public int BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                // Assigning the same width again changes nothing. A new width reaches the wrapped
                // control at once, through OnResize.
                if (_borderWidth != value)
                {
                    _borderWidth = value;
                    _borderDoubleWidth = _borderWidth + _borderWidth;

                    OnResize(EventArgs.Empty);    // <------ This fires OnResize for whatever derived class of Control is being resized (assigning the unchanged Size raises none). 
                }
            }
        }

        /// <summary>
        /// _userControl is null until the constructor body runs, so any resize raised earlier skips
        /// the placement.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Make the user control exactly the right size to fill its container -- overlapping the borders, opposite sides
            if (_userControl != null)
            {
                Size size = Size;
                _userControl.Location = new Point(_borderWidth, _borderWidth);
                // A 200x100 control with width 3 puts the child at (3,3) sized 194x94, leaving a
                // 3-pixel band on every side.
                _userControl.Size = new Size(size.Width - _borderDoubleWidth, size.Height - _borderDoubleWidth);
            }

            // The base call comes after the child is placed, so Resize handlers see the child's
            // new bounds.
            base.OnResize(e);
            return;
        }
    }
}
