/*
 * Lets a user choose a date and time: a year row, two month rows and a month grid pick the date,
 * and a time selector picks the hour and minute. Picking a year or month builds a new DateTime,
 * clamps the day to the target month, and writes it through Value into both the grid and the time
 * selector. The grid's Changed and DateChanged handlers call UpdateLists to bring the rows back in
 * step, then forward the event to this control's listeners. Time edits skip Value and write
 * straight into the picker given to InitDropDown, so InitDropDown must be called before the time
 * can change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Misc.NullableCalendar
{
    /// <summary>
    /// A drop-down made of year and month rows, a month grid and a time selector. It keeps the rows
    /// in step with the grid's date.
    /// </summary>
    public class DateTimeDropDown : UserControl, ICustomPickerDropDown
    {
        /// <summary>
        /// Set only by InitDropDown and read only by timeView_Changed.
        /// </summary>
        private CustomPickerBase _picker;

        private IContainer components;
        private RowList listMonths1;
        private RowList listYears;
        private RowList listMonths2;
        private MonthView month;
        private StackLayoutPanel stackLayout;
        internal Plastic.ToolButton cmdToday;
        internal Plastic.ToolButton cmdClear;
        protected internal TimeView timeView;

        public event SimpleEventHandler ClearClicked;

        public event SimpleEventHandler Changed;

        public event SimpleEventHandler DateChanged;

        public DateTimeDropDown()
        {
            // InitializeComponent must run first because the next two calls use the rows and grid
            // it creates. UpdateLists then selects the rows that match the grid's design-time
            // date.
            this.InitializeComponent();
            InitMonthList();
            this.UpdateLists();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Applied after base.OnLoad, so it replaces the 445-pixel width set in
            // InitializeComponent.
            this.Width = 237;
        }

        public DateTime Value
        {
            get
            {
                // The date comes from the grid and the hour and minute from timeView. Seconds are
                // always zero.
                return new DateTime(this.month.Value.Year, this.month.Value.Month, this.month.Value.Day, timeView.Hour, timeView.Minute, 0);
            }
            // The grid gets the date and timeView gets the time of day from the same value.
            set
            {
                month.Value = value;
                timeView.Time = value;
            }
        }

        private bool _showClear = true;

        /// <summary>
        /// Read only inside UpdateLists, so a new setting takes effect at the next date change or
        /// Today click.
        /// </summary>
        public bool ShowClear
        {
            get { return _showClear; }
            set { _showClear = value; }
        }

        private void month_Changed(object Sender)
        {
            this.UpdateLists();
            #region Event Char Trigger Code Section
            Changed?.Invoke(this);
            #endregion
        }
        
        private void UpdateLists()
        {
            cmdClear.Visible = _showClear;
            this.InitYearList();
            // Both month rows get the same key because each row holds only six months. The key is
            // the month number as text, which matches the keys added in InitMonthList.
            this.listMonths1.SelectedItem = month.Value.Month.ToString();
            this.listMonths2.SelectedItem = month.Value.Month.ToString();
        }

        private void InitYearList()
        {
            this.listYears.Clear();
            // The year row shows five years centred on the current year, so it re-centres every
            // time the date changes.
            for (int i = month.Value.Year - 2; i <= month.Value.Year + 2; i++)
                this.listYears.AddItem(i.ToString());
            this.listYears.LayoutItems();
            this.listYears.SelectedItem = month.Value.Year.ToString();
        }
        
        /// <summary>
        /// The keys "1" to "12" are what UpdateLists selects and what MonthChanged parses back into
        /// a month number. Each row is laid out once its six items are added.
        /// </summary>
        public void InitMonthList()
        {
            this.listMonths1.AddItem("1", "Jan");
            this.listMonths1.AddItem("2", "Feb");
            this.listMonths1.AddItem("3", "Mar");
            this.listMonths1.AddItem("4", "Apr");
            this.listMonths1.AddItem("5", "May");
            this.listMonths1.AddItem("6", "Jun");
            this.listMonths1.LayoutItems();

            this.listMonths2.AddItem("7", "Jul");
            this.listMonths2.AddItem("8", "Aug");
            this.listMonths2.AddItem("9", "Sep");
            this.listMonths2.AddItem("10", "Oct");
            this.listMonths2.AddItem("11", "Nov");
            this.listMonths2.AddItem("12", "Dec");
            this.listMonths2.LayoutItems();
        }

        /// <summary>
        /// Both month rows share this handler. Sender tells which row was clicked.
        /// </summary>
        private void MonthChanged(object Sender)
        {
            int selMonth = SafeDataCaster.ToInt(((RowList)Sender).SelectedItem, 0);
            // selMonth falls back to 0 when the item cannot be parsed, and a month of 0 makes this
            // DateTime constructor throw.
            DateTime newDate = new DateTime(this.Value.Year, selMonth, 1);
            int day = this.Value.Day;
            // The day is clamped to the length of the target month. For example, 31 March changed
            // to February 2023 becomes 28 February.
            if (day > DateTime.DaysInMonth(newDate.Year, newDate.Month))
                day = DateTime.DaysInMonth(newDate.Year, newDate.Month);
            // Assigning Value updates both the grid and the time selector.
            this.Value = new DateTime(newDate.Year, newDate.Month, day, this.Value.Hour, this.Value.Minute, 0);
        }

        private void listYears_Changed(object Sender)
        {
            int selYear = SafeDataCaster.ToInt(((RowList)Sender).SelectedItem, 0);
            // selYear falls back to 0 when the item cannot be parsed, and year 0 makes this
            // constructor throw. Clamping the day here also covers 29 February moved to a year
            // that is not a leap year.
            DateTime newDate = new DateTime(selYear, this.Value.Month, 1);
            int day = this.Value.Day;
            if (day > DateTime.DaysInMonth(newDate.Year, newDate.Month))
                day = DateTime.DaysInMonth(newDate.Year, newDate.Month);
            this.Value = new DateTime(newDate.Year, newDate.Month, day, this.Value.Hour, this.Value.Minute, 0);
        }

        /// <summary>
        /// Unlike the row handlers, this handler raises Changed itself.
        /// </summary>
        private void cmdToday_Click(object sender, EventArgs e)
        {
            // DateTime.Now sets both the date and the current time of day on timeView.
            this.Value = DateTime.Now;
            #region Event Char Trigger Code Section
            Changed?.Invoke(this);
            #endregion
        }

        /// <summary>
        /// Only the event is raised here. Value is left unchanged, so the listener decides what
        /// clearing means.
        /// </summary>
        private void cmdClear_Click(object sender, EventArgs e)
        {
            #region Event Char Trigger Code Section
            ClearClicked?.Invoke(this);
            #endregion
        }

        /// <summary>
        /// Does the same row update as month_Changed but raises DateChanged instead of Changed.
        /// </summary>
        private void month_DateChanged(object Sender)
        {
            this.UpdateLists();
            #region Event Char Trigger Code Section
            DateChanged?.Invoke(this);
            #endregion
        }

        /// <summary>
        /// Must be given a NullableDatePicker, because timeView_Changed casts to that type.
        /// </summary>
        public void InitDropDown(CustomPickerBase picker)
        {
            _picker = picker;
        }

        private void timeView_Changed(object Sender)
        {
            // The cast fails unless InitDropDown was given a NullableDatePicker before the time
            // changes.
            var picker = (NullableDatePicker) _picker;
            var dt = picker.DateTime;
            // Only the hour and minute are written into the picker's own date, so the date the
            // picker already holds is kept and the grid's date is not used.
            picker.DateTime = new DateTime(dt.Year,dt.Month,dt.Day, timeView.Hour, timeView.Minute, 0);
            // Raised after the new time is stored, so listeners read the updated DateTime.
            picker.RaiseChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // Any exception thrown during disposal is swallowed here.
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the child controls and connects every handler in this class. The preset Hour,
        /// Minute, Time and grid Value stay in effect until Value is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            this.timeView = new TimeView();
            this.cmdToday = new Plastic.ToolButton();
            this.cmdClear = new Plastic.ToolButton();
            this.stackLayout = new StackLayoutPanel();
            this.listYears = new RowList();
            this.listMonths1 = new RowList();
            this.listMonths2 = new RowList();
            this.month = new MonthView();
            this.stackLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // timeView
            // 
            this.timeView.Dock = DockStyle.Right;
            this.timeView.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.timeView.Hour = 9;
            this.timeView.Location = new System.Drawing.Point(245, 0);
            this.timeView.Minute = 33;
            this.timeView.Name = "timeView";
            this.timeView.PM = false;
            this.timeView.ShowAMPM = false;
            this.timeView.Size = new System.Drawing.Size(200, 258);
            this.timeView.TabIndex = 8;
            this.timeView.Time = new System.DateTime(2019, 1, 30, 9, 33, 25, 788);
            this.timeView.Changed += new SimpleEventHandler(this.timeView_Changed);
            // 
            // cmdToday
            // 
            this.cmdToday.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdToday.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Invisible;
            this.cmdToday.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.RowFull;
            this.cmdToday.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdToday.Checked = false;
            this.cmdToday.CustomDraw = null;
            this.cmdToday.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdToday.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Always;
            this.cmdToday.DropDownControl = null;
            this.cmdToday.DropDownMenu = null;
            this.cmdToday.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdToday.Image = global::SYTAREX.UI.Properties.Resources.CalendarMove;
            this.cmdToday.Location = new System.Drawing.Point(146, 231);
            this.cmdToday.Margin = new Padding(2);
            this.cmdToday.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdToday.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdToday.Name = "cmdToday";
            this.cmdToday.ShowArrow = false;
            this.cmdToday.ShowDisabledBackground = true;
            this.cmdToday.Size = new System.Drawing.Size(88, 22);
            this.cmdToday.TabIndex = 7;
            this.cmdToday.Text = "Go to Today";
            this.cmdToday.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.cmdToday.Click += new System.EventHandler(this.cmdToday_Click);
            // 
            // cmdClear
            // 
            this.cmdClear.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdClear.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Invisible;
            this.cmdClear.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.RowFull;
            this.cmdClear.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdClear.Checked = false;
            this.cmdClear.CustomDraw = null;
            this.cmdClear.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdClear.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Always;
            this.cmdClear.DropDownControl = null;
            this.cmdClear.DropDownMenu = null;
            this.cmdClear.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdClear.Image = global::SYTAREX.UI.Properties.Resources.EditDelete;
            this.cmdClear.Location = new System.Drawing.Point(23, 231);
            this.cmdClear.Margin = new Padding(2);
            this.cmdClear.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdClear.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.ShowArrow = false;
            this.cmdClear.ShowDisabledBackground = true;
            this.cmdClear.Size = new System.Drawing.Size(24, 22);
            this.cmdClear.TabIndex = 7;
            this.cmdClear.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // stackLayout
            // 
            this.stackLayout.Controls.Add(this.listYears);
            this.stackLayout.Controls.Add(this.listMonths1);
            this.stackLayout.Controls.Add(this.listMonths2);
            this.stackLayout.Controls.Add(this.month);
            this.stackLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.stackLayout.Location = new System.Drawing.Point(0, 0);
            this.stackLayout.Name = "stackLayout";
            this.stackLayout.Padding = new Padding(3);
            this.stackLayout.Size = new System.Drawing.Size(239, 235);
            this.stackLayout.TabIndex = 6;
            // 
            // listYears
            // 
            this.listYears.Alignment = CaptionAlignments.Center;
            this.listYears.AllowEmptySelection = false;
            this.listYears.ButtonPadding = 1;
            this.listYears.ColorHilight = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (220)))), ((int) (((byte) (80)))));
            this.listYears.ColorNormal = System.Drawing.Color.AliceBlue;
            this.listYears.ColorSelected = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (185)))), ((int) (((byte) (40)))));
            this.listYears.FixedWidth = 45;
            this.listYears.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.listYears.HideInactiveOptions = false;
            this.listYears.Location = new System.Drawing.Point(3, 3);
            this.listYears.Margin = new Padding(0, 0, 0, 5);
            this.listYears.Name = "listYears";
            this.listYears.SelectedItem = "";
            this.listYears.ShowSelectedFirst = false;
            this.listYears.Size = new System.Drawing.Size(233, 23);
            this.listYears.TabIndex = 2;
            this.listYears.Text = "rowList1";
            this.listYears.Changed += new SimpleEventHandler(this.listYears_Changed);
            // 
            // listMonths1
            // 
            this.listMonths1.Alignment = CaptionAlignments.Center;
            this.listMonths1.AllowEmptySelection = false;
            this.listMonths1.ButtonPadding = 1;
            this.listMonths1.ColorHilight = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (220)))), ((int) (((byte) (80)))));
            this.listMonths1.ColorNormal = System.Drawing.Color.AliceBlue;
            this.listMonths1.ColorSelected = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (185)))), ((int) (((byte) (40)))));
            this.listMonths1.FixedWidth = 37;
            this.listMonths1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.listMonths1.HideInactiveOptions = false;
            this.listMonths1.Location = new System.Drawing.Point(3, 29);
            this.listMonths1.Margin = new Padding(0, 0, 0, 1);
            this.listMonths1.Name = "listMonths1";
            this.listMonths1.SelectedItem = "";
            this.listMonths1.ShowSelectedFirst = false;
            this.listMonths1.Size = new System.Drawing.Size(233, 23);
            this.listMonths1.TabIndex = 3;
            this.listMonths1.Text = "rowList1";
            this.listMonths1.Changed += new SimpleEventHandler(this.MonthChanged);
            // 
            // listMonths2
            // 
            this.listMonths2.Alignment = CaptionAlignments.Center;
            this.listMonths2.AllowEmptySelection = false;
            this.listMonths2.ButtonPadding = 1;
            this.listMonths2.ColorHilight = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (220)))), ((int) (((byte) (80)))));
            this.listMonths2.ColorNormal = System.Drawing.Color.AliceBlue;
            this.listMonths2.ColorSelected = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (185)))), ((int) (((byte) (40)))));
            this.listMonths2.FixedWidth = 37;
            this.listMonths2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.listMonths2.HideInactiveOptions = false;
            this.listMonths2.Location = new System.Drawing.Point(3, 55);
            this.listMonths2.Margin = new Padding(0);
            this.listMonths2.Name = "listMonths2";
            this.listMonths2.Padding = new Padding(0, 3, 0, 0);
            this.listMonths2.SelectedItem = "";
            this.listMonths2.ShowSelectedFirst = false;
            this.listMonths2.Size = new System.Drawing.Size(233, 23);
            this.listMonths2.TabIndex = 4;
            this.listMonths2.Text = "rowList1";
            this.listMonths2.Changed += new SimpleEventHandler(this.MonthChanged);
            // 
            // month
            // 
            this.month.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.month.Location = new System.Drawing.Point(3, 81);
            this.month.Margin = new Padding(0, 6, 0, 0);
            this.month.Name = "month";
            this.month.Padding = new Padding(0, 3, 0, 0);
            this.month.Size = new System.Drawing.Size(233, 148);
            this.month.TabIndex = 5;
            this.month.Text = "monthView1";
            this.month.Value = new System.DateTime(2018, 2, 27, 0, 0, 0, 0);
            this.month.Changed += new SimpleEventHandler(this.month_Changed);
            this.month.DateChanged += new SimpleEventHandler(this.month_DateChanged);
            // 
            // DateTimeDropDown
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cmdToday);
            this.Controls.Add(this.timeView);
            this.Controls.Add(this.cmdClear);
            this.Controls.Add(this.stackLayout);
            this.Name = "DateTimeDropDown";
            this.Size = new System.Drawing.Size(445, 258);
            this.stackLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
