/*
 * Edits a Pressure value in a text box and shows it in the unit chosen from its menu.
 * GetConvertedPressure maps the stored value into that unit, GetDisplayText formats it or shows NA
 * for NaN, and SetEditorValue fills the box with the plain number while editing. UpdateValue
 * parses the box text in the current unit, and only when the value changes does it refresh the
 * display and notify.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
	public class UnitPressureBox : MeasurementBoxBase
	{
		/// <summary>
		/// Starts as NaN, so the box shows NA until a value is set.
		/// </summary>
		Pressure thePressure = Pressure.AsNan();
		PressureUnit unit;
		string formatString;

		#region Public and overriden methods
		protected override void SetEditorValue()
		{
			if (Pressure.IsNaN(thePressure))
				InputTextBox.Text = @"NA";
			else
				InputTextBox.Text = GetConvertedPressure().ToString("G29");

			InputTextBox.SelectionStart = 0;
			InputTextBox.SelectionLength = InputTextBox.Text.Length;
		}

		protected override string UpdateDisplayImpl()
		{
			return GetDisplayText();
		}

		protected string GetDisplayText()
		{
			string s;
			if (Pressure.IsNaN(thePressure))
			{
				s = @"NA";
			}
			else
			{
				decimal t = GetConvertedPressure();
				s = FormatDisplayMeasurement(t, this.FormatString);
			}
			return s;
		}

		private decimal GetConvertedPressure()
		{
			decimal v = 0.0M;
			switch (unit)
			{
				case PressureUnit.Pa:
					v = (decimal)thePressure;
					break;
				case PressureUnit.kPa:
					v = thePressure.kPa;
					break;
				case PressureUnit.mPa:
					v = thePressure.mPa;
					break;
				case PressureUnit.bar:
					v = thePressure.bar;
					break;
				case PressureUnit.psi:
					v = thePressure.psi;
					break;
				case PressureUnit.ksi:
					v = thePressure.ksi;
					break;
				case PressureUnit.None:
					// None yields the same raw value as Pa.
					v = (decimal)thePressure;
					break;
			}

			return v;
		}

		public override void UpdateValue()
		{
			Pressure t = thePressure;
			// The copy taken above lets an unchanged parse skip the refresh and the notification.
			Pressure.TryParse(InputTextBox.Text, this.Unit, out thePressure);
			if (t != thePressure)
			{
				UpdateDisplay();
				OnValueChanged();
			}
		}

		protected override string GetUnitCaption()
		{
			string s = string.Empty;
			// The caption is the enum member name, for example kPa or psi.
			s = Enum.GetName(typeof(PressureUnit), this.unit);
			return s;
		}

		protected override void SetUnit(int tag)
		{
			PressureUnit u = (PressureUnit)tag;
			// Tags that are not defined PressureUnit values fall back to Pa.
			this.Unit = Enum.IsDefined(typeof(PressureUnit), u) ? u : PressureUnit.Pa;
		}
		#endregion

		#region Public Properties
		public PressureUnit Unit
		{
			get { return this.unit; }
			set
			{
				this.unit = value;
				// While editing, the box text is also rewritten in the new unit.
				TriggeredByUnitChange = true;
				UpdateDisplay();
				if (IsEditing)
					SetEditorValue();
			}
		}

		[Browsable(false)]
		public Pressure Value
		{
			get { return this.thePressure; }
			set
			{
				this.thePressure = value;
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
		#endregion

		protected override void InitUnitMenu()
		{
			// Built once on first use. None has no menu entry, so it can only be set through Unit.
			if (menuUnit != null) return;
			menuUnit = new PlasticContextMenuStrip();

			AddUnitToUnitMenu((int)PressureUnit.Pa, "Pa", "Pascal");
			AddUnitToUnitMenu((int)PressureUnit.kPa, "kPa", "Kilo-Pascal");
			AddUnitToUnitMenu((int)PressureUnit.mPa, "mPa", "Mega-Pascal");
			AddUnitToUnitMenu((int)PressureUnit.psi, "psi", "Pounds per Square Inch");
			AddUnitToUnitMenu((int)PressureUnit.ksi, "ksi", "Kilopound per Square Inch");// 1 kip  = 1000 pound-force
			AddUnitToUnitMenu((int)PressureUnit.bar, "bar", "Bar");
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UnitPressureBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "UnitPressureBox";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
