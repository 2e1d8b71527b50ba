/*
 * Provides a grid column whose numbers are stored in one unit and shown in another, and the
 * up-down box they are edited in. The column holds DecimalPlaces and UnitMode. Each cell reads
 * them through its owning column, and for display it divides the stored value by the column's
 * Scale and formats the result. On edit, InitializeEditingControl loads that display text into a
 * NumericUpDownEditingControl. The grid later hands that control's formatted value to
 * ParseFormattedValue, which rounds it and multiplies by Scale to get the stored value back. A
 * double-buffered grid class sits alongside.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace SYTAREX.UI.DataGridView
{
    /// <summary>
    /// A DataGridView painted through a back buffer, so scrolling large tables does not flicker.
    /// </summary>
    public class DataGridViewDoubleBuffered : System.Windows.Forms.DataGridView
    {
        /// <summary>
        /// Setting the protected DoubleBuffered property needs a subclass; that is all this class
        /// adds.
        /// </summary>
        public DataGridViewDoubleBuffered() : base()
        {
            DoubleBuffered = true;
        }
    }

    /// <summary>
    /// A column of numbers edited with an up-down box. DecimalPlaces sets the digits shown and
    /// typed; UnitMode makes length-like values (kept in mm) show and edit in inches while the
    /// program's unit system is imperial.
    /// </summary>
    public class DataGridViewNumericUpDownColumn : DataGridViewColumn
    {
        private int _decimalPlaces = 2;
        private UnitModes _unitMode = UnitModes.None;

        public DataGridViewNumericUpDownColumn() : base(new DataGridViewNumericUpDownCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // Null is let through; any template that is not a numeric up-down cell throws.
                if (value != null && !(value is DataGridViewNumericUpDownCell))
                {
                    throw new InvalidCastException("The cell template must be a DataGridViewNumericUpDownCell.");
                }
                base.CellTemplate = value;
            }
        }

        [DefaultValue(2)]
        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
            set
            {
                // Negative counts become 0. The column is repainted so shown values pick up the
                // new format, and the repaint is skipped while the column belongs to no grid.
                _decimalPlaces = Math.Max(0, value);
                DataGridView?.InvalidateColumn(Index);
            }
        }

        [DefaultValue(UnitModes.None)]
        public UnitModes UnitMode
        {
            get { return _unitMode; }
            set
            {
                _unitMode = value;
                DataGridView?.InvalidateColumn(Index);
            }
        }

        public override object Clone()
        {
            // base.Clone makes a copy of this column's type; the two private fields are copied
            // here so the clone formats and converts the same way.
            var column = (DataGridViewNumericUpDownColumn)base.Clone();
            column._decimalPlaces = _decimalPlaces;
            column._unitMode = _unitMode;
            return column;
        }

        /// <summary>
        /// Display value per stored value: 25.4 for length-like modes under the imperial system,
        /// 1 otherwise.
        /// </summary>
        internal double Scale
        {
            get
            {
                // The unit system is read on every call; under any non-imperial system every mode
                // gives 1.
                if (StaticLocalization.UnitSystem != UnitsSystems.Imperial)
                {
                    return 1.0;
                }
                switch (_unitMode)
                {
                    case UnitModes.Length:
                    case UnitModes.Distance:
                    case UnitModes.Linear:
                    case UnitModes.Position:
                    case UnitModes.Ruler:
                    case UnitModes.Inches:
                        // Stored millimetres per displayed inch: 50.8 stored shows as 2.
                        return 25.4;
                }
                return 1.0;
            }
        }
    }

    /// <summary>
    /// Cell of DataGridViewNumericUpDownColumn: formats the stored number in the display unit
    /// with the column's decimal places and parses typed text back.
    /// </summary>
    public class DataGridViewNumericUpDownCell : DataGridViewTextBoxCell
    {
        private DataGridViewNumericUpDownColumn OwnerNumericColumn
        {
            // Null when the cell is not in a numeric up-down column; the two properties below then
            // fall back to 2 places and scale 1.
            get { return OwningColumn as DataGridViewNumericUpDownColumn; }
        }

        private int DecimalPlaces
        {
            get { return OwnerNumericColumn == null ? 2 : OwnerNumericColumn.DecimalPlaces; }
        }

        private double Scale
        {
            get { return OwnerNumericColumn == null ? 1.0 : OwnerNumericColumn.Scale; }
        }

        public override Type EditType
        {
            get { return typeof(NumericUpDownEditingControl); }
        }

        public override Type ValueType
        {
            // Falls back to double when no value type has been set.
            get { return base.ValueType ?? typeof(double); }
        }

        public override object DefaultNewRowValue
        {
            get { return 0.0; }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // Null and DBNull show as empty text.
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }
            double number;
            try
            {
                number = Convert.ToDouble(value, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
            // A Format in the cell style wins over DecimalPlaces, but the value is still divided
            // by Scale. Stored 50.8 in an imperial Length column with 2 places shows as 2.00, and
            // under the metric system as 50.80.
            string format = string.IsNullOrEmpty(cellStyle.Format) ? "F" + DecimalPlaces : cellStyle.Format;
            return (number / Scale).ToString(format, CultureInfo.CurrentCulture);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            string text = formattedValue as string;
            if (string.IsNullOrWhiteSpace(text))
            {
                // Blank text is left to the base cell instead of being parsed.
                return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }
            // Text that is not a number in the current culture makes double.Parse throw.
            double shown = double.Parse(text, NumberStyles.Float, CultureInfo.CurrentCulture);
            // The typed number is rounded to the shown places before scaling back: 1.234 with 2
            // places and scale 25.4 gives 1.23 × 25.4 = 31.242.
            double stored = Math.Round(shown, DecimalPlaces) * Scale;
            // The result is converted to the cell's value type, unwrapping a nullable; an int
            // column would store 31.
            return Convert.ChangeType(stored, Nullable.GetUnderlyingType(ValueType) ?? ValueType, CultureInfo.CurrentCulture);
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The cast gives null when the grid's editing control is of another type, and nothing
            // is set then.
            var control = DataGridView.EditingControl as NumericUpDownEditingControl;
            if (control == null)
            {
                return;
            }
            control.DecimalPlaces = DecimalPlaces;
            // The full decimal range puts no bound on what can be typed.
            control.Minimum = decimal.MinValue;
            control.Maximum = decimal.MaxValue;
            // The arrow step follows the places shown but stops at 0.01: 0 places step by 1, 1
            // place by 0.1, and 3 places still by 0.01.
            control.Increment = DecimalPlaces == 0 ? 1m : (decimal)Math.Pow(10, -Math.Min(DecimalPlaces, 2));
            decimal value;
            // The box starts from the formatted text, which is already in display units; text that
            // does not parse, such as the empty text of a null cell, starts it at 0.
            if (decimal.TryParse(initialFormattedValue as string, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                control.Value = value;
            }
            else
            {
                control.Value = 0m;
            }
        }
    }

    /// <summary>
    /// The up-down box a numeric cell is edited in.
    /// </summary>
    public class NumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
    {
        /// <summary>
        /// Set by NotifyChanged and reset by the grid through EditingControlValueChanged.
        /// </summary>
        private bool _valueChanged;

        public NumericUpDownEditingControl() : base()
        {
            BorderStyle = BorderStyle.None;
        }

        public System.Windows.Forms.DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            // The grid reads the value back as text with the box's places, and ParseFormattedValue
            // turns that text into a stored value.
            get { return Value.ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture); }
            set
            {
                decimal parsed;
                if (decimal.TryParse(value as string, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
                {
                    // Parsed text is clamped into Minimum to Maximum; text that does not parse
                    // leaves Value as it was.
                    Value = Math.Max(Minimum, Math.Min(Maximum, parsed));
                }
            }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
            // Numbers are always right-aligned, whatever alignment the cell style asks for.
            TextAlign = HorizontalAlignment.Right;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Arrow, Home, End, Delete and Backspace always stay in the box, so Up and Down step
            // the value instead of moving to another row. Other keys go to the box only when the
            // grid does not claim them.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                case Keys.Back:
                    return true;
            }
            return !dataGridViewWantsInputKey;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // With selectAll the whole text is selected, so typing replaces it.
            if (selectAll)
            {
                Select(0, Text.Length);
            }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            // Both value and text changes mark the cell dirty, so typed text counts as an edit
            // before the box turns it into Value.
            NotifyChanged();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            NotifyChanged();
        }

        private void NotifyChanged()
        {
            _valueChanged = true;
            // Telling the grid the cell is dirty lets it commit the edit; with no grid attached,
            // only the flag is set.
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }
    }
}
