/*
 * Lists a material's physical state; after Unknown (0) the members take implicit values 1 to 3 and
 * serialize under their own names.
 */
using System.Collections.Immutable;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace NDTLib {
	public enum MaterialStates {
		[EnumMember (Value = "Unknown")]
		[XmlEnum ("Unknown")]
		Unknown = 0,
		[EnumMember (Value = "Solid")]
		[XmlEnum ("Solid")]
		Solid,
		[EnumMember (Value = "Liquid")]
		[XmlEnum ("Liquid")]
		Liquid,
		[EnumMember (Value = "Gas")]
		[XmlEnum ("Gas")]
		Gas
	};
}
