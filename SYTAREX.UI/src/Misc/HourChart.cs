/*
 * Draws and edits a weekly grid of hours, with one HourChartDay per day from Sunday to Saturday
 * and one row per TimeTypes value. Clicking a cell places a text box over it. Enter, loss of
 * focus, a new click or an arrow key commits the typed number into that day, and the arrow keys
 * then move the box to the next cell. While the lock button is checked, a commit copies the value
 * into the same row of every other day. The XML property saves and loads the grid as D elements,
 * and Changed fires after each commit.
 */
using SYTAREX.Services;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace SYTAREX.UI.Misc
{
    //<HourChart>
    //  <D Index="0" Day="Sunday" ST="0" OT="0" DT="0" TT="4" />
    //  <D Index="1" Day="Monday" ST="8" OT="0" DT="0" TT="0" />
    //  <D Index="2" Day="Tuesday" ST="4" OT="0" DT="0" TT="0" />
    //  <D Index="3" Day="Wednesday" ST="1.25" OT="0.25" DT="0" TT="0" />
    //  <D Index="4" Day="Thursday" ST="8" OT="2" DT="0.5" TT="0" />
    //  <D Index="5" Day="Friday" ST="4" OT="0" DT="0.5" TT="0" />
    //  <D Index="6" Day="Saturday" ST="0" OT="0" DT="1" TT="0" />
    //</HourChart>
    public class HourChart : Control
    {
        /// <summary>
        /// Set between press and release and passed to every Paint call, so cells and buttons can
        /// draw a pressed look.
        /// </summary>
        bool isMouseDown = false;
        private GDIButton menuButton = new GDIButton();
        private GDIButton buttonLock = new GDIButton();

        #region Fields
        /// <summary>
        /// Holds seven entries after InitFullWeek, each at the index of its DayOfWeek value, which
        /// CopyDay and the lock loop rely on.
        /// </summary>
        private List<HourChartDay> items = new List<HourChartDay>();
        /// <summary>
        /// Point.Empty means the mouse is outside the control, so no cell is drawn as hovered.
        /// </summary>
        private Point ptMouse = Point.Empty;
        private TextBox editBox;
        /// <summary>
        /// Index into items of the cell being edited; editTimeType picks its row.
        /// </summary>
        private int editDay = 0;
        private TimeTypes editTimeType = TimeTypes.ST;
        #endregion

        #region Contructor
        public HourChart()
        {
            // ResizeRedraw repaints the whole grid on resize, and the double-buffer flags stop
            // flicker from the Invalidate calls on every mouse move.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            InitFullWeek();
            this.menuButton.Image = Resources.Hamburger;
            // Reading Handle forces the window handle to exist so the button can size itself
            // against it.
            this.menuButton.AutoSize(this.Handle, 3);
            this.menuButton.PositionRelative(this.ClientRectangle, RectAlignment.TL, 2, -1);
            //image button lock/unlock
            this.buttonLock.Image = Resources.ValUnLocked;
            this.buttonLock.CheckedImage = Resources.ValLocked;
            this.buttonLock.AutoSize(this.Handle, 2);
            // The lock button is placed just right of the menu button's top-right corner.
            this.buttonLock.PositionRelative(menuButton.Region.TR(), RectAlignment.TL, 1, 0);
        }

        /// <summary>
        /// Rebuilds the week in DayOfWeek order: Sunday (0), then Monday to Friday (1 to 5) in the
        /// loop, then Saturday (6). Only the weekend days have ST set to 0 here; the weekdays keep
        /// whatever a new HourChartDay starts with.
        /// </summary>
        private void InitFullWeek()
        {
            items.Clear();
            HourChartDay sday = new HourChartDay(DayOfWeek.Sunday);
            sday.SetValue(TimeTypes.ST, 0);
            items.Add(sday);
            for (int i = 1; i < 6; i++)
                items.Add(new HourChartDay((DayOfWeek)i));

            sday = new HourChartDay(DayOfWeek.Saturday);
            sday.SetValue(TimeTypes.ST, 0);
            items.Add(sday);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.isMouseDown = true;
            this.Invalidate();
            // The menu opens at the cursor on press, not on release.
            if (menuButton.PointOnButton(e.Location)) //menu button
                menu.Show(PointToScreen(e.Location));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isMouseDown = false;

            // A release on the lock button toggles propagation. Any other release commits a
            // pending edit and opens the cell under the cursor, if there is one.
            if (buttonLock.PointOnButton(e.Location))
                buttonLock.Checked = !buttonLock.Checked;
            else
                TryEditAtPoint(e.Location);

            this.Invalidate();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Every move repaints so hover highlighting follows the cursor.
            ptMouse = e.Location;
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ptMouse = Point.Empty;
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillRectangle(Brushes.White, this.ClientRectangle);

            // Row captions use the first day's cell rectangles moved to x = 0, so they line up
            // with the rows of every day.
            bool first = true;
            using (Font font = new Font("Tahoma", 9f, FontStyle.Bold))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                foreach (HourChartDay day in items)
                {
                    if (first)
                    {
                        foreach (var typ in Enum.GetValues(typeof(TimeTypes)))
                        {
                            Rectangle rect = day.GetRect((int)typ);
                            rect.X = 0;
                            g.DrawString(typ.ToString(), font, Brushes.Black, rect, format);
                        }
                        first = false;
                    }
                    day.Paint(g, font, format, ptMouse, isMouseDown);
                }
            }
            Rectangle rect2 = this.ClientRectangle;
            // Shrinking by one pixel keeps the right and bottom border lines inside the client
            // area.
            rect2.Width--;
            rect2.Height--;
            g.DrawBox(rect2, Color.Empty, Color.DimGray, 2, 1);
            this.menuButton.Paint(g, ptMouse, isMouseDown);
            this.buttonLock.Paint(g, ptMouse, isMouseDown);
        }

        /// <summary>
        /// The text box is created once and reused. Each call moves it over the cell at editDay and
        /// editTimeType, fills it with the cell's value and selects the text so typing replaces it.
        /// </summary>
        private void StartEdit()
        {
            if (editBox == null)
            {
                editBox = new TextBox();
                editBox.BackColor = Color.LightYellow;
                editBox.TextAlign = HorizontalAlignment.Center;
                editBox.KeyDown += EditBox_KeyDown;
                editBox.Leave += EditBox_Leave;
                Controls.Add(editBox);
            }
            Rectangle rect = items[editDay].GetRect((int)editTimeType);
            editBox.Text = items[editDay].GetValue((TimeTypes)editTimeType).ToString();
            editBox.Location = rect.Location;
            editBox.Width = rect.Width + 1;
            editBox.Height = rect.Height + 1;
            editBox.SelectAll();
            editBox.Visible = true;
            editBox.Focus();
            // CommitEdit does nothing unless this flag is set.
            inEdit = true;
        }
        private void EditBox_Leave(object sender, EventArgs e)
        {
            CommitEdit();
        }

        /// <summary>
        /// Parses the text as a float, using 0 when it cannot be read, and stores it in the edited
        /// cell. EndEdit runs before propagation and clears inEdit, so a Leave raised by hiding the
        /// box finds nothing to commit.
        /// </summary>
        private void CommitEdit()
        {
            if (editBox == null || !inEdit) return;

            items[editDay].SetValue(editTimeType, SafeDataCaster.ToFloat(editBox.Text, 0f));

            EndEdit();

            //auto propogate the change to all the other days
            if (buttonLock.Checked)
            {
                // Assumes seven days. For example, editing Wednesday's OT to 2 with the lock on
                // sets OT to 2 on all seven days.
                for (int i = 0; i < 7; i++)
                    if (i != editDay)
                        CopyDay(editDay, i, editTimeType);

                this.Invalidate();

            }

            // Raised on every commit, even when the value did not change.
            Changed?.Invoke(this);
        }
        private void EndEdit()
        {
            if (editBox == null) return;
            inEdit = false;
            editBox.Visible = false;
            Invalidate();
        }
        bool inEdit = false;

        private void EditBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                CommitEdit();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape hides the box without storing the typed text.
                EndEdit();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Right)
            {
                e.SuppressKeyPress = true;
                int ed = (int)editTimeType;
                CommitEdit();
                // Moves to the next day and wraps around, so Saturday (6) goes to Sunday (0).
                editDay++;
                if (editDay >= items.Count)
                    editDay = 0;
                editTimeType = (TimeTypes)ed;

                StartEdit();
            }
            else if (e.KeyCode == Keys.Left)
            {
                e.SuppressKeyPress = true;
                int ed = (int)editTimeType;
                CommitEdit();
                // Moves to the previous day and wraps around, so Sunday (0) goes to the last
                // entry.
                editDay--;
                if (editDay < 0)
                    editDay = items.Count - 1;
                editTimeType = (TimeTypes)ed;
                StartEdit();
            }
            else if (e.KeyCode == Keys.Up)
            {
                e.SuppressKeyPress = true;
                int d = (int)editTimeType;
                CommitEdit();
                // Moves up one row. The code treats TimeTypes values as consecutive indexes from
                // 0, so the first row wraps to the last.
                d--;
                if (d < 0)
                    d = Enum.GetNames(typeof(TimeTypes)).Length - 1;
                editTimeType = (TimeTypes)d;
                StartEdit();
            }
            else if (e.KeyCode == Keys.Down)
            {
                e.SuppressKeyPress = true;
                int d = (int)editTimeType;
                CommitEdit();
                // Moves down one row, wrapping from the last row back to 0.
                d++;
                if (d > Enum.GetNames(typeof(TimeTypes)).Length - 1)
                    d = 0;
                editTimeType = (TimeTypes)d;
                StartEdit();
            }
        }

        /// <summary>
        /// Commits any open edit first, then opens the first day whose cell contains the point.
        /// CellAtPoint writes editTimeType through its out argument on every day it tests,
        /// including days with no match.
        /// </summary>
        private void TryEditAtPoint(Point pt)
        {
            CommitEdit();

            Rectangle rect;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].CellAtPoint(pt, out rect, out editTimeType))
                {
                    this.editDay = i;
                    StartEdit();
                    return;
                }
            }
        }
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String XML {
            get {
                // A pending edit is committed first so the returned XML includes the typed value.
                if (inEdit)
                    CommitEdit();

                XmlDocument doc = new XmlDocument();
                var chart = doc.CreateElement("HourChart");
                foreach (HourChartDay day in items)
                {
                    XmlElement child = doc.CreateElement("D");
                    // Index is the day's position in items, from 0 to 6, and Day is its caption.
                    // Each time type adds one attribute named after that type.
                    child.AddAttribute("Index", items.IndexOf(day));
                    child.AddAttribute("Day", day.DayCaption);
                    foreach (var typ in Enum.GetValues(typeof(TimeTypes)))
                        child.AddAttribute(typ.ToString(), day.shifts[(int)typ]);

                    chart.AppendChild(child);
                }
                // InnerXml returns the D elements with no enclosing HourChart element, which is
                // the form the setter and GetHourChartDays read.
                return chart.InnerXml;
            }
            set {
                // Resets to a new week first, so days missing from the input keep their
                // InitFullWeek values.
                this.InitFullWeek();

                try
                {
                    // Wrapping the input in a root element lets a bare run of D elements parse as
                    // one document.
                    string x = string.Format("<H> {0} </H>", value);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(x);
                    foreach (XmlElement child in ((XmlElement)doc.FirstChild).ChildNodes)
                    {
                        // The day is chosen by its Index attribute, or 0 when that attribute is
                        // missing. A missing ST reads as 8 and the other missing types read as 0.
                        var index = sytarexXML.GetInt(child, "Index", 0);
                        items[index].SetValue(TimeTypes.ST, child.GetAttributeFloat("ST", 8f));
                        items[index].SetValue(TimeTypes.OT, child.GetAttributeFloat("OT", 0f));
                        items[index].SetValue(TimeTypes.DT, child.GetAttributeFloat("DT", 0f));
                        items[index].SetValue(TimeTypes.TT, child.GetAttributeFloat("TT", 0f));
                    }
                }
                catch { }
                // Any parse error or out-of-range index is swallowed, and days read before it keep
                // their loaded values.
                this.Invalidate();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Builds a separate list from XML text stored in a DataRow column. An empty value gives
        /// seven zeroed days. Otherwise each D element becomes a day in document order, so the
        /// Index attribute is ignored, and missing attributes, ST included, read as 0. If parsing
        /// fails, the list holds only the days read so far, possibly none.
        /// </summary>
        public static List<HourChartDay> GetHourChartDays(DataRow dr, string columnName)
        {
            var days = new List<HourChartDay>();
            try
            {
                String s = dr.GetString(columnName, "");
                if (string.IsNullOrEmpty(s))
                    return GetEmptyDefault(); //setup an empty one.
                s = string.Format("<H> {0} </H>", s);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(s);
                var chart = ((XmlElement)doc.FirstChild);
                int above = 0;
                foreach (XmlElement child in chart.ChildNodes)
                {
                    HourChartDay z = new HourChartDay((DayOfWeek)above);
                    z.SetValue(TimeTypes.ST, child.GetAttributeFloat("ST", 0f));
                    z.SetValue(TimeTypes.OT, child.GetAttributeFloat("OT", 0f));
                    z.SetValue(TimeTypes.DT, child.GetAttributeFloat("DT", 0f));
                    z.SetValue(TimeTypes.TT, child.GetAttributeFloat("TT", 0f));
                    above++;
                    days.Add(z);
                }
            }
            catch { }

            return days;
        }
        /// <summary>
        /// Returns seven days from Sunday (0) to Saturday (6) with every time type set to 0.
        /// </summary>
        private static List<HourChartDay> GetEmptyDefault()
        {
            var hcitems = new List<HourChartDay>();
            for (int i = 0; i < 7; i++)
            {
                HourChartDay z = new HourChartDay((DayOfWeek)i);
                z.SetValue(TimeTypes.ST, 0);
                z.SetValue(TimeTypes.OT, 0);
                z.SetValue(TimeTypes.DT, 0);
                z.SetValue(TimeTypes.TT, 0);
                hcitems.Add(z);
            }
            return hcitems;
        }

        #endregion

        #region Designer
        public event SimpleEventHandler Changed;
        System.ComponentModel.IContainer components;

        private ToolStripMenuItem cmdMondayToAll;
        private PlasticContextMenuStrip menu;
        private ToolStripMenuItem cmdMondayToFriday;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem cmdSaturdayToSunday;
        private ToolStripMenuItem cmdCopySundayToSaturday;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menu = new SYTAREX.UI.Plastic.PlasticContextMenuStrip(this.components);
            this.cmdMondayToAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdMondayToFriday = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdSaturdayToSunday = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdCopySundayToSaturday = new System.Windows.Forms.ToolStripMenuItem();
            this.menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdMondayToAll,
            this.cmdMondayToFriday,
            this.toolStripSeparator1,
            this.cmdSaturdayToSunday,
            this.cmdCopySundayToSaturday});
            this.menu.Name = "plasticContextMenuStrip1";
            this.menu.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2010;
            this.menu.Size = new System.Drawing.Size(241, 98);
            // 
            // cmdMondayToAll
            // 
            this.cmdMondayToAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdMondayToAll.Name = "cmdMondayToAll";
            this.cmdMondayToAll.Size = new System.Drawing.Size(240, 22);
            this.cmdMondayToAll.Text = "Copy Monday to All";
            this.cmdMondayToAll.Click += new System.EventHandler(this.CmdMondayToAll_Click);
            // 
            // cmdMondayToFriday
            // 
            this.cmdMondayToFriday.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdMondayToFriday.Name = "cmdMondayToFriday";
            this.cmdMondayToFriday.Size = new System.Drawing.Size(240, 22);
            this.cmdMondayToFriday.Text = "Copy Monday to Weekdays";
            this.cmdMondayToFriday.Click += new System.EventHandler(this.CmdMondayToFriday_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(237, 6);
            // 
            // cmdSaturdayToSunday
            // 
            this.cmdSaturdayToSunday.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSaturdayToSunday.Name = "cmdSaturdayToSunday";
            this.cmdSaturdayToSunday.Size = new System.Drawing.Size(240, 22);
            this.cmdSaturdayToSunday.Text = "Copy Saturday to Sunday";
            this.cmdSaturdayToSunday.Click += new System.EventHandler(this.CmdSaturdayToSunday_Click);
            // 
            // cmdCopySundayToSaturday
            // 
            this.cmdCopySundayToSaturday.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCopySundayToSaturday.Name = "cmdCopySundayToSaturday";
            this.cmdCopySundayToSaturday.Size = new System.Drawing.Size(240, 22);
            this.cmdCopySundayToSaturday.Text = "Copy Sunday to Saturday";
            this.cmdCopySundayToSaturday.Click += new System.EventHandler(this.CmdCopySundayToSaturday_Click);
            this.menu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region RightClickMenu

        private void CmdMondayToAll_Click(object sender, EventArgs e)
        {
            // Commits a pending edit first so a value just typed on Monday is the one copied.
            CommitEdit();
            for (int i = 0; i < 7; i++)
                if (i != (int)DayOfWeek.Monday)
                    CopyDay((int)DayOfWeek.Monday, i);
            this.Invalidate();
        }

        private void CmdMondayToFriday_Click(object sender, EventArgs e)
        {
            CommitEdit();
            // The loop runs from Tuesday (2) to Friday (5), with Saturday as the exclusive bound.
            for (int i = (int)DayOfWeek.Tuesday; i < (int)DayOfWeek.Saturday; i++)
                if (i != (int)DayOfWeek.Monday)
                    CopyDay((int)DayOfWeek.Monday, i);
            this.Invalidate();
        }

        /// <summary>
        /// Indexes items by the enum value, which depends on the Sunday-first order.
        /// </summary>
        private void CopyDay(DayOfWeek source, DayOfWeek dest)
        {
            items[(int)dest].CopyFrom(items[(int)source]);
        }

        private void CopyDay(int source, int dest)
        {
            items[dest].CopyFrom(items[source]);
        }
        /// <summary>
        /// Copies only one time type; CommitEdit uses this for lock propagation.
        /// </summary>
        private void CopyDay(int source, int dest, TimeTypes timeType)
        {
            items[dest].CopyFrom(items[source], timeType);
        }

        private void CmdCopySundayToSaturday_Click(object sender, EventArgs e)
        {
            CopyDay(DayOfWeek.Sunday, DayOfWeek.Saturday);
        }

        private void CmdSaturdayToSunday_Click(object sender, EventArgs e)
        {
            CopyDay(DayOfWeek.Saturday, DayOfWeek.Sunday);
        }
        #endregion
    }

    class ComboBoxItem
    {
        public ComboBoxItem() { }
    }
}
