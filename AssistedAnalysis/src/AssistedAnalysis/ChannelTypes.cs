using System.Collections.Immutable;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AssistedAnalysis {
	/// <summary>
	/// The possible channel types byte array values.
	/// These are bitmask flag values.
	/// </summary>
	public enum ChannelTypes {
		/// <summary>
		/// Serialized text carries the numeric prefix. Changing either the number or the text
		/// breaks reading stored data.
		/// </summary>
		[XmlEnum ("0-MonoElement")]
		[EnumMember (Value = "0-MonoElement")]
		MonoElement = 0,

		[XmlEnum ("1-Phased Array")]
		[EnumMember (Value = "1-Phased Array")]
		PhasedArray = 1,

		[XmlEnum ("2-Phased Array Merged")]
		[EnumMember (Value = "2-Phased Array Merged")]
		PhasedArrayMerged = 2
	}
	//================
}
