using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SYTAREX.UI;

namespace SYTAREX.UI
{
    /// <summary>
    /// Holds an Area in mm². The unit only changes how the value is shown and how typed text is
    /// read.
    /// </summary>
    public class UnitAreaBox : MeasurementBoxBase
    {
        #region "Constructor"

        public UnitAreaBox()
        {
            this.InitializeComponent();
        }

        #endregion

        #region "Overloads"

        protected override void SetEditorValue()
        {
            if (Area.IsNaN(theArea))
            {
                this.InputTextBox.Text = "NA";
            }
            else
            {
                this.InputTextBox.Text = GetConvertedArea().ToString("G29"); //G29 strips trailing zeroes and unnecessarily allows scientific notation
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
            if (Area.IsNaN(theArea))
            {
                displayText = "NA";
            }
            else
            {
                decimal displayArea = GetConvertedArea();
                displayText = FormatDisplayMeasurement(displayArea, this.FormatString);
            }
            return displayText;
        }

        private decimal GetConvertedArea()
        {
            //Convert the Area value into mm² or in², depending on its unit
            decimal convertedValue = 0.0m;
            // A unit other than mmSq or inSq, such as None, shows 0.
            switch (this.unit)
            {
                case AreaUnit.mmSq:
                        convertedValue = theArea.MmSq;
                        break;
                case AreaUnit.inSq:
                        convertedValue = theArea.inSq;
                        break;
            }
            return convertedValue;
        }

        /// <summary>
        /// Converts the current value in the text box into an <seealso cref="Area"/> 
        /// and then, if that value changed, update the display and raise <seealso cref="M:OnValueChanged"/>.
        /// If the value cannot be converted, the value becomes NA.
        /// </summary>
        public override void UpdateValue()
        {
            // Takes a copy first, because TryParse writes theArea directly. A failed parse leaves
            // NaN, and == sees a change to or from NaN as a change.
            Area previous = theArea;
            Area.TryParse(this.InputTextBox.Text, this.Unit, out theArea);
            if (previous != theArea)
            {
                this.UpdateDisplay();
                this.OnValueChanged();
            }
        }

        protected override string GetUnitCaption()
        {
            string lengthCaption = (string.Empty);
            // Any unit other than inSq is captioned mm².
            if (this.unit == AreaUnit.inSq)
            {
                lengthCaption = "in²";
            }
            else
            {
                lengthCaption ="mm²";
            }

            return lengthCaption;
        }

        /// <summary>
        /// tag comes from a unit menu item. Values not defined in AreaUnit fall back to mmSq.
        /// </summary>
        protected override void SetUnit(int tag)
        {
            AreaUnit theUnit = (AreaUnit)tag;
            this.Unit = (Enum.IsDefined(typeof(AreaUnit), theUnit)) ? theUnit : AreaUnit.mmSq;
        }

        #endregion

        #region "MeasurementBox properties"

        /// <summary>
        /// The unit used to convert area to display format. Modifying this value updates the display.
        /// </summary>
        /// <remarks>Use this property instead of <see cref="MeasurementBoxBase.Unit"/> (designer hides it).</remarks>
        public AreaUnit Unit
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
        /// The value as decimal square millimeters, for when the raw data is with a decimal property
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal ValueMM
        {
            get
            {
                // Goes through the implicit conversion, so NaN reads as 0. Assigning a decimal
                // clears NaN.
                return this.theArea;
            }
            set
            {
                this.theArea = value;
                this.UpdateDisplay();
            }
        }

        /// <summary>
        /// The actual wrapped value
        /// </summary>
        [Browsable(false)]
        public Area Value
        {
            get { return this.theArea; }
            set
            {
                // Unlike UpdateValue, this setter does not call OnValueChanged.
                this.theArea = value;
                this.UpdateDisplay();
            }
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

        private AreaUnit unit = AreaUnit.mmSq;
        private string formatString = null;
        protected Area theArea = SYTAREX.UI.Area.AsNaN();

        #endregion

        protected override void InitUnitMenu()
        {
            // The menu is built only once. Later calls keep the existing one.
            if (this.menuUnit != null) { return; }

            this.menuUnit = new SYTAREX.UI.Plastic.PlasticContextMenuStrip();
            this.AddUnitToUnitMenu((int)AreaUnit.mmSq, "mm", "Millimetres squared");
            this.AddUnitToUnitMenu((int)AreaUnit.inSq, "in", "Inches squared");
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UnitAreaBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "UnitAreaBox";
            this.Size = new System.Drawing.Size(181, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
