using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI
{

    /// <summary>
    /// Holds a Voltage in millivolts. The unit only changes how the value is shown and how typed
    /// text is read.
    /// </summary>
    public class UnitVoltageBox : MeasurementBoxBase
	{
        #region "Constructor"

        public UnitVoltageBox()
        {
            this.InitializeComponent();
        }

        #endregion

        #region "Overloads"

        protected override void SetEditorValue()
        {
            if (Voltage.IsNaN(theVoltage))
            {
                this.InputTextBox.Text = "NA";
            }
            else
            {
                this.InputTextBox.Text = GetConvertedVoltage().ToString("G29"); //G29 strips trailing zeroes and unnecessarily allows scientific notation
            }
            // Selects the whole text, so typing replaces the old value.
            this.InputTextBox.SelectionStart = 0;
            this.InputTextBox.SelectionLength = this.InputTextBox.Text.Length;
        }

        protected override string UpdateDisplayImpl()
        {
            return GetDisplayText();
        }

        protected string GetDisplayText()
        {
            string displayText;
            if (Voltage.IsNaN(theVoltage))
            {
                displayText = "NA";
            }
            else
            {
                decimal displayV = GetConvertedVoltage();
                displayText = FormatDisplayMeasurement(displayV, this.FormatString);
            }
            return displayText;
        }

        private decimal GetConvertedVoltage()
        {
            //Convert the Voltage value from mV to V, if required
            decimal convertedValue = 0.0m;
           
            // Millivolts unless the unit is V; then 1500 mV shows as 1.5.
            convertedValue = theVoltage.Millivolts;
            if (unit == VoltageUnit.V)
            {
                convertedValue = theVoltage.Volts;
            }
            return convertedValue;
        }

        /// <summary>
        /// Converts the current value in the text box into a <seealso cref="Voltage"/> 
        /// and then, if that value changed, update the display and raise <seealso cref="M:OnValueChanged"/>.
        /// If the value cannot be converted, the value becomes NA.
        /// </summary>
        public override void UpdateValue()
		{
            // Takes a copy first, because TryParse writes theVoltage directly. A failed parse
            // leaves NaN, and == sees a change to or from NaN as a change.
            Voltage previous = theVoltage;
			Voltage.TryParse(this.InputTextBox.Text, this.Unit, out theVoltage);
			if (previous != theVoltage)
			{
				this.UpdateDisplay();
				this.OnValueChanged();
			}
		}

		protected override string GetUnitCaption()
		{
			// The caption is the enum member name itself.
			return Enum.GetName(typeof(VoltageUnit), this.unit);
		}

		/// <summary>
		/// tag comes from a unit menu item. Values not defined in VoltageUnit fall back to mV.
		/// </summary>
		protected override void SetUnit(int tag)
		{
			VoltageUnit theUnit = (VoltageUnit)tag;
			this.Unit = (Enum.IsDefined(typeof(VoltageUnit), theUnit)) ? theUnit : VoltageUnit.mV;
		}

		#endregion

		#region "MeasurementBox properties"

		/// <summary>
		/// The unit used to convert voltage to display format. Modifying this value updates the display.
		/// </summary>
		/// <remarks>Use this property instead of <see cref="MeasurementBoxBase.Unit"/> (designer hides it).</remarks>
		public VoltageUnit Unit
		{
			get { return unit; }
			set
			{
				this.unit = value;
				this.TriggeredByUnitChange = true;
				this.UpdateDisplay();
				// While editing, the editor text is rewritten in the new unit.
				if (this.IsEditing) { this.SetEditorValue(); }
			}
		}

		/// <summary>
		/// The value as decimal millivolts, for when the raw data is with a decimal property
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public decimal ValueMV
		{
			get
			{
				// Goes through the implicit conversion, so NaN reads as 0. Assigning a decimal
				// clears NaN.
				return this.theVoltage;
			}
			set
			{
				// Unlike UpdateValue, this setter does not call OnValueChanged.
				this.theVoltage = value;
				this.UpdateDisplay();
			}
		}

		/// <summary>
		/// The actual wrapped value
		/// </summary>
        [Browsable(false)]
		public Voltage Value
		{
			get { return this.theVoltage; }
			set
			{ this.theVoltage = value;
                this.UpdateDisplay();}
        }

		[Browsable(false)]
		public string FormatString
		{
			get { return formatString; }
			set
			{
				formatString = value;
				this.UpdateDisplay();
			}
		}

		#endregion

		#region "Fields"
		private VoltageUnit unit = VoltageUnit.mV;
		private string formatString = null;
		protected Voltage theVoltage = Voltage.AsNaN();
		#endregion

		protected override void InitUnitMenu()
        {
            // The menu is built only once. Later calls keep the existing one.
            if (this.menuUnit != null) { return; }

            this.menuUnit = new SYTAREX.UI.Plastic.PlasticContextMenuStrip();
            this.AddUnitToUnitMenu((int)VoltageUnit.mV, "mV", "Millivolts");
            this.AddUnitToUnitMenu((int)VoltageUnit.V, "V", "Volts");

        }

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UnitVoltageBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "UnitVoltageBox";
			this.Size = new System.Drawing.Size(181, 27);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
