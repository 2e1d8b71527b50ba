/*
 * Lists the kinds of data group, numbered 0 to 6, each tagged with the text its XmlEnum and
 * EnumMember attributes give it, such as "--" for Analog; Ascan carries only an XmlEnum tag.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AssistedAnalysis {
	/// <summary>
	/// Type of data group
	/// </summary>
	public enum DataGroupType {
		[XmlEnum("--")]
		[EnumMember(Value = "--")]
		Analog = 0,

		[XmlEnum("Ascan")]
		Ascan = 1,

		[XmlEnum("A_Scan_Peak")]
		[EnumMember(Value = "A_Scan_Peak")]
		AscanPeak = 2,

		[XmlEnum("A_Scan_Video")]
		[EnumMember(Value = "A_Scan_Video")]
		AscanVideo = 3,

		[XmlEnum("C-Scan_Crossing")]
		[EnumMember(Value = "C-Scan_Crossing")]
		CScanCrossing = 4,

		[XmlEnum("C-Scan_Peak")]
		[EnumMember(Value = "C-Scan_Peak")]
		CscanPeak = 5,

		[XmlEnum("C-Scan_TimeOfFlight")]
		[EnumMember(Value = "C-Scan_TimeOfFlight")]
		CscanTimeOfFlight = 6
	}
}
