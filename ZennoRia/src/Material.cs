/*
 * Holds a material's name, longitudinal and shear velocities, density, impedance and state. The
 * XmlElement constructor reads these values, and XMLNode writes them as attributes of a new
 * MATERIAL element under the same names. GetNDTMaterial passes the current property values to a
 * new NDTMaterial.
 */
using SYTAREX.Services;
using NDTLib;
using System.Xml;

namespace ZennoRia
{
	public class Material
	{
		#region Variables

		private string _Name;
		private float _VelocityLong;
		private float _VelocityShear;
		private float _Density;
		private float _Impedance;
		private MaterialStates _materialState;

		#endregion Variables

		#region Constructors

		/// <summary>
		/// Values that are not found fall back to an empty name, zero for each number and the
		/// enum's default state.
		/// </summary>
		public Material(XmlElement node)
		{
			_Name = sytarexXML.GetString(node, "_Name", "");
			_VelocityLong = sytarexXML.GetFloat(node, "LongVelocity", 0);
			_VelocityShear = sytarexXML.GetFloat(node, "ShearVelocity", 0);
			_Density = sytarexXML.GetFloat(node, "Density", 0);
			_Impedance = sytarexXML.GetFloat(node, "Impedance", 0);
			_materialState = node.GetAttributeEnum<MaterialStates>("MaterialState", default(MaterialStates));
		}

		/// <summary>
		/// Only the name is set here; velocities, density and impedance stay 0 and the state keeps
		/// its enum default.
		/// </summary>
		public Material(string name)
		{
			_Name = name;
		}

		#endregion Constructors

		#region Properties

		public string Name
		{
			get { return _Name; }
			set
			{
				_Name = value;
			}
		}

		public float VelocityLong
		{
			get { return _VelocityLong; }
			set
			{
				_VelocityLong = value;
			}
		}

		public float VelocityShear
		{
			get { return _VelocityShear; }
			set
			{
				_VelocityShear = value;
			}
		}

		public float Density
		{
			get { return _Density; }
			set
			{
				_Density = value;
			}
		}

		public float Impedance
		{
			get { return _Impedance; }
			set
			{
				_Impedance = value;
			}
		}

		public MaterialStates MaterialState
		{
			get { return _materialState; }
			set { _materialState = value; }
		}

		#endregion Properties

		#region Methods

		public XmlNode XMLNode(XmlDocument doc)
		{
			// The element is created by doc but not appended; the caller must insert it.
			XmlElement node = doc.CreateElement("MATERIAL");
			node.AddAttribute("_Name", _Name);
			node.AddAttribute("LongVelocity", _VelocityLong);
			node.AddAttribute("ShearVelocity", _VelocityShear);
			node.AddAttribute("Density", _Density);
			node.AddAttribute("Impedance", _Impedance);
			// The state is written as its enum name text, through ToString.
			node.AddAttribute("MaterialState", _materialState.ToString());

			return node;
		}

		#endregion Methods

		/// <summary>
		/// A new NDTMaterial is built on each call, from the values the properties hold at that
		/// moment.
		/// </summary>
		public NDTMaterial GetNDTMaterial() => new NDTMaterial(Name, VelocityLong, VelocityShear, Density, Impedance, MaterialState);
	}
}
