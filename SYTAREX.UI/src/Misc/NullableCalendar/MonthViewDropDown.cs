/*
 * A calendar drop-down panel that combines a MonthView with a five-year row, two six-month rows
 * and Today/Clear buttons. Picking a year or month rebuilds the date from the current Value,
 * clamping the day to the new month's length. When the MonthView raises Changed or DateChanged,
 * the handlers first re-sync the rows through UpdateLists and then raise the panel's event of the
 * same name. The Today button sets Value and raises Changed, while Clear only raises ClearClicked.
 */
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc.NullableCalendar
{
    public class MonthViewDropDown : UserControl
    {
        private IContainer components;

        private RowList listMonths1;

        private RowList listYears;

        private RowList listMonths2;

        private MonthView month;

        private StackLayoutPanel stackLayout;

        internal ToolButton cmdToday;

        internal ToolButton cmdClear;

        /// <summary>
        /// Only read inside UpdateLists, so a new ShowClear value shows on the button at the next
        /// list update.
        /// </summary>
        private bool _showClear = true;

        public event SimpleEventHandler ClearClicked;

        public event SimpleEventHandler Changed;

        public event SimpleEventHandler DateChanged;

        public DateTime Value
        {
            get
            {
                return month.Value;
            }
            set
            {
                month.Value = value;
            }
        }

        public bool ShowClear
        {
            get
            {
                return _showClear;
            }
            set
            {
                _showClear = value;
            }
        }

        public MonthViewDropDown()
        {
            InitializeComponent();
            // Min and max are set to the same size, so the control cannot be resized away from
            // 239x257.
            MinimumSize = (MaximumSize = new System.Drawing.Size(239, 257));
            Size = new System.Drawing.Size(239, 257);
            InitMonthList();
            UpdateLists();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Width = 237;
        }

        private void month_Changed(object Sender)
        {
            UpdateLists();
            if (Changed != null)
            {
                Changed(this);
            }
        }

        private void UpdateLists()
        {
            cmdClear.Visible = _showClear;
            InitYearList();
            // Both rows get the same key, but only one of them holds it: month 8 matches only
            // listMonths2, and month 3 matches only listMonths1.
            listMonths1.SelectedItem = month.Value.Month.ToString();
            listMonths2.SelectedItem = month.Value.Month.ToString();
        }

        private void InitYearList()
        {
            listYears.Clear();
            // Builds a five-year window centred on the current year, so 2018 gives 2016 to 2020.
            // It is rebuilt on every update, so the window moves with the value.
            for (int i = month.Value.Year - 2; i <= month.Value.Year + 2; i++)
            {
                listYears.AddItem(i.ToString(), null);
            }
            listYears.LayoutItems();
            listYears.SelectedItem = month.Value.Year.ToString();
        }

        public void InitMonthList()
        {
            listMonths1.AddItem("1", "Jan", null);
            listMonths1.AddItem("2", "Feb", null);
            listMonths1.AddItem("3", "Mar", null);
            listMonths1.AddItem("4", "Apr", null);
            listMonths1.AddItem("5", "May", null);
            listMonths1.AddItem("6", "Jun", null);
            listMonths1.LayoutItems();
            listMonths2.AddItem("7", "Jul", null);
            listMonths2.AddItem("8", "Aug", null);
            listMonths2.AddItem("9", "Sep", null);
            listMonths2.AddItem("10", "Oct", null);
            listMonths2.AddItem("11", "Nov", null);
            listMonths2.AddItem("12", "Dec", null);
            listMonths2.LayoutItems();
        }

        /// <summary>
        /// Shared by both month rows. Keeps year and day but clamps the day, so 31 Jan 2019 moved
        /// to February gives 28 Feb 2019.
        /// </summary>
        private void MonthChanged(object Sender)
        {
            int num = SafeDataCaster.ToInt((Sender as RowList).SelectedItem, 0);
            DateTime value = new DateTime(Value.Year, num, 1);
            int day = Value.Day;
            if (day > DateTime.DaysInMonth(value.Year, value.Month))
            {
                day = DateTime.DaysInMonth(value.Year, value.Month);
            }
            Value = new DateTime(value.Year, value.Month, day);
        }

        private void listYears_Changed(object Sender)
        {
            // Same clamping as MonthChanged, but for the year: 29 Feb 2020 moved to 2021 gives 28
            // Feb 2021.
            int year = SafeDataCaster.ToInt((Sender as RowList).SelectedItem, 0);
            DateTime value = new DateTime(year, Value.Month, 1);
            int day = Value.Day;
            if (day > DateTime.DaysInMonth(value.Year, value.Month))
            {
                day = DateTime.DaysInMonth(value.Year, value.Month);
            }
            Value = new DateTime(value.Year, value.Month, day);
        }

        private void cmdToday_Click(object sender, EventArgs e)
        {
            // Raises Changed itself, apart from whatever the MonthView raises when its value is
            // set.
            Value = DateTime.Today;
            if (Changed != null)
            {
                Changed(this);
            }
        }

        private void cmdClear_Click(object sender, EventArgs e)
        {
            if (ClearClicked != null)
            {
                ClearClicked(this);
            }
        }

        private void month_DateChanged(object Sender)
        {
            UpdateLists();
            if (DateChanged != null)
            {
                DateChanged(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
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
        /// Wires listYears to listYears_Changed and both month rows to MonthChanged. The
        /// MonthView's Changed and DateChanged events go to the relay handlers.
        /// </summary>
        private void InitializeComponent()
        {
            cmdToday = new ToolButton();
            cmdClear = new ToolButton();
            stackLayout = new StackLayoutPanel();
            listYears = new RowList();
            listMonths1 = new RowList();
            listMonths2 = new RowList();
            month = new MonthView();
            stackLayout.SuspendLayout();
            SuspendLayout();
            cmdToday.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            cmdToday.BackgroundStyle = ToolButton.ToolButtonBackground.Invisible;
            cmdToday.ButtonStyle = ToolButton.ToolButtonStyle.RowFull;
            cmdToday.ButtonType = ToolButton.ToolButtonType.Normal;
            cmdToday.Checked = false;
            cmdToday.CustomDraw = null;
            cmdToday.DialogResult = DialogResult.None;
            cmdToday.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.Always;
            cmdToday.DropDownControl = null;
            cmdToday.DropDownMenu = null;
            cmdToday.Font = new System.Drawing.Font("Tahoma", 8.25f);
            cmdToday.Image = Resources.CalendarMove;
            cmdToday.Location = new System.Drawing.Point(23, 234);
            cmdToday.Margin = new Padding(2);
            cmdToday.MaximumSize = new System.Drawing.Size(200, 22);
            cmdToday.MinimumSize = new System.Drawing.Size(24, 22);
            cmdToday.Name = "cmdToday";
            cmdToday.ShowArrow = false;
            cmdToday.ShowDisabledBackground = true;
            cmdToday.Size = new System.Drawing.Size(88, 22);
            cmdToday.TabIndex = 7;
            cmdToday.Text = "Go to Today";
            cmdToday.TextAlignment = ToolButton.TextAlignments.Left;
            cmdToday.Click += new EventHandler(cmdToday_Click);
            cmdClear.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            cmdClear.BackgroundStyle = ToolButton.ToolButtonBackground.Invisible;
            cmdClear.ButtonStyle = ToolButton.ToolButtonStyle.RowFull;
            cmdClear.ButtonType = ToolButton.ToolButtonType.Normal;
            cmdClear.Checked = false;
            cmdClear.CustomDraw = null;
            cmdClear.DialogResult = DialogResult.None;
            cmdClear.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.Always;
            cmdClear.DropDownControl = null;
            cmdClear.DropDownMenu = null;
            cmdClear.Font = new System.Drawing.Font("Tahoma", 8.25f);
            cmdClear.Image = Resources.EditDelete;
            cmdClear.Location = new System.Drawing.Point(194, 234);
            cmdClear.Margin = new Padding(2);
            cmdClear.MaximumSize = new System.Drawing.Size(200, 22);
            cmdClear.MinimumSize = new System.Drawing.Size(24, 22);
            cmdClear.Name = "cmdClear";
            cmdClear.ShowArrow = false;
            cmdClear.ShowDisabledBackground = true;
            cmdClear.Size = new System.Drawing.Size(24, 22);
            cmdClear.TabIndex = 7;
            cmdClear.TextAlignment = ToolButton.TextAlignments.Left;
            cmdClear.Click += new EventHandler(cmdClear_Click);
            stackLayout.Controls.Add(listYears);
            stackLayout.Controls.Add(listMonths1);
            stackLayout.Controls.Add(listMonths2);
            stackLayout.Controls.Add(month);
            stackLayout.Dock = DockStyle.Top;
            stackLayout.FlowDirection = FlowDirection.TopDown;
            stackLayout.Location = new System.Drawing.Point(0, 0);
            stackLayout.Name = "stackLayout";
            stackLayout.Padding = new Padding(3);
            stackLayout.Size = new System.Drawing.Size(221, 235);
            stackLayout.TabIndex = 6;
            listYears.Alignment = CaptionAlignments.Center;
            listYears.AllowEmptySelection = false;
            listYears.ButtonPadding = 1;
            listYears.ColorHilight = System.Drawing.Color.FromArgb(255, 220, 80);
            listYears.ColorNormal = System.Drawing.Color.AliceBlue;
            listYears.ColorSelected = System.Drawing.Color.FromArgb(255, 185, 40);
            listYears.FixedWidth = 45;
            listYears.HideInactiveOptions = false;
            listYears.Location = new System.Drawing.Point(3, 3);
            listYears.Margin = new Padding(0, 0, 0, 5);
            listYears.Name = "listYears";
            listYears.SelectedItem = "";
            listYears.ShowSelectedFirst = false;
            listYears.Size = new System.Drawing.Size(215, 23);
            listYears.TabIndex = 2;
            listYears.Text = "rowList1";
            listYears.Changed += new SimpleEventHandler(listYears_Changed);
            listMonths1.Alignment = CaptionAlignments.Center;
            listMonths1.AllowEmptySelection = false;
            listMonths1.ButtonPadding = 1;
            listMonths1.ColorHilight = System.Drawing.Color.FromArgb(255, 220, 80);
            listMonths1.ColorNormal = System.Drawing.Color.AliceBlue;
            listMonths1.ColorSelected = System.Drawing.Color.FromArgb(255, 185, 40);
            listMonths1.FixedWidth = 37;
            listMonths1.HideInactiveOptions = false;
            listMonths1.Location = new System.Drawing.Point(3, 31);
            listMonths1.Margin = new Padding(0, 0, 0, 1);
            listMonths1.Name = "listMonths1";
            listMonths1.SelectedItem = "";
            listMonths1.ShowSelectedFirst = false;
            listMonths1.Size = new System.Drawing.Size(215, 23);
            listMonths1.TabIndex = 3;
            listMonths1.Text = "rowList1";
            listMonths1.Changed += new SimpleEventHandler(MonthChanged);
            listMonths2.Alignment = CaptionAlignments.Center;
            listMonths2.AllowEmptySelection = false;
            listMonths2.ButtonPadding = 1;
            listMonths2.ColorHilight = System.Drawing.Color.FromArgb(255, 220, 80);
            listMonths2.ColorNormal = System.Drawing.Color.AliceBlue;
            listMonths2.ColorSelected = System.Drawing.Color.FromArgb(255, 185, 40);
            listMonths2.FixedWidth = 37;
            listMonths2.HideInactiveOptions = false;
            listMonths2.Location = new System.Drawing.Point(3, 55);
            listMonths2.Margin = new Padding(0, 0, 0, 0);
            listMonths2.Name = "listMonths2";
            listMonths2.Padding = new Padding(0, 3, 0, 0);
            listMonths2.SelectedItem = "";
            listMonths2.ShowSelectedFirst = false;
            listMonths2.Size = new System.Drawing.Size(215, 23);
            listMonths2.TabIndex = 4;
            listMonths2.Text = "rowList1";
            listMonths2.Changed += new SimpleEventHandler(MonthChanged);
            month.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            month.Location = new System.Drawing.Point(3, 84);
            month.Margin = new Padding(0, 6, 0, 0);
            month.Name = "month";
            month.Padding = new Padding(0, 3, 0, 0);
            month.Size = new System.Drawing.Size(215, 148);
            month.TabIndex = 5;
            month.Text = "monthView1";
            month.Value = new System.DateTime(2018, 2, 27, 0, 0, 0, 0);
            month.Changed += new SimpleEventHandler(month_Changed);
            month.DateChanged += new SimpleEventHandler(month_DateChanged);
            AutoScaleMode = AutoScaleMode.None;
            BackColor = System.Drawing.Color.White;
            Controls.Add(cmdToday);
            Controls.Add(cmdClear);
            Controls.Add(stackLayout);
            Name = "MonthViewDropDown";
            Size = new System.Drawing.Size(221, 258);
            stackLayout.ResumeLayout(performLayout: false);
            ResumeLayout(performLayout: false);
        }
    }
}
