/*
 * A WinForms control for picking a time of day on a round dial and in two text boxes with up and
 * down buttons. The dial is three nested circles: the outer ring sets minutes, the middle ring
 * sets hours, and in 12-hour mode the inner disk toggles AM/PM. OnLayout works out the circles
 * from the space above the hour-up button, OnPaint turns hours and minutes into angles to place
 * labels and markers, and the mouse handlers turn angles back into values. Every edit writes _time
 * and then calls UpdateUI, which refreshes the text boxes and repaints. The _inEditText flag stops
 * that refresh from rewriting a box while the user types in it.
 */
using SYTAREX.Services;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SYTAREX.UI.Misc.NullableCalendar {
    public class TimeView : UserControl {
        Color   _colorHourBackground = Color.FromArgb(240, 240, 255);
        Color   _colorMinBackground = Color.FromArgb(240, 255, 240);
        float   _diameter = 10;
        /// <summary>
        /// Width of each dial ring; the text boxes and buttons use the same width.
        /// </summary>
        const int LANE_WIDTH = 30;
        const int PAD_TOP = 6;
        const int PAD_BOTTOM = 2;
        /// <summary>
        /// Only hour and minute are used. The internal setters rebuild this on a fixed date with
        /// seconds set to zero.
        /// </summary>
        DateTime _time = DateTime.Now;
        bool _24HourMode = true;
        RectangleF _circOutter;
        RectangleF _circHours;
        RectangleF _circInner;
        /// <summary>
        /// Point.Empty while no button is held; OnPaint tests it against the inner disk to draw the
        /// hover and press highlight.
        /// </summary>
        Point _mouseLocation = Point.Empty;
        bool _mouseDownHour;
        bool _mouseDownMin;
        bool _mouseDownCenter;
        /// <summary>
        /// Captured in OnMouseDown and compared in OnMouseUp, so a drag raises Changed only if it
        /// ended on a different time.
        /// </summary>
        int  _oldHour;
        int  _oldMin;
        bool _inEditText;
        bool _snapToInterval;
        /// <summary>
        /// Step between minute labels on the outer ring; the default of 10 gives 00, 10, ..., 50.
        /// </summary>
        int  _hourInterval = 10;
        TextBox txtHours;
        TextBox txtMins;
        Label lblSeperator;
        Plastic.DescriptionButton cmdHourUp;
        Plastic.DescriptionButton cmdHourDown;
        Plastic.DescriptionButton cmdMinUp;
        Plastic.DescriptionButton cmdMinDown;

        public event SimpleEventHandler Changed;

        public TimeView() {
            SetStyle(ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
                        
            InitializeComponent();
            // Runs after InitializeComponent because it writes to the text boxes.
            UpdateUI();
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeView));
            this.txtHours = new System.Windows.Forms.TextBox();
            this.txtMins = new System.Windows.Forms.TextBox();
            this.lblSeperator = new System.Windows.Forms.Label();
            this.cmdMinDown = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdHourDown = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdMinUp = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdHourUp = new SYTAREX.UI.Plastic.DescriptionButton();
            this.SuspendLayout();
            // 
            // txtHours
            // 
            this.txtHours.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtHours.BackColor = System.Drawing.Color.White;
            this.txtHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtHours.Location = new System.Drawing.Point(80, 210);
            this.txtHours.Name = "txtHours";
            this.txtHours.Size = new System.Drawing.Size(LANE_WIDTH, 22);
            this.txtHours.TabIndex = 0;
            this.txtHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtHours.TextChanged += new System.EventHandler(this.txtHours_TextChanged);
            this.txtHours.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxKeyPress);
            this.txtHours.Leave += new System.EventHandler(this.LeaveTextBox);
            // 
            // txtMins
            // 
            this.txtMins.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtMins.BackColor = System.Drawing.Color.White;
            this.txtMins.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMins.Location = new System.Drawing.Point(129, 210);
            this.txtMins.Name = "txtMins";
            this.txtMins.Size = new System.Drawing.Size(LANE_WIDTH, 22);
            this.txtMins.TabIndex = 0;
            this.txtMins.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtMins.TextChanged += new System.EventHandler(this.txtMins_TextChanged);
            this.txtMins.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxKeyPress);
            this.txtMins.Leave += new System.EventHandler(this.LeaveTextBox);
            // 
            // lblSeperator
            // 
            this.lblSeperator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSeperator.AutoSize = true;
            this.lblSeperator.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeperator.Location = new System.Drawing.Point(113, 209);
            this.lblSeperator.Name = "lblSeperator";
            this.lblSeperator.Size = new System.Drawing.Size(15, 19);
            this.lblSeperator.TabIndex = 1;
            this.lblSeperator.Text = ":";
            // 
            // cmdMinDown
            // 
            this.cmdMinDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdMinDown.CaptionPadding = 4;
            this.cmdMinDown.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdMinDown.Checked = false;
            this.cmdMinDown.Description = "";
            this.cmdMinDown.Font = new System.Drawing.Font("Tahoma", 9F);
            this.cmdMinDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.cmdMinDown.Image = ((System.Drawing.Image)(resources.GetObject("cmdMinDown.Image")));
            this.cmdMinDown.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Top;
            this.cmdMinDown.Location = new System.Drawing.Point(129, 234);
            this.cmdMinDown.MinimumSize = new System.Drawing.Size(24, 18);
            this.cmdMinDown.Name = "cmdMinDown";
            this.cmdMinDown.ShowBackground = false;
            this.cmdMinDown.Size = new System.Drawing.Size(LANE_WIDTH, 20);
            this.cmdMinDown.TabIndex = 2;
            this.cmdMinDown.Click += new System.EventHandler(this.cmdMinDown_Click);
            // 
            // cmdHourDown
            // 
            this.cmdHourDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdHourDown.CaptionPadding = 4;
            this.cmdHourDown.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdHourDown.Checked = false;
            this.cmdHourDown.Description = "";
            this.cmdHourDown.Font = new System.Drawing.Font("Tahoma", 9F);
            this.cmdHourDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.cmdHourDown.Image = ((System.Drawing.Image)(resources.GetObject("cmdHourDown.Image")));
            this.cmdHourDown.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Top;
            this.cmdHourDown.Location = new System.Drawing.Point(80, 234);
            this.cmdHourDown.MinimumSize = new System.Drawing.Size(24, 18);
            this.cmdHourDown.Name = "cmdHourDown";
            this.cmdHourDown.ShowBackground = false;
            this.cmdHourDown.Size = new System.Drawing.Size(LANE_WIDTH, 20);
            this.cmdHourDown.TabIndex = 2;
            this.cmdHourDown.Click += new System.EventHandler(this.cmdHourDown_Click);
            // 
            // cmdMinUp
            // 
            this.cmdMinUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdMinUp.CaptionPadding = 4;
            this.cmdMinUp.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdMinUp.Checked = false;
            this.cmdMinUp.Description = "";
            this.cmdMinUp.Font = new System.Drawing.Font("Tahoma", 9F);
            this.cmdMinUp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.cmdMinUp.Image = ((System.Drawing.Image)(resources.GetObject("cmdMinUp.Image")));
            this.cmdMinUp.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Top;
            this.cmdMinUp.Location = new System.Drawing.Point(129, 188);
            this.cmdMinUp.MinimumSize = new System.Drawing.Size(24, 18);
            this.cmdMinUp.Name = "cmdMinUp";
            this.cmdMinUp.ShowBackground = false;
            this.cmdMinUp.Size = new System.Drawing.Size(LANE_WIDTH, 20);
            this.cmdMinUp.TabIndex = 2;
            this.cmdMinUp.Click += new System.EventHandler(this.cmdMinUp_Click);
            // 
            // cmdHourUp
            // 
            this.cmdHourUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdHourUp.CaptionPadding = 4;
            this.cmdHourUp.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Bottom;
            this.cmdHourUp.Checked = false;
            this.cmdHourUp.Description = "";
            this.cmdHourUp.Font = new System.Drawing.Font("Tahoma", 9F);
            this.cmdHourUp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.cmdHourUp.Image = ((System.Drawing.Image)(resources.GetObject("cmdHourUp.Image")));
            this.cmdHourUp.ImagePosition = SYTAREX.UI.Plastic.DescriptionButton.ImagePositions.Top;
            this.cmdHourUp.Location = new System.Drawing.Point(80, 188);
            this.cmdHourUp.MinimumSize = new System.Drawing.Size(24, 18);
            this.cmdHourUp.Name = "cmdHourUp";
            this.cmdHourUp.ShowBackground = false;
            this.cmdHourUp.Size = new System.Drawing.Size(LANE_WIDTH, 20);
            this.cmdHourUp.TabIndex = 2;
            this.cmdHourUp.Click += new System.EventHandler(this.cmdHourUp_Click);
            // 
            // TimeView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.cmdMinDown);
            this.Controls.Add(this.cmdHourDown);
            this.Controls.Add(this.cmdMinUp);
            this.Controls.Add(this.cmdHourUp);
            this.Controls.Add(this.lblSeperator);
            this.Controls.Add(this.txtMins);
            this.Controls.Add(this.txtHours);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TimeView";
            this.Size = new System.Drawing.Size(239, 257);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void OnLayout(LayoutEventArgs e) {
            base.OnLayout(e);

            // The dial fills the height above the hour-up button. With the designer values, 188 -
            // 6 - 2 = 180, so the hour circle is 120 and the inner disk is 60, since each
            // Inflate(-30) takes 60 off the diameter.
            _diameter = CircButton - PAD_TOP - PAD_BOTTOM;
            // Centred across the control: with width 239 this is 119 - 90 = 29.
            _circOutter = new RectangleF(this.Width / 2 - _diameter/2, PAD_TOP, _diameter, _diameter);
            _circHours = _circOutter; _circHours.Inflate(-LANE_WIDTH, -LANE_WIDTH);
            _circInner = _circHours; _circInner.Inflate(-LANE_WIDTH, -LANE_WIDTH);
        }
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            
            // The separator is centred, the two boxes sit 2 pixels either side of it, and each
            // pair of buttons lines up with its box.
            lblSeperator.CenterInParentHorizontal();
            txtHours.AlignToLeftOf(lblSeperator, 2);
            cmdHourDown.Left = cmdHourUp.Left = txtHours.Left;

            txtMins.AlignToRightOf(lblSeperator, 2);
            cmdMinDown.Left = cmdMinUp.Left = txtMins.Left;
        }
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            using var circPen = new Pen(Color.DimGray, 2);
            // The disks are filled from largest to smallest, so each one covers the middle of the
            // last and leaves coloured rings.
            g.FillEllipse(new SolidBrush(_colorMinBackground), _circOutter);
            g.FillEllipse(new SolidBrush(_colorHourBackground), _circHours);
            g.FillEllipse(Brushes.White, _circInner);

            if (!_24HourMode) {
                var ampmLane = _circInner;
                ampmLane.Inflate(-6, -6);
                // The centre is highlighted only when the pointer is over it and no ring drag is
                // in progress: orange while pressed, light while hovering.
                if (_circInner.Contains(_mouseLocation) && !_mouseDownHour && !_mouseDownMin) {
                    if (_mouseDownCenter) {
                        g.FillEllipse(Brushes.Orange, ampmLane);
                    } else {
                        g.FillEllipse(Brushes.Moccasin, ampmLane);
                    }
                }
            }

            g.DrawEllipse(circPen, _circOutter);
            g.DrawEllipse(Pens.DimGray, _circHours);
            g.DrawEllipse(circPen, _circInner);

            RectangleF interval = new(0, 0, 30, 30);
            using (StringFormat sf = new StringFormat()) {
                sf.Alignment = sf.LineAlignment = StringAlignment.Center;

                if (_24HourMode) {
                    // Hour labels every 3 hours: 00 to 21 on a 24-hour dial, 00 to 09 on a 12-hour
                    // dial.
                    for (int hr = 0; hr < 24; hr += 3) {
                        interval = interval.MoveCenterTo(PointHour(hr));
                        g.DrawString(hr.ToString("00"), this.Font, Brushes.Silver, interval, sf);
                    }
                }
                else {
                    for (int hr = 0; hr < 12; hr += 3) {
                        interval = interval.MoveCenterTo(PointHour(hr));
                        g.DrawString(hr.ToString("00"), this.Font, Brushes.Silver, interval, sf);
                    }
                }

                // HourInterval is kept between 1 and 59, so this loop always moves forward and
                // ends.
                for (int min = 0; min < 60;) {
                    interval = interval.MoveCenterTo(PointMin(min));
                    g.DrawString(min.ToString("00"), this.Font, Brushes.LightGray, interval, sf);
                    min += _hourInterval;
                }

                // The current-value markers are drawn after the labels so they cover them.
                interval = interval.MoveCenterTo(PointHour(InternalHour));
                g.FillEllipse(Brushes.DarkBlue, interval);
                g.DrawString(HourDisplay, this.Font, Brushes.White, interval, sf);

                interval = interval.MoveCenterTo(PointMin(InternalMinute));
                g.FillEllipse(Brushes.ForestGreen, interval);
                g.DrawString(MinDisplay, this.Font, Brushes.White, interval, sf);

                if (!_24HourMode) {
                    g.DrawString(AMPMDisplay, this.Font, Brushes.Black, _circInner, sf);
                }
            }

            // Fills a rectangle 2 pixels larger than each text box. The box is drawn over it, so
            // only a coloured frame shows.
            HilightTextBox(g, txtHours, Color.DarkBlue);
            HilightTextBox(g, txtMins, Color.ForestGreen);
        }
        private void HilightTextBox(Graphics g, TextBox textBox, Color color, int padding = 2) {
            Rectangle r = new Rectangle(textBox.Location, textBox.Size);
            r.Inflate(padding, padding);
            r.Width--;
            r.Height--;
            g.FillRectangle(new SolidBrush(color), r);
        }
        [Browsable(false)]
        public DateTime Time {
            get { return _time; }
            set {
                _time = value;
                UpdateUI();
            }
        }
        public bool SnapToInterval {
            get { return _snapToInterval; }
            set { _snapToInterval = value; }
        }
        /// <summary>
        /// InternalHour ignores values outside 0 to 23. Comparing before and after raises Changed
        /// only for an accepted new value.
        /// </summary>
        public int Hour {
            get { return InternalHour; }
            set {
                int oldValue = InternalHour;
                InternalHour = value;
                if (oldValue != InternalHour) RaiseChanged();
            }
        }
        public int HourInterval {
            get { return _hourInterval; }
            set {
                // Values outside 1 to 59 are ignored without error.
                if (value > 0 && value < 60) {
                    _hourInterval = value;
                    this.Invalidate();
                }
            }
        }
        [Browsable(false)]
        int InternalHour {
            get { return _time.Hour; }
            set {
                if (value < 0 || value > 23) return;
                // Rebuilding the DateTime drops the date and seconds that the Time setter or the
                // buttons may have kept.
                _time = new DateTime(2001, 1, 1, value, _time.Minute, 0);
                UpdateUI();
            }
        }
        public int Minute {
            get { return InternalMinute; }
            set {
                int oldValue = InternalMinute;
                InternalMinute = value;
                if (oldValue != InternalMinute) RaiseChanged();
            }
        }
        [Browsable(false)]
        int InternalMinute {
            get { return _time.Minute; }
            set {
                if (value < 0 || value > 59) return;
                _time = new DateTime(2001, 1, 1, _time.Hour, value, 0);
                UpdateUI();
            }
        }
        string HourDisplay {
            get { 
                int hr = _time.Hour;
                // In 12-hour mode 13 to 23 show as 01 to 11, 12 stays 12, and 0 shows as 00.
                if (!_24HourMode && hr > 12) {
                    hr -= 12;
                }
                return hr.ToString("00"); 
            }
        }
        string MinDisplay {
            get { 
                return _time.Minute.ToString("00"); 
            }
        }
        string AMPMDisplay {
            get {
                return PM ? "PM" : "AM";
            }
        }
        public bool PM {
            get { return _time.Hour >= 12; }
            // Moves the hour 12 across noon through InternalHour, e.g. 09 becomes 21. It does not
            // raise Changed itself.
            set { 
                if (value) {
                    if (_time.Hour < 12) InternalHour = _time.Hour + 12;
                }
                else {
                    if (_time.Hour >= 12) InternalHour = _time.Hour - 12;
                }
            }
        }
        public bool ShowAMPM {
            get { return !_24HourMode; }
            set { 
                _24HourMode = !value; 
                UpdateUI();
            }
        }

        /// <summary>
        /// The boxes always show the 24-hour value. PerformLayout reruns OnLayout, so the dial
        /// geometry is recomputed on every update.
        /// </summary>
        public void UpdateUI() {
            if (!_inEditText) {
                txtHours.Text = _time.Hour.ToString("00");
                txtMins.Text = _time.Minute.ToString("00");
            }

            PerformLayout();
            Invalidate();
        }

        /// <summary>
        /// The top of the hour-up button is the lower limit of the dial.
        /// </summary>
        int CircButton { 
            get { return cmdHourUp.Top; }
        }
        PointF Center {
            get { return _circOutter.Center(); }
        }
        RectangleF OuterPointAt(float angle) {
            return Center.Project(_diameter/2 - LANE_WIDTH/2, angle).RectangleAt(LANE_WIDTH, -1);
        }
        PointF PointHour(int hour) {
            // Hour 0 maps to 90 degrees and the angle falls as the hour rises: on a 24-hour dial
            // hour 6 is at 0. On a 12-hour dial hour 15 folds to 3 and is also at 0, and 12 gives
            // -270, the same spot as 0.
            float angle = 90 - ((float)hour / (float)24 * 360);
            if (!_24HourMode) {
                if (hour > 12) {
                    hour -= 12;
                }
                angle = 90 - ((float)hour / (float)12 * 360);
            }

            // This radius is the middle of the hour ring. With a diameter of 180 it is 90 - (15 +
            // 30) = 45.
            return Center.Project(_diameter/2 - (LANE_WIDTH/2 + LANE_WIDTH), angle);
        }
        PointF PointMin(int min) {            
            float angle = 90 - ((float)min / (float)60 * 360);
            // The middle of the outer ring: 90 - 15 = 75 for a diameter of 180.
            return Center.Project(_diameter / 2 - LANE_WIDTH / 2, angle);
        }
        int HourAtAngle(float angle) {
            // Reverses the PointHour mapping and brings the angle into 0..360. An angle of 0
            // becomes 90, which is hour 6 on a 24-hour dial. A result of exactly 360 gives 24,
            // which InternalHour rejects.
            angle = 360 - angle + 90;
            while (angle < 0) angle += 360;
            while (angle > 360) angle -= 360;
            if (_24HourMode) {
                return (int)(angle / 360 * 24);
            }
            else {
                // % 12 turns 12 into 0, and adding 12 when PM keeps the drag inside the current
                // half of the day.
                return (int)(angle / 360 * 12) % 12 + (PM ? 12 : 0);
            }
        }
        int MinAtAngle(float angle) {
            angle = 360 - angle + 90;
            while (angle < 0) angle += 360;
            while (angle > 360) angle -= 360;
            // An angle of exactly 360 gives 60, which InternalMinute rejects, so the minute stays
            // as it was.
            return (int)(angle / 360 * 60);
        }
        bool PointInCenter(Point point) {
            return Center.Distance(point) < _circInner.Radius();
        }
        /// <summary>
        /// Runs on every mouse move but changes the time only if a lane was hit at mouse down. The
        /// flags stay set until mouse up, so dragging past the ring keeps editing. Changed is
        /// raised later, by OnMouseUp.
        /// </summary>
        void ProcessSlider(Point point) {
            var angle = Center.Angle(point);
            if (_mouseDownHour) {
                InternalHour = HourAtAngle(angle);
            } else if (_mouseDownMin) {
                InternalMinute = MinAtAngle(angle);
            }

            Invalidate();
        }
        bool PointInHourLane(Point pt) {
            var dist = Center.Distance(pt);
            // A point exactly on the hour circle's edge is in both lanes. ProcessSlider checks
            // hours first, so hours win.
            return (dist >= _circInner.Radius() && dist <= _circHours.Radius());
        }
        bool PointInMinLane(Point pt) {
            var dist = Center.Distance(pt);
            return (dist >= _circHours.Radius() && dist <= _circOutter.Radius());
        }
        void RaiseChanged() {
            Changed?.Invoke(this);
        }
        #region Time Down-Up Buttons
        private void cmdMinDown_Click(object sender, EventArgs e) {
            // AddMinutes carries into the hour and the date, e.g. 10:59 becomes 11:00. The buttons
            // raise Changed every time.
            _time = _time.AddMinutes(-1);
            UpdateUI();
            RaiseChanged();
        }
        private void cmdMinUp_Click(object sender, EventArgs e) {
            _time = _time.AddMinutes(1);
            UpdateUI();
            RaiseChanged();
        }
        private void cmdHourUp_Click(object sender, EventArgs e) {
            _time = _time.AddHours(1);
            UpdateUI();
            RaiseChanged();
        }
        private void cmdHourDown_Click(object sender, EventArgs e) {
            _time = _time.AddHours(-1);
            UpdateUI();
            RaiseChanged();
        }
        #endregion
        #region Mouse Stuff
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            _oldHour = InternalHour;
            _oldMin = InternalMinute;
            _mouseDownHour = PointInHourLane(e.Location);
            _mouseDownMin = PointInMinLane(e.Location);
            _mouseDownCenter = PointInCenter(e.Location);
            _mouseLocation = e.Location;
            ProcessSlider(e.Location);
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            _mouseLocation = e.Location;
            ProcessSlider(e.Location);
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);            
            _mouseDownMin = false;
            _mouseDownHour = false;
            _mouseDownCenter = false;
            // Clearing the location turns off the centre highlight on the next paint.
            _mouseLocation = Point.Empty;
            // Releasing over the inner disk in 12-hour mode flips AM/PM.
            if (!_24HourMode && _circInner.Contains(e.Location)) {
                PM = !PM;
                RaiseChanged();
            }
            Invalidate();
            if (_oldMin != InternalMinute || _oldHour != InternalHour) {
                RaiseChanged();
            }
        }
