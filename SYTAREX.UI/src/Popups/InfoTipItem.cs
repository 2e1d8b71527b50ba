/*
 * Holds one labelled row of a popup info tip: either a fixed text value, or a number kept in
 * millimetre and Celsius based units that is converted for display. For numeric rows,
 * UpdateUnitState picks a scale factor, number format and unit label from the unit mode and unit
 * system. ScaleValue and ValueString then read that cached state, so it must be refreshed after
 * Units or System change. Temperature skips the scale factor and converts between Celsius and
 * Fahrenheit directly, also following the global setting when the system is UseStatic.
 */
using System;
using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace SYTAREX.UI.Popups
{
	internal class InfoTipItem
	{
		public string Caption = "";
		public UnitModes Units;
		public UnitsSystems System;
		public float Value;
		public System.Drawing.Bitmap Image;
		public string StringValue = string.Empty;
		
		string _format;
		string _strUnits;
		float _fltScaleFactor;
		/// <summary>
		/// True only for rows made by the text constructor; those rows never get a format, unit
		/// label or scale factor, so ValueString returns StringValue instead.
		/// </summary>
		bool _isString;
		int _extraDecimals;

		public InfoTipItem(string Caption, float Value, UnitModes Units, UnitsSystems System = UnitsSystems.Metric, System.Drawing.Bitmap Image = null, int extraDecimals = 0)
		{
			this.Caption = Caption;
			this.Value = Value;
			this.Units = Units;
			this.System = System;
			this.Image = Image;
			this._extraDecimals = extraDecimals;
			UpdateUnitState();
		}

		public InfoTipItem(string Caption, string Value, System.Drawing.Bitmap Image = null)
		{
			this.Caption = Caption;
			this.StringValue = Value;
			this.Image = Image;
			this._isString = true;
		}

		public string ValueString
		{
			get {
				if (_isString) {
					return StringValue;
				}

				return ScaleValue.ToString(_format);
			}
		}

		public float ScaleValue
		{
			get {
				//special case for use in  Fahrenheit
			    if (Units == UnitModes.Temperature)
			    {
			        if (System == UnitsSystems.Imperial || (System == UnitsSystems.UseStatic && StaticLocalization.UnitSystem == UnitsSystems.Imperial))
			        {
			            // Value is held in Celsius here, so a Value of 100 reads as 212.
			            return Value * 1.8f + 32;
			        }
			    }
				// Dividing by 25.4 turns millimetres into inches: a Value of 50.8 reads as 2.
				return Value / _fltScaleFactor;
			}
			set {
				//special case for use in  Fahrenheit
				if (Units == UnitModes.Temperature)
				{
					if (System == UnitsSystems.Imperial || (System == UnitsSystems.UseStatic && StaticLocalization.UnitSystem == UnitsSystems.Imperial))
					{
						// Inverse of the getter, so entering 212 in Fahrenheit stores 100.
						Value = (value - 32) * (5f / 9f);
						return;
					}
				}

				// Inverse of the getter's division, so entering 2 inches stores 50.8.
				Value = value * _fltScaleFactor;
			}
		}

		public string UnitString
		{
			get { return _strUnits; }
		}

		/// <summary>
		/// The numeric constructor calls this; call it again after changing Units or System,
		/// because the cached factor, format and label are not recomputed when read.
		/// </summary>
		public void UpdateUnitState()
		{
			if (this.Units == UnitModes.Position) {
				if (System == UnitsSystems.Imperial) {
					_fltScaleFactor = 25.4f;
					_format = "0.00";
					_strUnits = "IN";
				} else {
					_fltScaleFactor = 1.0f;
					_format = "0.00";
					_strUnits = "mm";
				}
			} else if (this.Units == UnitModes.Velocity) {
				if (System == UnitsSystems.Imperial) {
					_fltScaleFactor = 25.4f;
					_format = "0.000";
					_strUnits = "IN/µs";
				} else {
					_fltScaleFactor = 1.0f;
					_format = "0.000";
					_strUnits = "mm/µs";
				}
			} else if (this.Units == UnitModes.Quantity) {
				_fltScaleFactor = 1.0f;
				_format = "0";
				_strUnits = "";
			} else if (this.Units == UnitModes.Angle) {
				_fltScaleFactor = 1.0f;
				_format = "0.00";
				_strUnits = "°";
			} else if (this.Units == UnitModes.Frequency) {
				_fltScaleFactor = 1.0f;
				_format = "0.##";
				_strUnits = "MHz";
			} else if (this.Units == UnitModes.Time) {
				_fltScaleFactor = 1.0f;
				_format = "0";
				_strUnits = "µs";
            } else if (this.Units == UnitModes.Percent)
            {
                _fltScaleFactor = 1.0f;
                _format = "0.00";
                _strUnits = "%";
			} else if (this.Units == UnitModes.Temperature) {
				//Temperature is special case, always mm/C
					if (System == UnitsSystems.Imperial || (System == UnitsSystems.UseStatic && StaticLocalization.UnitSystem == UnitsSystems.Imperial)) {
					_fltScaleFactor = 25.4f;
					_format = "0.0";
					_strUnits = "°F";
				} else {
					_fltScaleFactor = 1.0f;
					_format = "0.0";
					_strUnits = "°C";
				}
			}
			// Widens the chosen format: with two extra decimals "0" becomes "0.00", "0.##" becomes
			// "0.####" and "0.00" becomes "0.0000".
			if (_extraDecimals > 0) {
				if (_format == "0") {
					_format = "0." + new string('0', _extraDecimals);
				} else if (_format.EndsWith("#")) {
					_format += new string('#', _extraDecimals);
				} else {
					_format += new string('0', _extraDecimals);
				}
			}
		}
	}
}
