/*
 * A month calendar control for WinForms that lets the user pick one date by clicking a cell.
 * Assigning Value selects the date, makes its month the shown month and calls RenderCalendar,
 * which rebuilds the list of day cells in whole weeks and calls LayoutDays to give each cell a
 * rectangle. The day grid is only built when Value is assigned, so until then only the header rows
 * are painted. OnPaint draws the weekday header, the week-number column and the cells, using the
 * selected date, the cursor position and the pressed state. A mouse release over a cell sets Value
 * and then raises Changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace SYTAREX.UI.Misc.NullableCalendar
{
    public class MonthView: Control
    {
        /// <summary>
        /// Cells of the displayed grid, in row-major order from the first Sunday. RenderCalendar
        /// rebuilds this list, LayoutDays positions it, and painting and hit-testing read it.
        /// </summary>
        List<MonthViewDay> days = new List<MonthViewDay>();

        #region Properties

        public event SimpleEventHandler Changed;

        public event SimpleEventHandler DateChanged;

        DateTime _dateSelected = DateTime.Today;

        /// <summary>
        /// Any date in the month to display. Only its month and year are used to build the grid.
        /// </summary>
        DateTime _dateShow = DateTime.Today;

        DateTime _dateFirstDisplayed = DateTime.Today;

        private string[] WEEK_DAYS = new string[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };

        public DateTime Value
        {
            get { return _dateSelected; }
            set
            {
                // Only the date part is kept, so the equality tests against cell dates and
                // DateTime.Today in OnPaint ignore any time of day passed in.
                _dateSelected = _dateShow = value.Date;
                RenderCalendar();
                #region Event Char Trigger Code Section
                // DateChanged is raised on every assignment, including assignments made in code. A
                // click raises DateChanged first and then Changed.
                DateChanged?.Invoke(this);
                #endregion
            }
        }

        /// <summary>
        /// Index of the last grid row, which is one less than the row count. LayoutDays divides by
        /// _rows + 1 for this reason.
        /// </summary>
        int _rows;

        #endregion

        #region Constructor

        public MonthView()
        {
            // ResizeRedraw repaints the whole control on resize. The double-buffering flags keep
            // the frequent Invalidate calls from the mouse handlers from flickering.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        #endregion

        #region Calendar Rendering

        private void RenderCalendar()
        {
            days.Clear();

            // Reset iterators
            int x = 0, y = 0;

            // The grid starts on a Sunday, so column 0 is always Sunday and lines up with
            // WEEK_DAYS.
            DateTime date = _dateFirstDisplayed = _dateShow.FirstDayOfMonth().PreviousSunday();

            // Adds days to list "days" starting at the Sunday before the first of the month
            while (true)
            {
                MonthViewDay day = new MonthViewDay(date, x, y);
                days.Add(day);
                date = date.AddDays(1);

                x++;
                if (x > 6)
                {
                    // The check runs only after a row is full, so the trailing days of the next
                    // month that complete the last week stay in the grid. The year test covers
                    // December, whose following month number is 1.
                    if (date.Month > _dateShow.Month || date.Year > _dateShow.Year)
                        break;
                    x = 0;
                    y++;
                }
            }
            // Example: a 31-day month starting on a Wednesday fills rows 0 to 4, so the loop stops
            // with y = 4 and the month takes five rows.
            _rows = y;

            LayoutDays();
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutDays();
        }

        float dayWidth, dayHeight;
        private const int HEADING_DAY_SIZE = 20;
        private const int HEADING_WEEK_SIZE = 20;
        
        // Defines the rectangle that each day will be occupying
        private void LayoutDays()
        {
            // Before the first RenderCalendar, _rows is 0 and days is empty, so there is nothing
            // to lay out.
            if (_rows < 1)
                return;

            // These are integer divisions, stored afterwards as floats. With Width 165, (165 - 20)
            // / 7 gives 20, not about 20.7.
            dayWidth = (Width - HEADING_WEEK_SIZE) / 7;
            // One pixel is kept back so the bottom border of the last row stays inside the
            // control.
            dayHeight = ((Height-1) - HEADING_DAY_SIZE) / (_rows + 1);
            
            foreach (var day in days)
            {
                day.Region = new RectangleF(
                         day.X * dayWidth + HEADING_DAY_SIZE,
                         day.Y * dayHeight + HEADING_WEEK_SIZE,
                        dayWidth,
                        dayHeight);
            }
        }

        #endregion

        #region User Interactions & Rendering

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Repainting on every move keeps the hover highlight following the cursor.
            Invalidate();
        }

        bool _isMouseDown;
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _isMouseDown = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _isMouseDown = false;
            // MouseEventArgs.Location is already in client coordinates, which is the space the
            // cell regions use. A release outside every cell, for example on a header strip,
            // selects nothing.
            MonthViewDay day = GetDate(e.Location);
            if (day != null)
            {
                Value = day.Day;
                #region Event Char Trigger Code Section
                Changed?.Invoke(this);
                #endregion
            }
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // OnPaint takes the hover state from the live cursor position, so one repaint after
            // the cursor leaves removes the highlight.
            Invalidate();
        }

        // Input: Mouse's last position;Finds date that was last clicked runs over list
        private MonthViewDay GetDate(Point location)
        {
            Point originalLocation = location;
            PointToClient(location);
            foreach (var day in days)
            {
                if (day.Region.Contains(originalLocation))
                    return day;
            }
            return null;
        }

        #endregion

        #region Event Handlers

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Cursor.Position is in screen coordinates and must be converted before it is tested
            // against the cell regions.
            Point mouse = PointToClient(Cursor.Position);

            Graphics g = e.Graphics;

            g.FillRectangle(Brushes.White, ClientRectangle);

            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (StringFormat drawFormat = new StringFormat())
            using (Font fontSmall = new Font("Tahoma",9f, FontStyle.Regular))
            using (Font fontMonthBold = new Font(fontSmall, FontStyle.Bold))
            {
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Center;
                using (Font font = new Font("Tahoma", 8f))
                {
                    var dayRenderBox = new RectangleF(HEADING_WEEK_SIZE,
                        0,
                        dayWidth, 
                        HEADING_DAY_SIZE);


                    var day = new DateTime(_dateShow.Year, _dateShow.Month, 1);

                    // The weekday names start after the week-number column and step one cell width
                    // at a time.
                    for (int i = 0; i < 7; i++)
                    {
                        g.DrawString(WEEK_DAYS[i], font, Brushes.Black, dayRenderBox, drawFormat);
                        dayRenderBox.X += dayWidth;
                    }

                    // Draws weeks
                    drawFormat.Alignment = StringAlignment.Far;
                    // Week numbers count up from the week of the first of the month, one per row,
                    // for six rows whatever the month's actual row count.
                    int week = day.WeekOfYear();
                    // Far alignment right-aligns the numbers, and the -2 offset keeps them just
                    // clear of the grid's left edge.
                    dayRenderBox = new RectangleF(-2f, 
                                                HEADING_DAY_SIZE, 
                                                HEADING_WEEK_SIZE, 
                                                dayHeight);
                    for (int i = 0; i < 6; i++)
                    {
                        g.DrawString(week.ToString(), font, Brushes.Black, dayRenderBox, drawFormat);
                        dayRenderBox.Y += dayHeight;
                        week++;
                    }
                }
                drawFormat.Alignment = StringAlignment.Center;
                foreach (var day in days)
                {
                    if (day.Day.DayOfWeek == DayOfWeek.Saturday || day.Day.DayOfWeek == DayOfWeek.Sunday)
                    {
                        g.FillRectangle(Brushes.WhiteSmoke, day.Region.ToRectangle());
                    }
                    g.DrawRectangle(Pens.LightGray, day.Region.ToRectangle());
                }

                // Draws the cell on and which the mouse currently resides
                foreach (var day in days)
                {
                    // The selected cell is checked first, so its highlight wins over the hover and
                    // pressed looks.
                    if (day.Day == _dateSelected)
                        g.DrawBox(day.Region, StandardColors.ComboFillSelected, StandardColors.ComboBorderMouseOver);
                    else if (day.Region.Contains(mouse))
                    {
                        if (_isMouseDown)
                            g.DrawBox(day.Region, StandardColors.ComboFillPressed, StandardColors.ComboBorderMouseOver);
                        else
                            g.DrawBox(day.Region, StandardColors.ComboFillMouseOver, StandardColors.ComboBorderMouseOver);
                    }
                    
                    // Days from the neighbouring months are drawn in silver. Within the shown
                    // month, the selected date is bold and today is blue.
                    if (day.Day.Month == _dateShow.Month)
                    {
                        var dateString = day.Day.Day.ToString();

                        if (day.Day == _dateSelected)
                            g.DrawString(dateString, fontMonthBold, Brushes.Black, day.Region, drawFormat);
                        else if (day.Day == DateTime.Today)
                            g.DrawString(dateString, fontSmall, Brushes.Blue, day.Region, drawFormat);
                        else
                            g.DrawString(dateString, fontSmall, Brushes.Black, day.Region, drawFormat);
                    }
                    else
                        g.DrawString(day.Day.Day.ToString(), fontSmall, Brushes.Silver, day.Region, drawFormat);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// One grid cell. X is the column (0 is Sunday), Y is the row, and Region is filled in later by
    /// LayoutDays.
    /// </summary>
    internal class MonthViewDay
    {
        internal DateTime Day;

        internal RectangleF Region;

        internal int X, Y;

        public MonthViewDay(DateTime day, int x, int y)
        {
            this.Day = day;
            this.X = x;
            this.Y = y;
        }
    }
}
