/*
 * Holds the hours for each time type of one weekday and paints that day as one column of a grid: a
 * caption, one cell per time type, and the total beneath. The column position comes from the
 * DayOfWeek value and the row from the time type index. CellAtPoint maps a point back through the
 * same GetRect, so painting and hit testing stay aligned.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace SYTAREX.UI.Misc
{
    public class HourChartDay
    {
        const int DAY_WIDTH = 45;
        const int DAY_HEGHT = 300;
        const int UNIT_HEIGHT = 22;
        const int UNIT_PAD = 2;

        int i;
        /// <summary>
        /// Has one entry per TimeTypes member, indexed by the enum's integer value.
        /// </summary>
        internal System.Single[] shifts;

        public float ST { get { return shifts[0]; } }
        public float OT { get { return shifts[1]; } }
        public float DT { get { return shifts[2]; } }
        public float TT { get { return shifts[3]; } }

        public HourChartDay(DayOfWeek dayOfWeek)
        {
            DayOfWeek = dayOfWeek;
            // The array length follows the number of TimeTypes names, and the next lines need at
            // least four. A new day starts with 8 hours of ST and 0 of the others.
            shifts = new float[Enum.GetNames(typeof(TimeTypes)).Length];

            shifts[0] = 8f;
            shifts[1] = 0f;
            shifts[2] = 0f;
            shifts[3] = 0f;

        }
        internal DayOfWeek DayOfWeek { get; set; }

        internal float GetValue(TimeTypes timeType) { return shifts[(int)timeType]; }
        internal void SetValue(TimeTypes timeType, float value)
        {
            shifts[(int)timeType] = value;
        }
        /// <summary>
        /// Takes the first three letters of the enum name, such as Mon for Monday.
        /// </summary>
        public string DayCaption { get { return DayOfWeek.ToString().Substring(0, 3); } }
        internal void Paint(Graphics g, Font font, StringFormat format, Point ptMouse, bool isMouseDown)
        {
            Rectangle rect = RectCaption;
            g.DrawString(DayCaption, font, Brushes.Gray, rect, format);


            for (int i = 0; i < shifts.Length; i++)
            {

                rect = GetRect(i);
                Color bkColor = Color.White;
                if (rect.ContainsValid(ptMouse))
                {
                    if (isMouseDown)
                    {
                        bkColor = StandardColors.ToolFillPressed;
                    }
                    else
                    {
                        bkColor = StandardColors.ToolFillMouseOver;
                    }
                }
                g.DrawBox(rect, bkColor, Color.DarkGray, 0, 1);
                g.DrawString(shifts[i].ToString("0.#"), font, Brushes.Black, rect, format);



            }


            // After the loop rect holds the last cell, so the total is drawn one row below it;
            // with four types that is y = 88 + 22 = 110.
            rect.Y += UNIT_HEIGHT;
            g.DrawString(SumShifts.ToString(), new Font(font, FontStyle.Regular), Brushes.Gray, rect, format);


        }
        /// <summary>
        /// Adds up all types, such as 8 + 2 + 0 + 0 = 10.
        /// </summary>
        private float SumShifts
        {
            get
            {
                float sum = 0;

                for (int i = 0; i < shifts.Length; i++)
                {
                    sum += shifts[i];
                }
                return sum;
            }
        }
        void DrawCell(Graphics g, Font font, StringFormat format, Rectangle rect, float hours, Point ptMouse, bool isMouseDown)
        {
            Color bkColor = Color.White;
            if (rect.ContainsValid(ptMouse))
            {
                if (isMouseDown)
                {
                    bkColor = StandardColors.ToolFillPressed;
                }
                else
                {
                    bkColor = StandardColors.ToolFillMouseOver;
                }
            }
            g.DrawBox(rect, bkColor, Color.DarkGray, 0, 1);
            g.DrawString(hours.ToString("0.#"), font, Brushes.Black, rect, format);
        }

        internal int X
        {
            // Sunday, with value 0, lands at x = 45 and Saturday at 315, leaving the first 45
            // pixels free.
            get { return ((int)DayOfWeek + 1) * DAY_WIDTH; }
        }
        internal Rectangle RectCaption
        {
            get
            {
                return new Rectangle(X, 0, DAY_WIDTH, UNIT_HEIGHT);
            }
        }
        internal Rectangle GetRect(int shift)
        {
            // Row 0 is the caption, so time type i sits in row i + 1; for i = 2 that is y = 66.
            return new Rectangle(X, (UNIT_HEIGHT) * (shift + 1), DAY_WIDTH, UNIT_HEIGHT);
        }

        /// <summary>
        /// On a miss it returns false, with ST and an empty rectangle in the out values.
        /// </summary>
        internal bool CellAtPoint(Point pt, out Rectangle rectCell, out TimeTypes timeType)
        {
            for (int i = 0; i < shifts.Length; i++)
            {
                var rect = GetRect(i);
                if (rect.ContainsValid(pt))
                {
                    timeType = (TimeTypes)i;
                    rectCell = rect;
                    return true;
                }

            }
            timeType = TimeTypes.ST;
            rectCell = Rectangle.Empty;
            return false;
        }


        /// <summary>
        /// Copies by index over this day's length; both arrays are sized from TimeTypes, so the
        /// lengths match.
        /// </summary>
        internal void CopyFrom(HourChartDay source)
        {
            for (int i = 0; i < shifts.Length; i++)
            {
                shifts[i] = source.shifts[i];
            }
        }
        internal void CopyFrom(HourChartDay source, TimeTypes timeType)
        {
            shifts[(int)timeType] = source.shifts[(int)timeType];
        }
    }


}
