/*
 * Edits a Temperature in a text box and shows it in the unit chosen from its menu.
 * GetConvertedTemperature converts the stored value, GetDisplayText formats it or shows NA for
 * NaN, and SetEditorValue writes it as a plain number while editing. UpdateValue parses the text
 * back in the current unit, and only when the value changes does it refresh the display and
 * notify.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
	public class UnitTemperatureBox : MeasurementBoxBase
	{
		/// <summary>
		/// Starts as NaN, so NA is shown until a value is set.
		/// </summary>
		private Temperature theTemperature = Temperature.AsNan();
		TemperatureUnit unit;
		string formatString;

		public UnitTemperatureBox()
		{
			InitializeComponent();
		}

		protected override void SetEditorValue()
		{
			if (Temperature.IsNaN(theTemperature))
				InputTextBox.Text = @"NA";
			else
				InputTextBox.Text = GetConvertedTemperature().ToString("G29");

			InputTextBox.SelectionStart = 0;
			InputTextBox.SelectionLength = InputTextBox.Text.Length;
		}


		protected override string UpdateDisplayImpl()
		{
			return GetDisplayText();
		}

		protected string GetDisplayText()
		{
			string s = string.Empty;
			if (Temperature.IsNaN(theTemperature))
			{
				s = @"NA";
			}
			else
			{
				decimal t = GetConvertedTemperature();
				s = FormatDisplayMeasurement(t, this.FormatString);
			}
			return s;

		}

		private decimal GetConvertedTemperature()
		{
			decimal v = 0.0M;
			switch (unit)
			{
				case TemperatureUnit.F:
					v = theTemperature.Fahrenheit;
					break;
				case TemperatureUnit.K:
					v = theTemperature.Kelvin;
					break;
				case TemperatureUnit.Ra:
					v = theTemperature.Rankine;
					break;
				case TemperatureUnit.Re:
					v = theTemperature.Reamure;
					break;
				case TemperatureUnit.None:
					v = (decimal)theTemperature;
					break;
				// C has no case of its own, so it lands here and gets the raw value, just as None
				// does.
				default:
					v = (decimal)theTemperature;
					break;
			}

			return v;
		}

		public override void UpdateValue()
		{
			Temperature t = theTemperature;
			// Parsing uses the current unit. The copy taken above lets an unchanged result skip
			// the refresh and the notification.
			Temperature.TryParse(InputTextBox.Text, this.Unit, out theTemperature);
			if (t != theTemperature)
			{
				UpdateDisplay();
				OnValueChanged();
			}
		}

		protected override string GetUnitCaption()
		{
			string s = string.Empty;
			// The caption is the enum member name, such as C or Ra.
			s = Enum.GetName(typeof(TemperatureUnit), this.unit);
			return s;
		}

		protected override void SetUnit(int tag)
		{
			TemperatureUnit u = (TemperatureUnit)tag;
			// Undefined tags fall back to C, which through the default case shows the raw value.
			this.Unit = Enum.IsDefined(typeof(TemperatureUnit), u) ? u : TemperatureUnit.C;
		}

		public TemperatureUnit Unit
		{
			get { return this.unit; }
			set
			{
				this.unit = value;
				TriggeredByUnitChange = true;
				UpdateDisplay();
				if (IsEditing)
					SetEditorValue();
			}
		}

		[Browsable(false)]
		public Temperature Value
		{
			get { return this.theTemperature; }
			set
			{
				this.theTemperature = value;
				UpdateDisplay();
			}
		}

		[Browsable(false)]
		public string FormatString
		{
			get { return this.formatString; }
			set
			{
				formatString = value;
				UpdateDisplay();
			}
		}

		protected override void InitUnitMenu()
		{
			// Built once on first use so that items are not added twice. None has no menu entry.
			if (menuUnit != null) return;
			menuUnit = new PlasticContextMenuStrip();
			AddUnitToUnitMenu((int)TemperatureUnit.C, "C", "Celsius");
			AddUnitToUnitMenu((int)TemperatureUnit.F, "F", "Fahrenheit");
			AddUnitToUnitMenu((int)TemperatureUnit.K, "K", "Kelvin");
			AddUnitToUnitMenu((int)TemperatureUnit.Ra, "Ra", "Rankine");
			AddUnitToUnitMenu((int)TemperatureUnit.Re, "Re", "Reamure");
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UnitTemperatureBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "UnitTemperatureBox";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
