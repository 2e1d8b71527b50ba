/*
 * Shows a date on a tool strip drop-down button and lets the user pick a new one from a month
 * calendar in a popup. The selected date lives in _value and is pushed into the calendar each time
 * the drop-down opens. When the calendar reports a change, the value is read back, the popup
 * closes, the text is refreshed and Changed is raised. Painting and preferred size both use a bold
 * copy of the item font, so the measured width matches the drawn text.
 */
using SYTAREX.UI.Misc.NullableCalendar;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;


namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// date selection toolstrip control
    /// </summary>
    public class ToolStripDropDownCalendar : ToolStripDropDownButtonEx
    {
        MonthViewDropDown calendar;

        Popup _dropDown;
        public event SimpleEventHandler Changed;

        /// <summary>
        /// Starts as today's date at midnight; the Value setter also drops the time part.
        /// </summary>
        DateTime _value = System.DateTime.Now.Date;
        public ToolStripDropDownCalendar() : base()
        {
            calendar = new MonthViewDropDown();
            calendar.Font = new Font("Tahoma", 9f);
            calendar.Changed += Calendar_DateSelected;
            calendar.BorderStyle = BorderStyle.FixedSingle;
            calendar.ShowClear = false;
            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ShowButtonAlways = true;

            Image = Resources.Calendar;

            // Reading Handle forces the calendar's window handle to be created before it is
            // wrapped in the popup.
            IntPtr intPtr = calendar.Handle;
            DropDown = new Popup(calendar);
            UpdateDisplay();
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            if (Enabled)
            {
                if (Pressed)
                    ControlRenderHelper.DrawCombo(e.Graphics, e.ClipRectangle, Color.Orange,
                        StandardColors.ComboBorderMouseOver, Image, Text,
                        new Font(Font, FontStyle.Bold));
                else if (Selected)
                    ControlRenderHelper.DrawCombo(e.Graphics, e.ClipRectangle, StandardColors.ComboFillMouseOver,
                        StandardColors.ComboBorderMouseOver, Image, Text,
                        new Font(Font, FontStyle.Bold));
                else
                    ControlRenderHelper.DrawCombo(e.Graphics, e.ClipRectangle, Color.WhiteSmoke,
                       Color.DimGray, Image, Text, new Font(Font, FontStyle.Bold));
            }
            else
                ControlRenderHelper.DrawCombo(e.Graphics, e.ClipRectangle, StandardColors.ComboFillDisabled,
                    Color.DimGray, Image, Text, new Font(Font, FontStyle.Bold));

        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            Size retVal = base.GetPreferredSize(constrainingSize);

            // Width is 8 pixels of margin per side, plus the image and a 4-pixel gap, plus the
            // bold text width: a 16-pixel image and 70-pixel text give 16 + 20 + 70 = 106. Height
            // comes from the base class.
            int intWidth = 2 * 8;
            if (Image != null)
                intWidth += Image.Width + 4;

            using (var bitmap = new Bitmap(1, 1))
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    SizeF szf = graphics.MeasureString(Text, new Font(Font, FontStyle.Bold));
                    intWidth += (int)szf.Width;
                }

            retVal.Width = intWidth;

            return retVal;
        }

        protected override void OnDropDownShow(EventArgs e)
        {
            base.OnDropDownShow(e);

            // Syncs the calendar on every open, so it shows the current value even after Value was
            // set from code.
            calendar.Value = _value;
        }

        void Calendar_DateSelected(object sender)
        {
            _value = calendar.Value;

            HideDropDown();

            UpdateDisplay();

            Changed?.Invoke(this);
        }

        public DateTime Value
        {
            get { return _value; }
            // Setting Value from code updates the text but does not raise Changed.
            set { _value = value.Date; UpdateDisplay(); }
        }

        void UpdateDisplay()
        {
            Image = Resources.Calendar;
            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

            // Text is always the date in year-month-day form with dashes.
            Text = _value.ToString("yyyy-MM-dd");
        }
    }
}
