/*
 * Describes one defect table column: the Defect property it reads (Name), its header text (Label),
 * whether it is shown, a comma-separated picklist for List columns, and a unit mode that controls
 * number formatting. The typed constructors all feed one full constructor. The string constructor,
 * used when loading XML, goes through TypeString and UnitModeString, so enum names written by
 * XmlSave are parsed back into values.
 */
using System.Xml;
using SYTAREX.Services;
using SYTAREX.UI;

namespace ZennoRia.Defects
{

	public class DefectColumn
	{
		/// <summary>
		/// String is the zero value, so unparseable type names and the parameterless constructor
		/// both end up with String.
		/// </summary>
		public enum DefectColumnType
		{
			String,
			Bool,
			Double,
			Int,
			List
		}

		/// <summary>
		/// Leaves Name, Label and PickList null and Show false until they are set.
		/// </summary>
		public DefectColumn()
		{
		}
		/// <summary>
		/// The short overloads use the name as the label, UnitModes.Unknown for the unit mode and
		/// an empty picklist, unless those are given.
		/// </summary>
		public DefectColumn(DefectColumnType type, string name, bool show)
			: this(type, UnitModes.Unknown, name, name, show, "")
		{
		}
		public DefectColumn(DefectColumnType type, string name, string label, bool show)
			: this(type, UnitModes.Unknown, name, label, show, "")
		{
		}
		public DefectColumn(DefectColumnType type, string name, bool show, string picklist)
			: this(type, UnitModes.Unknown, name, name, show, picklist)
		{
		}
		public DefectColumn(DefectColumnType type, UnitModes unitMode, string name, bool show)
			: this(type, unitMode, name, name, show, "")
		{
		}
		public DefectColumn(DefectColumnType type, UnitModes unitMode, string name, string label, bool show)
			: this(type, unitMode, name, label, show, "")
		{
		}
        public DefectColumn(DefectColumnType type, UnitModes unitMode, string name, string label, bool show, string picklist = "")
        {
            _type = type;
            _unitMode = unitMode;
            _name = name;
            _label = label;
            _show = show;
            _pickList = picklist;
        }
        /// <summary>
        /// Unlike the typed constructor, this one parses type and unit mode from their enum names.
        /// </summary>
        public DefectColumn(string type, string unitMode, string name, string label, bool show, string picklist = "")
        {
            TypeString = type;
            UnitModeString = unitMode;
            _name = name;
            _label = label;
            _show = show;
            _pickList = picklist;
        }

		private DefectColumnType _type;
		public DefectColumnType Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		public string TypeString
		{
			get
			{
				return _type.ToString();
			}
			// When parsing fails, TryParse overwrites column with the zero value String; parsing
			// is case-sensitive, so "double" gives String while "Double" gives Double.
			set
			{
				DefectColumnType column = DefectColumnType.String;
				System.Enum.TryParse(value, out column);
				_type = column;
			}
		}

		private string _name;
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		private string _label;
		public string Label
		{
			get
			{
				return _label;
			}
			set
			{
				_label = value;
			}
		}

		private bool _show;
		public bool Show
		{
			get
			{
				return _show;
			}
			set
			{
				_show = value;
			}
		}

		private string _pickList;
		public string PickList
		{
			get
			{
				return _pickList;
			}
			set
			{
				_pickList = value;
			}
		}

		private UnitModes _unitMode;
		public UnitModes UnitMode
		{
			get
			{
				return _unitMode;
			}
			set
			{
				_unitMode = value;
			}
		}

		public string UnitModeString
		{
			get
			{
				return _unitMode.ToString();
			}
			// When parsing fails, TryParse sets state to the zero value of UnitModes, whatever
			// that member is, not the Unknown value assigned first.
			set
			{
				UnitModes state = UnitModes.Unknown;
				System.Enum.TryParse(value, out state);
				_unitMode = state;
			}
		}


        /// <summary>
        /// Attribute names here, including "Picklist", must match the ones XMLLoad reads, or values
        /// are lost on reload.
        /// </summary>
        public void XmlSave(XmlElement nodeRoot)
        {
            XmlElement nodeCol = nodeRoot.OwnerDocument.CreateElement("DefectColumn");
            nodeRoot.AppendChild(nodeCol);
            nodeCol.AddAttribute("Type", TypeString);
            nodeCol.AddAttribute("UnitMode", UnitModeString);
            nodeCol.AddAttribute("Name", _name);
            nodeCol.AddAttribute("Label", _label);
            nodeCol.AddAttribute("Show", _show);
            nodeCol.AddAttribute("Picklist", _pickList);
        }

        /// <summary>
        /// Missing attributes are handed to the string constructor as whatever sytarexXML returns, and
        /// TypeString and UnitModeString then resolve them to defaults.
        /// </summary>
        public static DefectColumn XMLLoad(XmlElement nodeDefect)
        {
            DefectColumn column = new DefectColumn(
                sytarexXML.GetAttribute(nodeDefect, "Type"),
                sytarexXML.GetAttribute(nodeDefect, "UnitMode"),
                sytarexXML.GetAttribute(nodeDefect, "Name"),
                sytarexXML.GetAttribute(nodeDefect, "Label"),
                sytarexXML.GetAttributeBool(nodeDefect, "Show"),
                sytarexXML.GetAttribute(nodeDefect, "Picklist"));
            return column;
        }
    }
}
