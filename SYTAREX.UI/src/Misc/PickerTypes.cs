using System;
using System.Globalization;

namespace SYTAREX.UI.Misc
{
    /// <summary>
    /// Drop-down content that wants to know the picker that opened it.
    /// </summary>
    public interface ICustomPickerDropDown
    {
        void InitDropDown(CustomPickerBase picker);
    }
}

namespace SYTAREX.UI.Misc.NullableCalendar
{
    /// <summary>
    /// Date and time picker whose drop-down is the DateTimeDropDown calendar. The box shows the
    /// date in the current culture's short date and time format.
    /// </summary>
    public class NullableDatePicker : CustomPickerBase
    {
        private DateTime _dateTime = DateTime.Today;

        public NullableDatePicker() : base()
        {
            DropdownContentType = typeof(DateTimeDropDown);
            Text = _dateTime.ToString("g", CultureInfo.CurrentCulture);
        }

        public DateTime DateTime
        {
            get { return _dateTime; }
            set
            {
                _dateTime = value;
                Text = _dateTime.ToString("g", CultureInfo.CurrentCulture);
                Invalidate();
            }
        }
    }
}
