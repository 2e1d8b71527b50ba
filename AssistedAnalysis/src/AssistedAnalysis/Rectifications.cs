/*
 * Lists the rectification settings of signal data, numbered 0 to 3; the attribute text, not the
 * member name, is what gets serialized, so BiPolar is written as "Bi-Polar".
 */
using System.Collections.Immutable;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AssistedAnalysis {
	/// <summary>
	/// Possible values for data rectification.
	/// </summary>
	public enum Rectifications {
		[XmlEnum("Bi-Polar")]
		[EnumMember(Value = "Bi-Polar")]
		BiPolar = 0,

		[XmlEnum("Not Rectified")]
		[EnumMember(Value = "Not Rectified")]
		NotRectified = 1,

		[XmlEnum("Unipolar Negatif")]
		[EnumMember(Value = "Unipolar Negatif")]
		UnipolarNegatif = 2,

		[XmlEnum("Unipolar Positif")]
		[EnumMember(Value = "Unipolar Positif")]
		UnipolarPositif = 3
	};
}