#endregion
        private void txtMins_TextChanged(object sender, EventArgs e) {
            // Setting Text here calls this handler again with the two-character text before the
            // rest runs.
            if (txtMins.Text.Length > 2) {
                txtMins.Text = txtMins.Text.Substring(0, 2);
                txtMins.MoveCursorToEnd();
            }
            
            // While set, UpdateUI leaves the boxes alone, so typing "5" is not rewritten to "05".
            // An out-of-range entry such as "75" is ignored by InternalMinute and the time stays
            // the same.
            _inEditText = true;
            int oldValue = InternalMinute;
            InternalMinute = SafeDataCaster.ToInt(txtMins.Text, 0);
            if (oldValue != InternalMinute) RaiseChanged();
            _inEditText = false;
        }
        private void txtHours_TextChanged(object sender, EventArgs e) {
            if (txtHours.Text.Length > 2) {
                txtHours.Text = txtHours.Text.Substring(0, 2);
                txtHours.MoveCursorToEnd();
            }

            _inEditText = true;
            int oldValue = InternalHour;
            InternalHour = SafeDataCaster.ToInt(txtHours.Text, 0);
            if (oldValue != InternalHour) RaiseChanged();
            _inEditText = false;
        }
        private void LeaveTextBox(object sender, EventArgs e) {
            // Leaving a box rewrites it from the stored time: "5" becomes "05", and a rejected
            // "75" goes back to the current minute.
            UpdateUI();
        }
        private void TextBoxKeyPress(object sender, KeyPressEventArgs e) {
            // Digits and control characters such as backspace get through; any other key is
            // swallowed.
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)) { }
            else {
                e.Handled = true;
            }
        }
    }
}
