using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// A one-line numeric entry: caption on the left, the value in the middle (as a slider bar, a
    /// spinner or plain text, by DisplayMode) and the unit label on the right. Value is kept in
    /// the stored unit (mm for lengths, mm/µs for velocities, °C for temperatures); ScaleValue
    /// and the painted text are in the display unit that UnitMode and the global unit system
    /// give.
    /// </summary>
    [Designer(typeof(SpinSliderDesigner))]
    [DefaultEvent("Changed")]
    public class SpinSlider : UserControl, IObjectBinderColumn, IObjectBinderChangeNotification
    {
        public enum SpinSliderDisplayModes
        {
            Standard,
            StandardLeft,
            Normal,
            Slider,
            Bar,
            Both,
            Full,
            Balloon,
            Continuous,
            ClassicModeSliderLeft,
            ValueAndTick,
            ScaleValueAndValue,
            MeasurementStyle,
            AngleMetric,
            EditSideBar,
            FactorsOnly,
            Raw,
            AlwaysSpin,
            SpinOnly,
            Spinner,
            NumericSpinner,
            UpDown,
            Numeric,
            Textbox,
            Edit,
            ReadWrite,
            ReadOnly,
            Value,
            AlwaysValue,
            Other
        }

        /// <summary>
        /// Handlers set Cancel to reject a value the user entered; the slider then goes back to
        /// its previous value and Changed is not raised.
        /// </summary>
        public class ValidationEventArgs : EventArgs
        {
            public bool Cancel { get; set; }
            public float OldValue { get; }
            public float NewValue { get; }

            public ValidationEventArgs(float oldValue, float newValue)
            {
                OldValue = oldValue;
                NewValue = newValue;
            }
        }

        public delegate void ChangeVaidationHandler(object sender, ValidationEventArgs args);

        private const int PAD = 2;
        private const int SPIN_HEIGHT = 15;
        private const int SPIN_WIDTH = 10;
        private const float MM_PER_INCH = 25.4f;

        private float _value;
        private float _min = 0f;
        private float _max = 100f;
        private float _hardMin = -10000000f;
        private float _hardMax = 10000000f;
        private float _increment = 1f;
        private float _ticSpace = 0f;
        private string _format = "0.00";
        private string _unitLabel = "";
        private string _displayUnit = "";
        private float _scaleFactor = 1f;
        private bool _fahrenheit = false;
        private UnitModes _unitMode = UnitModes.None;
        private UnitsSystems _unitSystem = UnitsSystems.Metric;
        private SpinSliderDisplayModes _displayMode = SpinSliderDisplayModes.Standard;
        private CaptionAlignments _captionAlignment = CaptionAlignments.Left;
        private int _captionWidth = 100;
        private int _unitWidth = 45;
        private bool _fillVisible = true;
        private bool _overrideMax = false;
        private bool _hideDisabledText = false;
        private bool _showDisabledValue = true;
        private bool _allowMouseScrollWheel = true;
        private Image _image;
        private Image _glyph;
        private bool _sliding = false;
        private TextBox _editBox;

        public event EventHandler Changed;
        public event ChangeVaidationHandler Validate;
        public event MouseEventHandler SliderMouseDown;
        public event MouseEventHandler SliderMouseUp;
        public event SimpleEventHandler BoundPropertyChanged;

        public SpinSlider() : base()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // One field tall, like the other Graphite spin controls.
            MinimumSize = new Size(80, SPIN_HEIGHT);
            MaximumSize = new Size(99100, SPIN_HEIGHT);
            UpdateUnitState();
        }

        #region Properties

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The value in the stored unit. Setting it from code repaints but does not raise Changed
        /// (forms fill their sliders from the model unguarded); only the user's edits do. It is
        /// not limited, so a model value always shows as it is.
        /// </summary>
        [Category("Data"), Description("Specifies the value.")]
        public float Value
        {
            get { return _value; }
            set
            {
                if (value == _value)
                {
                    return;
                }
                _value = value;
                Invalidate();
            }
        }

        object IObjectBinderColumn.Value
        {
            get { return Value; }
            set { Value = SafeDataCaster.ToFloat(value, 0); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ValueInt
        {
            get { return (int)Math.Round(_value); }
        }

        /// <summary>
        /// The value in the display unit: inches for length modes and °F for temperatures under
        /// the imperial system, the stored value otherwise.
        /// </summary>
        public float ScaleValue
        {
            get { return ToDisplay(_value); }
            set { Value = FromDisplay(value); }
        }

        // Length readings of a length value kept in mm.
        public float ValueMM
        {
            get { return _value; }
            set { Value = value; }
        }

        public float ValueCM
        {
            get { return _value / 10f; }
            set { Value = value * 10f; }
        }

        public float ValueDM
        {
            get { return _value / 100f; }
            set { Value = value * 100f; }
        }

        public float ValueM
        {
            get { return _value / 1000f; }
            set { Value = value * 1000f; }
        }

        public float ValueIN
        {
            get { return _value / MM_PER_INCH; }
            set { Value = value * MM_PER_INCH; }
        }

        public float ValueFT
        {
            get { return _value / (MM_PER_INCH * 12f); }
            set { Value = value * MM_PER_INCH * 12f; }
        }

        /// <summary>
        /// Lower end of the slider range, in the stored unit.
        /// </summary>
        public float Min
        {
            get { return _min; }
            set
            {
                _min = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Upper end of the slider range, in the stored unit. Typed and spun values may pass it
        /// only when OverrideMax is set.
        /// </summary>
        public float Max
        {
            get { return _max; }
            set
            {
                _max = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Lowest value the user can enter.
        /// </summary>
        public float HardMin
        {
            get { return _hardMin; }
            set { _hardMin = value; }
        }

        /// <summary>
        /// Highest value the user can enter when OverrideMax is set.
        /// </summary>
        public float HardMax
        {
            get { return _hardMax; }
            set { _hardMax = value; }
        }

        public bool OverrideMax
        {
            get { return _overrideMax; }
            set { _overrideMax = value; }
        }

        /// <summary>
        /// Step of the spinner and the mouse wheel, and the grid that slider drags snap to.
        /// </summary>
        public float Increment
        {
            get { return _increment; }
            set { _increment = value; }
        }

        /// <summary>
        /// Distance between tick marks on the slider bar, in the stored unit; 0 draws none.
        /// </summary>
        public float TicSpace
        {
            get { return _ticSpace; }
            set
            {
                _ticSpace = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Number format of the painted value, e.g. "0.00".
        /// </summary>
        public string Format
        {
            get { return _format; }
            set
            {
                _format = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Unit text shown when UnitMode does not convert the value.
        /// </summary>
        public string UnitLabel
        {
            get { return _unitLabel; }
            set
            {
                _unitLabel = value;
                UpdateUnitState();
                Invalidate();
            }
        }

        public UnitModes UnitMode
        {
            get { return _unitMode; }
            set
            {
                _unitMode = value;
                UpdateUnitState();
                Invalidate();
            }
        }

        /// <summary>
        /// The unit system the slider was laid out in. Readouts follow the program's unit system
        /// (StaticLocalization.UnitSystem), so one switch and UpdateUnitState update every slider.
        /// </summary>
        public UnitsSystems UnitSystem
        {
            get { return _unitSystem; }
            set { _unitSystem = value; }
        }

        public SpinSliderDisplayModes DisplayMode
        {
            get { return _displayMode; }
            set
            {
                _displayMode = value;
                Invalidate();
            }
        }

        public CaptionAlignments CaptionAlignment
        {
            get { return _captionAlignment; }
            set
            {
                _captionAlignment = value;
                Invalidate();
            }
        }

        public int CaptionWidth
        {
            get { return _captionWidth; }
            set
            {
                _captionWidth = value;
                Invalidate();
            }
        }

        public int UnitWidth
        {
            get { return _unitWidth; }
            set
            {
                _unitWidth = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Whether the slider bar is filled up to the value.
        /// </summary>
        public bool FillVisible
        {
            get { return _fillVisible; }
            set
            {
                _fillVisible = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Hides the caption while the control is disabled.
        /// </summary>
        public bool HideDisabledText
        {
            get { return _hideDisabledText; }
            set
            {
                _hideDisabledText = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Keeps the value painted while the control is disabled.
        /// </summary>
        public bool ShowDisabledValue
        {
            get { return _showDisabledValue; }
            set
            {
                _showDisabledValue = value;
                Invalidate();
            }
        }

        public bool AllowMouseScrollWheel
        {
            get { return _allowMouseScrollWheel; }
            set { _allowMouseScrollWheel = value; }
        }

        /// <summary>
        /// Small picture painted in front of the caption.
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Picture painted in the unit column in place of the unit text.
        /// </summary>
        public Image Glyph
        {
            get { return _glyph; }
            set
            {
                _glyph = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Free text the owner keeps with the slider (for instance which reference a value is
        /// measured from).
        /// </summary>
        public string Key { get; set; }

        #endregion

        #region Units

        /// <summary>
        /// Reworks the display unit from UnitMode and the program's unit system. Call it after
        /// the unit system changed; it repaints nothing by itself.
        /// </summary>
        public virtual void UpdateUnitState()
        {
            bool imperial = StaticLocalization.UnitSystem == UnitsSystems.Imperial;
            _scaleFactor = 1f;
            _fahrenheit = false;
            _displayUnit = _unitLabel;
            switch (_unitMode)
            {
                case UnitModes.Length:
                case UnitModes.Distance:
                case UnitModes.Linear:
                case UnitModes.Position:
                case UnitModes.Ruler:
                case UnitModes.Inches:
                    if (imperial)
                    {
                        _scaleFactor = MM_PER_INCH;
                        _displayUnit = "in";
                    }
                    else if (string.IsNullOrEmpty(_unitLabel))
                    {
                        _displayUnit = "mm";
                    }
                    break;
                case UnitModes.Velocity:
                case UnitModes.Wave_Velocity:
                    if (imperial)
                    {
                        _scaleFactor = MM_PER_INCH;
                        _displayUnit = "in/µs";
                    }
                    else if (string.IsNullOrEmpty(_unitLabel))
                    {
                        _displayUnit = "mm/µs";
                    }
                    break;
                case UnitModes.Temperature:
                    if (imperial)
                    {
                        _fahrenheit = true;
                        _displayUnit = "°F";
                    }
                    else if (string.IsNullOrEmpty(_unitLabel))
                    {
                        _displayUnit = "°C";
                    }
                    break;
                case UnitModes.ValueOnly:
                    _displayUnit = "";
                    break;
            }
        }

        protected float ToDisplay(float stored)
        {
            if (_fahrenheit)
            {
                return stored * 1.8f + 32f;
            }
            return stored / _scaleFactor;
        }

        protected float FromDisplay(float shown)
        {
            if (_fahrenheit)
            {
                return (shown - 32f) * (5f / 9f);
            }
            return shown * _scaleFactor;
        }

        /// <summary>
        /// The value as painted: Format plus the program's extra decimal places.
        /// </summary>
        public string ValueText
        {
            get
            {
                string format = _format;
                if (string.IsNullOrEmpty(format))
                {
                    format = "0.00";
                }
                if (format.Contains("."))
                {
                    format += StaticLocalization.ExtraDecimalPointStringHash;
                }
                return ToDisplay(_value).ToString(format);
            }
        }

        #endregion

        #region Mode groups

        protected bool IsReadOnlyMode
        {
            get
            {
                return _displayMode == SpinSliderDisplayModes.ReadOnly || _displayMode == SpinSliderDisplayModes.Value || _displayMode == SpinSliderDisplayModes.AlwaysValue;
            }
        }

        /// <summary>
        /// Modes that show up/down arrows instead of a slider bar.
        /// </summary>
        protected bool IsSpinMode
        {
            get
            {
                switch (_displayMode)
                {
                    case SpinSliderDisplayModes.AlwaysSpin:
                    case SpinSliderDisplayModes.SpinOnly:
                    case SpinSliderDisplayModes.Spinner:
                    case SpinSliderDisplayModes.NumericSpinner:
                    case SpinSliderDisplayModes.UpDown:
                    case SpinSliderDisplayModes.Numeric:
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Modes that show the value as plain text to type into.
        /// </summary>
        protected bool IsTextMode
        {
            get
            {
                return _displayMode == SpinSliderDisplayModes.Textbox || _displayMode == SpinSliderDisplayModes.Edit || _displayMode == SpinSliderDisplayModes.ReadWrite;
            }
        }

        protected bool IsSliderMode
        {
            get { return !IsReadOnlyMode && !IsSpinMode && !IsTextMode; }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Caption column: CaptionWidth wide from x = 3, less the image width when an image is
        /// set.
        /// </summary>
        protected Rectangle RectCaption
        {
            get
            {
                Rectangle r = new Rectangle(3, 0, _captionWidth - 3, SPIN_HEIGHT);
                if (_image != null)
                {
                    r.X += _image.Width + PAD;
                    r.Width -= _image.Width + PAD;
                }
                return r;
            }
        }

        /// <summary>
        /// Value box between the caption and the unit columns.
        /// </summary>
        protected Rectangle RectValue
        {
            get
            {
                int left = _captionAlignment == CaptionAlignments.Top ? 0 : _captionWidth + PAD;
                int width = Width - left - _unitWidth - PAD;
                return new Rectangle(left, 0, Math.Max(width, 1), SPIN_HEIGHT - 1);
            }
        }

        protected Rectangle RectUnits
        {
            get { return new Rectangle(Width - _unitWidth, 0, _unitWidth, SPIN_HEIGHT); }
        }

        protected Rectangle RectSpinUp
        {
            get
            {
                Rectangle r = RectValue;
                return new Rectangle(r.Right - SPIN_WIDTH, r.Top, SPIN_WIDTH, r.Height / 2);
            }
        }

        protected Rectangle RectSpinDown
        {
            get
            {
                Rectangle r = RectValue;
                return new Rectangle(r.Right - SPIN_WIDTH, r.Top + r.Height / 2, SPIN_WIDTH, r.Height - r.Height / 2);
            }
        }

        #endregion

        #region Paint

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Brush textBrush = Enabled ? Brushes.Black : Brushes.DimGray;

            if (_image != null)
            {
                if (Enabled)
                    g.DrawImage(_image, 0, 0);
                else
                    ControlPaint.DrawImageDisabled(g, _image, 0, 0, Color.Gray);
            }

            if (_captionAlignment != CaptionAlignments.Top && (Enabled || !_hideDisabledText))
            {
                using (var stringFormat = new StringFormat())
                {
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                    stringFormat.Alignment = _captionAlignment == CaptionAlignments.Left ? StringAlignment.Near : _captionAlignment == CaptionAlignments.Center ? StringAlignment.Center : StringAlignment.Far;
                    g.DrawString(Text, Font, textBrush, RectCaption, stringFormat);
                }
            }

            Rectangle r = RectValue;
            if (IsSliderMode)
            {
                g.DrawBox(r, Color.WhiteSmoke, Color.DimGray, 3f, 1f);
                if (_fillVisible && _max > _min)
                {
                    float fraction = (_value - _min) / (_max - _min);
                    fraction = Math.Max(0f, Math.Min(1f, fraction));
                    Rectangle fill = new Rectangle(r.X + 1, r.Y + 1, (int)((r.Width - 2) * fraction), r.Height - 1);
                    if (fill.Width > 0)
                    {
                        using (var brush = new LinearGradientBrush(new Rectangle(r.X, r.Y, r.Width, r.Height + 1), Enabled ? Color.FromArgb(190, 215, 240) : Color.Gainsboro, Enabled ? Color.FromArgb(130, 170, 215) : Color.Silver, 90f))
                        {
                            g.FillRectangle(brush, fill);
                        }
                    }
                }
                if (_ticSpace > 0 && _max > _min && (_max - _min) / _ticSpace < r.Width / 2)
                {
                    for (float tic = _min + _ticSpace; tic < _max; tic += _ticSpace)
                    {
                        int x = r.X + (int)((r.Width - 1) * (tic - _min) / (_max - _min));
                        g.DrawLine(Pens.Gray, x, r.Bottom - 3, x, r.Bottom);
                    }
                }
            }
            else if (IsReadOnlyMode)
            {
                g.DrawBox(r, Color.Transparent, Color.Silver, 3f, 1f);
            }
            else
            {
                g.DrawBox(r, Color.White, Color.DimGray, 3f, 1f);
            }

            if (IsSpinMode && !IsReadOnlyMode && Enabled)
            {
                DrawArrow(g, RectSpinUp, true);
                DrawArrow(g, RectSpinDown, false);
            }

            if ((Enabled || _showDisabledValue) && (_editBox == null || !_editBox.Visible))
            {
                Rectangle rText = r;
                rText.Inflate(-3, 0);
                if (IsSpinMode)
                {
                    rText.Width -= SPIN_WIDTH;
                }
                using (var stringFormat = new StringFormat())
                {
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = _displayMode == SpinSliderDisplayModes.StandardLeft || _displayMode == SpinSliderDisplayModes.ClassicModeSliderLeft ? StringAlignment.Near : StringAlignment.Center;
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                    g.DrawString(ValueText, Font, textBrush, rText, stringFormat);
                }
            }

            if (_glyph != null)
            {
                g.DrawImage(_glyph, RectUnits.X, 0);
            }
            else if (_unitWidth > 0 && !string.IsNullOrEmpty(_displayUnit))
            {
                using (var stringFormat = new StringFormat())
                {
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                    g.DrawString(_displayUnit, Font, textBrush, RectUnits, stringFormat);
                }
            }
        }

        private void DrawArrow(Graphics g, Rectangle r, bool up)
        {
            int cx = r.X + r.Width / 2;
            int cy = r.Y + r.Height / 2;
            Point[] points = up
                ? new[] { new Point(cx - 3, cy + 2), new Point(cx + 3, cy + 2), new Point(cx, cy - 1) }
                : new[] { new Point(cx - 3, cy - 1), new Point(cx + 3, cy - 1), new Point(cx, cy + 2) };
            g.FillPolygon(Brushes.DimGray, points);
        }

        #endregion

        #region User input

        /// <summary>
        /// Applies a value the user chose: limited to HardMin and to Max (HardMax with
        /// OverrideMax), then offered to Validate. A cancelled value is taken back without
        /// Changed.
        /// </summary>
        protected void SetValueByUser(float newValue)
        {
            float upper = _overrideMax ? _hardMax : Math.Min(_max, _hardMax);
            if (newValue > upper)
                newValue = upper;
            if (newValue < _hardMin)
                newValue = _hardMin;
            if (newValue == _value)
            {
                return;
            }
            float oldValue = _value;
            _value = newValue;
            if (Validate != null)
            {
                var args = new ValidationEventArgs(oldValue, newValue);
                Validate(this, args);
                if (args.Cancel)
                {
                    _value = oldValue;
                    Invalidate();
                    return;
                }
            }
            Invalidate();
            OnChanged();
        }

        protected virtual void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
            BoundPropertyChanged?.Invoke(this);
        }

        /// <summary>
        /// Value under a slider-bar x position, snapped to Increment from Min.
        /// </summary>
        private float ValueAtX(int x)
        {
            Rectangle r = RectValue;
            float fraction = (float)(x - r.X) / Math.Max(r.Width - 1, 1);
            fraction = Math.Max(0f, Math.Min(1f, fraction));
            float v = _min + fraction * (_max - _min);
            if (_increment > 0)
            {
                v = _min + (float)Math.Round((v - _min) / _increment) * _increment;
            }
            return Math.Max(_min, Math.Min(_max, v));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Enabled || IsReadOnlyMode || e.Button != MouseButtons.Left)
            {
                return;
            }
            Focus();
            if (IsSpinMode && RectSpinUp.Contains(e.Location))
            {
                SetValueByUser(_value + _increment);
            }
            else if (IsSpinMode && RectSpinDown.Contains(e.Location))
            {
                SetValueByUser(_value - _increment);
            }
            else if (IsSliderMode && RectValue.Contains(e.Location) && e.Clicks == 1)
            {
                _sliding = true;
                SliderMouseDown?.Invoke(this, e);
                SetValueByUser(ValueAtX(e.X));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_sliding && e.Button == MouseButtons.Left)
            {
                SetValueByUser(ValueAtX(e.X));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_sliding)
            {
                _sliding = false;
                SliderMouseUp?.Invoke(this, e);
            }
        }

        /// <summary>
        /// A double click on a slider, or a click on a text or spin field, opens the typing box.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (Enabled && !IsReadOnlyMode && IsSliderMode && RectValue.Contains(e.Location))
            {
                BeginEdit();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!Enabled || IsReadOnlyMode || IsSliderMode)
            {
                return;
            }
            Rectangle r = RectValue;
            if (IsSpinMode)
            {
                r.Width -= SPIN_WIDTH;
            }
            if (r.Contains(e.Location))
            {
                BeginEdit();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!_allowMouseScrollWheel || !Enabled || IsReadOnlyMode || (_editBox != null && _editBox.Visible))
            {
                return;
            }
            if (e.Delta > 0)
                SetValueByUser(_value + _increment);
            else if (e.Delta < 0)
                SetValueByUser(_value - _increment);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!Enabled || IsReadOnlyMode)
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Right:
                    SetValueByUser(_value + _increment);
                    e.Handled = true;
                    break;
                case Keys.Down:
                case Keys.Left:
                    SetValueByUser(_value - _increment);
                    e.Handled = true;
                    break;
                case Keys.Enter:
                case Keys.F2:
                    BeginEdit();
                    e.Handled = true;
                    break;
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Shows a text box over the value holding the displayed number.
        /// </summary>
        public void BeginEdit()
        {
            if (_editBox == null)
            {
                _editBox = new TextBox();
                // The box must fit the one-line control, so it does not size to its font.
                _editBox.AutoSize = false;
                _editBox.BorderStyle = BorderStyle.None;
                _editBox.TextAlign = HorizontalAlignment.Center;
                _editBox.Visible = false;
                _editBox.KeyDown += EditBox_KeyDown;
                _editBox.Leave += (o, e) => EndEdit(true);
                Controls.Add(_editBox);
            }
            Rectangle r = RectValue;
            r.Inflate(-2, -1);
            _editBox.Font = Font;
            _editBox.Bounds = r;
            _editBox.Text = ToDisplay(_value).ToString(CultureInfo.CurrentCulture);
            _editBox.Visible = true;
            _editBox.Focus();
            _editBox.SelectAll();
            Invalidate();
        }

        private void EditBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                EndEdit(true);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                EndEdit(false);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Closes the typing box; with commit, a number that parses in the current culture
        /// becomes the value. Text that does not parse is dropped.
        /// </summary>
        private void EndEdit(bool commit)
        {
            if (_editBox == null || !_editBox.Visible)
            {
                return;
            }
            string text = _editBox.Text;
            _editBox.Visible = false;
            Invalidate();
            if (commit && float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out float shown))
            {
                SetValueByUser(FromDisplay(shown));
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (!Enabled)
            {
                EndEdit(false);
            }
            Invalidate();
        }

        #endregion
    }
}
