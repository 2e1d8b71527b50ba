/*
 * Holds a span between two DateTime values with Start never after End, and provides its inclusive
 * day count, an overlap test and the intersection of two ranges.
 */
using System;

namespace SYTAREX.Services
{
    public class DateRange
    {
        public DateTime Start { get; set; } = DateTime.Today;
        public DateTime End { get; set; } = DateTime.Today;

        /// <summary>
        /// Arguments may come in either order, and the later value becomes End. Equal values take
        /// the else branch, which gives the same range.
        /// </summary>
        public DateRange(DateTime start, DateTime end)
        {
            if (start < end)
            {
                this.Start = start;
                this.End = end;
            } else
            {
                this.End = start;
                this.Start = end;
            }
        }

        public DateRange()
        {
        }

        public int Days
        {
            // The count is inclusive: 1 Jan to 3 Jan gives 2 + 1 = 3. TimeSpan.Days drops partial
            // days, so different times of day can lower the count.
            get { return ((End - Start).Days + 1); }
        }

        public bool Overlaps(DateRange range)
        {
            return ((range.Start >= this.Start) && (range.Start <= this.End)) || 
                ((range.End >= this.Start) && (range.End <= this.End)) || 
                ((range.Start <= this.Start) && (range.End >= this.End)) ||
                ((this.Start <= range.Start) && (this.End >= range.End));
        }

        public DateRange And(DateRange range2)
        {
            if (!this.Overlaps(range2))
            {
                // Ranges that do not overlap give a range at DateTime.MinValue rather than null.
                return new DateRange(DateTime.MinValue, DateTime.MinValue);
            } else
            {
                DateRange range12 = new DateRange();
                // The intersection keeps the later start and the earlier end, both cut to midnight
                // by .Date. The overlap test above compares full times.
                if (this.Start.Date >= range2.Start.Date)
                {
                    range12.Start = this.Start.Date;
                } else
                {
                    range12.Start = range2.Start.Date;
                }

                if (this.End.Date <= range2.End.Date)
                {
                    range12.End = this.End.Date;
                }
                else
                {
                    range12.End = range2.End.Date;
                }

                return range12;
            }
        }

    }
}
