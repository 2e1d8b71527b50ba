using System.Collections.Immutable;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AssistedAnalysis {
	/// <summary>
	///  Represents the gate types, as indexed for Peak, Pulse, and Sample1 data types (e.g. Peak[<see cref="Main"/>], Sample1[<see cref="GateA"/>])
	/// </summary>
	public enum GateTypes {
		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 1-Pulse TotalComponent_002611.US_GateReference_Pulse[]
		/// </summary>
		[XmlEnum("Gate A/Gate 2")]
		[EnumMember(Value = "Gate A/Gate 2")]
		Gate2Gate1 = 0,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 0-GateRef TotalComponent_002611.US_GateReference_GateRef[]
		/// </summary>
		[XmlEnum("GateA")]
		GateA = 1,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 0-GateRef TotalComponent_002611.US_GateReference_GateRef[]
		/// </summary>
		[XmlEnum("GateB")]
		GateB = 2,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 0-GateRef TotalComponent_002611.US_GateReference_GateRef[]
		/// </summary>
		[XmlEnum("GateC")]
		GateC = 3,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 0-GateRef TotalComponent_002611.US_GateReference_GateRef[]
		/// </summary>
		[XmlEnum("GateD")]
		GateD = 4,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), Pulse, Sample1 TotalComponent_002611.US_GateReference_GateRef[0]->?, TotalComponent_002611.US_GateReference_Pulse[0]->?, TotalComponent_002611.US_GateReference_Sample1[0]->?
		/// 
		/// Eclipse Software - The "main" group typically seems to only exist for UT?
		/// US specific data, e.g. HDD_GetDataAt("Peak", "GateA"...) HDD_GetDataAt("Peak", "Main"...)
		/// </summary>
		[XmlEnum("Main")]
		Main = 5,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 1-Pulse TotalComponent_002611.US_GateReference_Pulse[]  
		/// </summary>
		[XmlEnum("MainPeak")]
		[EnumMember(Value = "MainPeak")]
		MainPeak = 6,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 3-Trig TotalComponent_002611.US_GateReference_Pulse[]  
		/// </summary>
		[XmlEnum("MainVideo")]
		[EnumMember(Value = "MainVideo")]
		MainVideo = 7,

		/// <summary>
		/// No values are defined for this item in  Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute)/*
		/// </summary>
		[XmlEnum("none")]
		None = 8,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 2-Sample1 TotalComponent_002611.US_GateReference_GateRef[]?  
		/// </summary>
		[XmlEnum("Soft A")]
		[EnumMember(Value = "Soft A")]
		SoftA = 9,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 2-Sample1 TotalComponent_002611.US_GateReference_GateRef[]?  
		/// </summary>
		[XmlEnum("Soft B")]
		[EnumMember(Value = "Soft B")]
		SoftB = 10,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 2-Sample1 TotalComponent_002611.US_GateReference_GateRef[]?  
		/// </summary>
		[XmlEnum("Soft C")]
		[EnumMember(Value = "Soft C")]
		SoftC = 11,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 2-Sample1 TotalComponent_002611.US_GateReference_GateRef[]?  
		/// </summary>
		[XmlEnum("Soft Gate")]
		[EnumMember(Value = "Soft Gate")]
		SoftGate = 12,

		/// <summary>
		/// Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute), 2-Sample1 TotalComponent_002611.US_GateReference_GateRef[]?  
		/// </summary>
		[XmlEnum("Soft l")]
		[EnumMember(Value = "Soft l")]
		Softl = 13,

		/// <summary>
		/// No values are defined for this item in  Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute)/*
		/// </summary>
		[XmlEnum("Synchro")]
		[EnumMember(Value = "Synchro")]
		Synchro = 14,

		/// <summary>
		/// No values are defined for this item in  Eclipse/AcquisitionDataGroupUS_GateReference (Name attribute)/*
		/// 
		/// Eclipse Software --> For law files over 64 elements Thickness Gate appears 
		/// instead of Gate D
		/// </summary>
		[XmlEnum("Thickness Gate")]
		[EnumMember(Value = "Thickness Gate")]
		ThicknessGate = 15
	};
}
