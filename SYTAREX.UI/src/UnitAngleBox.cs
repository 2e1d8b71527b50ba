/*
 * Edits an Angle value in a text box and shows it in degrees, radians or hours and minutes, chosen
 * from a unit menu. The stored Angle is the single source of the value. GetConvertedAngle turns it
 * into the chosen unit, GetDisplayText formats that for display, and SetEditorValue puts the plain
 * number into the box while editing. UpdateValue parses the box text back in the current unit, and
 * only when the value changes does it refresh the display and raise the value-changed
 * notification. A NaN angle is shown and edited as the text NA.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
	public class UnitAngleBox : MeasurementBoxBase
	{ 
		/// <summary>
		/// Starts as NaN, so a new box shows NA until a value is set or parsed.
		/// </summary>
		protected Angle theAngle = Angle.AsNaN();
		AngleUnit unit;
		string formatString;

		public UnitAngleBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// G29 writes the decimal with no trailing zeros. The whole text is then selected so that
		/// typing replaces it.
		/// </summary>
		protected override void SetEditorValue()
		{
			if (Angle.IsNaN(theAngle))
				InputTextBox.Text = "NA";
			else
				InputTextBox.Text = GetConvertedAngle().ToString("G29");
			InputTextBox.SelectionStart = 0;
			InputTextBox.SelectionLength = InputTextBox.Text.Length;
		}

		/// <summary>
		/// Only Shift+OemSemicolon counts as number input, and only with Shift alone held, because
		/// ModifierKeys must equal Shift exactly. On US layouts this key types a colon, the
		/// separator FormatClock writes.
		/// </summary>
		protected override bool IsNumberRelatedKeyPressedImpl(KeyEventArgs e, string currentText)
		{
			return e.KeyCode == Keys.OemSemicolon && ModifierKeys == Keys.Shift;
		}

		protected override string UpdateDisplayImpl()
		{
			return GetDisplayText();
		}

		protected string GetDisplayText()
		{
			string s = string.Empty;
			if (Angle.IsNaN(theAngle))
			{
				s = @"NA";
			}
			else
			{
				decimal t = GetConvertedAngle();
				s = FormatDisplayMeasurement(t, this.formatString);
			}
			return s;
		}

		private decimal GetConvertedAngle()
		{
			decimal a = 0.0M;
			// A unit without a case here leaves the result at zero.
			switch (unit)
			{
				case AngleUnit.Degrees:
					a = (decimal)theAngle;
					break;
				case AngleUnit.Radians:
					a = theAngle.Radians;
					break;
				case AngleUnit.HoursMins:
					a = theAngle.Minutes;
					break;
			}

			return a;
		}

		protected override string FormatDisplayMeasurement(decimal measurementValue, string formatString)
		{
			string s = string.Empty;
			switch (this.Unit)
			{
				case AngleUnit.Degrees:
				case AngleUnit.Radians:
					s = base.FormatDisplayMeasurement(measurementValue, formatString);
					break;
				case AngleUnit.HoursMins:
					s = FormatClock(measurementValue);
					break;
			}
			return s;
		}

		/// <summary>
		/// FormatClock() takes decimal and displays #:## without leading 0s.
		/// </summary>
		public string FormatClock(decimal measurementValue)
		{
			string s = string.Empty;
			// The cast applies before the division, so the fraction is dropped first: 135.7
			// becomes 135, which gives 2 hours and 15 minutes and the text 2:15.
			int hours = (int)measurementValue / 60;
			int mins = (int)measurementValue % 60;
			return String.Format("{0}:{1:00}", hours, mins);
		}

		public override void UpdateValue()
		{
			Angle a = theAngle;
			// The old value is kept so that the comparison below can skip the redisplay and the
			// notification when the parsed text gives the same angle.
			Angle.TryParse(InputTextBox.Text, this.Unit, out theAngle);
			if (a != theAngle)
			{
				UpdateDisplay();
				OnValueChanged();
			}
		}

		protected override string GetUnitCaption()
		{
			string s = string.Empty;
			switch (this.Unit)
			{
				case AngleUnit.Degrees:
					s = "°"; break;
				case AngleUnit.Radians:
					s = "rad"; break;
				case AngleUnit.HoursMins:
					s = "hm"; break;
				default:
					// Throws for any unit outside the three handled ones.
					throw new InvalidEnumArgumentException("Unit", (int)this.Unit, typeof(AngleUnit));
			}
			return s;
		}

		protected override void SetUnit(int tag)
		{
			AngleUnit u = (AngleUnit)tag;
			// Menu tags that are not defined AngleUnit values fall back to degrees.
			this.Unit = Enum.IsDefined(typeof(AngleUnit), u) ? u : AngleUnit.Degrees;
		}

		public AngleUnit Unit
		{
			get { return this.unit; }
			set
			{
				this.unit = value;
				// The flag is set before UpdateDisplay runs. While editing, the box text is also
				// rewritten in the new unit.
				TriggeredByUnitChange = true;
				UpdateDisplay();
				if (IsEditing)
					SetEditorValue();
			}
		}

		[Browsable(false)]
		public Angle Value
		{
			get { return this.theAngle; }
			set
			{
				this.theAngle = value;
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
			// Built once on first use, so opening the menu again does not add the items twice.
			if (menuUnit != null) return;
			menuUnit = new PlasticContextMenuStrip();
			AddUnitToUnitMenu((int)AngleUnit.Degrees, "D", "Degrees");
			AddUnitToUnitMenu((int)AngleUnit.Radians, "R", "Radiens");
			AddUnitToUnitMenu((int)AngleUnit.HoursMins, "H", "Hours + Minutes");
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UnitAngleBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "UnitAngleBox";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
