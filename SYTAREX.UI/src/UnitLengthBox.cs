/*
 * Edits a Distance in a text box and displays it in the unit picked from its menu.
 * GetConvertedDistance maps the stored value into that unit, GetDisplayText formats it or shows NA
 * for NaN, and SetEditorValue fills the box with the plain number while editing. UpdateValue
 * parses the text in the current unit, and only when the value changes does it refresh the display
 * and notify. Value and ValueMM both set the stored distance and refresh the display.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
	public class UnitLengthBox : MeasurementBoxBase
	{
		/// <summary>
		/// Starts as NaN, so the box shows NA until a value arrives.
		/// </summary>
		protected Distance theDistance = Distance.AsNaN();
		DistanceUnit unit;
		string formatString;

		public UnitLengthBox()
		{
			InitializeComponent();
		}

		protected override void SetEditorValue()
		{
			if (Distance.IsNaN(theDistance))
				InputTextBox.Text = @"NA";
			else
				InputTextBox.Text = GetConvertedDistance().ToString("G29");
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
			if (Distance.IsNaN(theDistance))
			{
				s = @"NA";
			}
			else
			{
				decimal t = GetConvertedDistance();
				s = FormatDisplayMeasurement(t, this.FormatString);
			}
			return s;
		}

		private decimal GetConvertedDistance()
		{
			decimal v = 0.0M;
			switch (unit)
			{
				case DistanceUnit.mm:
					v = (decimal)theDistance;
					break;
				case DistanceUnit.cm:
					v = theDistance.Centimeters;
					break;
				case DistanceUnit.m:
					v = theDistance.Meters;
					break;
				case DistanceUnit.km:
					v = theDistance.Kilometers;
					break;
				case DistanceUnit.mils:
					v = theDistance.Mils;
					break;
				case DistanceUnit.IN:
					v = theDistance.Inches;
					break;
				case DistanceUnit.ft:
					v = theDistance.Feet;
					break;
				case DistanceUnit.Mile:
					v = theDistance.Miles;
					break;
				// Auto yields the same raw value as mm.
				case DistanceUnit.Auto:
					v = (decimal)theDistance;
					break;
			}

			return v;
		}

		public override void UpdateValue()
		{
			Distance d = theDistance;
			// Parses in the current unit. The copy taken above lets an unchanged result skip the
			// refresh and the notification.
			Distance.TryParse(InputTextBox.Text, this.Unit, out theDistance);
			if (d != theDistance)
			{
				UpdateDisplay();
				OnValueChanged();
			}
		}

		protected override string GetUnitCaption()
		{
			string s = string.Empty;
			// The caption is the enum member name, such as IN or Mile, not the short menu text.
			s = Enum.GetName(typeof(DistanceUnit), this.unit);
			return s;
		}

		protected override void SetUnit(int tag)
		{
			DistanceUnit u = (DistanceUnit)tag;
			// Tags outside the defined DistanceUnit values fall back to mm.
			this.Unit = Enum.IsDefined(typeof(DistanceUnit), u) ? u : DistanceUnit.mm;
		}

		public DistanceUnit Unit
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
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public decimal ValueMM
		{
			get { return (decimal)theDistance; }
			set
			{
				// The decimal is cast straight to Distance, the reverse of the getter's cast.
				this.theDistance = (Distance)value;
				UpdateDisplay();
			}
		}

		[Browsable(false)]
		public Distance Value
		{
			get { return this.theDistance; }
			set
			{
				this.theDistance = value;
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
			// Built once on first use. km and Auto have conversions but no menu entry, so they can
			// only be set through Unit.
			if (menuUnit != null) return;
			menuUnit = new PlasticContextMenuStrip();
			AddUnitToUnitMenu((int)DistanceUnit.mm, "mm", "Millimetres");
			AddUnitToUnitMenu((int)DistanceUnit.cm, "cm", "Centimeters");
			AddUnitToUnitMenu((int)DistanceUnit.m, "m", "Metres");
			AddUnitToUnitMenu((int)DistanceUnit.mils, "mils", "Mils");
			AddUnitToUnitMenu((int)DistanceUnit.IN, "in", "Inches");
			AddUnitToUnitMenu((int)DistanceUnit.ft, "ft", "Feet");
			AddUnitToUnitMenu((int)DistanceUnit.Mile, "mi", "Miles");
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UnitLengthBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "UnitLengthBox";
			this.Size = new System.Drawing.Size(181, 27);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
