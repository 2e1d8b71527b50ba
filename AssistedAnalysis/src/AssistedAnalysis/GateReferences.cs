/*
 * Names what a gate position is measured from, numbered 0 to 3; each XmlEnum and EnumMember text
 * prefixes the name with its number, for example "1-Pulse".
 */
using System.Collections.Immutable;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AssistedAnalysis {
	/// <summary>
	/// The possible gate references byte array values.
	/// </summary>
	public enum GateReferences {
		[XmlEnum("0-GateRef")]
		[EnumMember(Value = "0-GateRef")]
		GateRef = 0,

		[XmlEnum("1-Pulse")]
		[EnumMember(Value = "1-Pulse")]
		Pulse = 1,

		[XmlEnum("2-Sample1")]
		[EnumMember(Value = "2-Sample1")]
		Sample1 = 2,

		[XmlEnum("3-Trig")]
		[EnumMember(Value = "3-Trig")]
		Trig = 3
	}
}
