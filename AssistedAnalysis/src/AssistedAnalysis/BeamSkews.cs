using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AssistedAnalysis {
	/// <summary>
	/// Represents the beam skew angle relative to the exam surface.
	/// For RC exams at least (beams don't skew to left or right,
	/// they are just LowAngle or HighAngle)
	/// </summary>
	public enum BeamSkews {
		[XmlEnum("Unknown")]
		Unknown = 0,
		/// <summary>
		/// Serialized names differ from the member names, so renaming a member does not change the
		/// stored text.
		/// </summary>
		[XmlEnum("90_Left")]
		[EnumMember(Value = "90_Left")]
		Skew90_Left = 1,
		[XmlEnum("270_Right")]
		[EnumMember(Value = "270_Right")]
		Skew270_Right = 2
	}
}
