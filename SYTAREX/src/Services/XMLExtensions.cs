/*
 * Converts values to and from XML attribute text and adds small element helpers, as extension
 * methods. Writers go through the string AddAttribute, formatting numbers with the shared
 * DoubleNumberFormat, booleans as "1"/"0", colors as ARGB integers, and points and sizes as "x,y".
 * Most readers parse the same shapes back and fall back to a caller-supplied default for missing,
 * empty or unparsable text. SerializeObject and DeSerializeObject walk an object's public writable
 * properties by reflection; the XMLDoNotSerialize and XMLSerializeName attributes skip or rename a
 * property.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;

namespace SYTAREX.Services
{
	/// <summary>
	/// XML Helper methods used to get attributes 
	/// </summary>
	public static class XMLExtensions
	{
		//.Net Double number format
        static System.Globalization.NumberFormatInfo _DoubleNumberFormat;
        /// <summary>
        /// Built once on first use. The fixed separators make written numbers independent of the
        /// thread culture. The "," group separator does not clash with the "x,y" pair format,
        /// because default formatting emits no group separators and the pair parsers split on the
        /// comma before parsing each number.
        /// </summary>
        public static System.Globalization.NumberFormatInfo DoubleNumberFormat {
            get {
                if (_DoubleNumberFormat == null) {
                    _DoubleNumberFormat = new System.Globalization.NumberFormatInfo();
                    _DoubleNumberFormat.NumberDecimalSeparator = ".";
                    _DoubleNumberFormat.NumberGroupSeparator = ",";
                    _DoubleNumberFormat.NegativeSign = "-";
                    _DoubleNumberFormat.PositiveSign = "+";
                    _DoubleNumberFormat.NumberDecimalDigits = 99;
                }
                return _DoubleNumberFormat;
            }
        }

		//add attributes
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, string Value) {
			// An existing attribute keeps its position and only gets the new value. A new one is
			// created through the element's OwnerDocument and appended after the others.
			XmlAttribute objAttribute = Parent.Attributes[Name];

			if(objAttribute == null) {
				objAttribute = Parent.OwnerDocument.CreateAttribute(Name);
				Parent.SetAttributeNode(objAttribute);
			}
			objAttribute.Value = Value;
			return objAttribute;
		}
		public static XmlAttribute AddFirstAttribute(this XmlElement Parent, string Name, string Value) {
            XmlAttribute objAttribute = Parent.Attributes[Name];

            if (objAttribute == null) {
                objAttribute = Parent.OwnerDocument.CreateAttribute(Name);
                // Only a newly created attribute is placed first; an existing one stays where it
                // is and only its value changes.
                if (Parent.Attributes.Count > 0) {
                    Parent.Attributes.InsertBefore(objAttribute, Parent.Attributes[0]);
                } else {
                    Parent.Attributes.Append(objAttribute);
                }
            }
            objAttribute.Value = Value;
            return objAttribute;
        }
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, int Value) {
			return AddAttribute(Parent, Name, Value.ToString());
		}
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, bool Value) {
			// Booleans are stored as "1" and "0", which GetAttributeBool accepts.
			string strValue = (Value) ? "1" : "0";
			return AddAttribute(Parent, Name, strValue);
		}
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, double Value) {
            // DoubleNumberFormat keeps the decimal point as "." so GetAttributeDouble and
            // GetAttributeFloat read the value back on any culture.
            return AddAttribute(Parent, Name, Value.ToString(DoubleNumberFormat));
		}
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, decimal Value) {
            return AddAttribute(Parent, Name, Value.ToString(DoubleNumberFormat));
		}
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, float Value) {
            return AddAttribute(Parent, Name, Value.ToString(DoubleNumberFormat));
		}
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, Color Value) {
			// Stores the packed ARGB integer, e.g. opaque red as -65536, which GetAttributeColor
			// turns back into a color with Color.FromArgb.
			return AddAttribute(Parent, Name, Value.ToArgb().ToString());
		}
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, Point Value) {
			return AddAttribute(Parent, Name, PointFormat(Value));
		}
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, Size Value) {
			return AddAttribute(Parent, Name, SizeFormat(Value));
		}
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, SizeF Value) {
			return AddAttribute(Parent, Name, SizeFormat(Value));
		}
		public static XmlAttribute AddAttribute(this XmlElement Parent, string Name, DateTime? Value) {
			// Null is written as an empty value, which every reader here treats the same as a
			// missing attribute.
			if(!Value.HasValue) {
				return AddAttribute(Parent, Name, "");
			}
			SYTAREX.Services.Date SYTAREXDate = new Date(Value);
			return AddAttribute(Parent, Name, SYTAREXDate.ToString());
		}

		//get attributes
		public static string GetAttributeString(this XmlNode Parent, string Name, string Default = "") {
			// When not null, Parent must be an XmlElement. XmlElement.GetAttribute returns an
			// empty string for a missing attribute, so missing and empty both give Default.
			if (Parent == null) return Default;
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			if (strValue.Length == 0) return Default;
			return strValue;
		}
		public static DateTime? GetAttributeDate(this XmlNode Parent, string Name, DateTime? Default = new DateTime?()) {
			if (Parent == null) return Default;
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			if (strValue.Length == 0) return Default;
			// The text must convert to a non-zero integer; anything that converts to 0 yields
			// Default before a Date is built.
			if (SafeDataCaster.ToInt(strValue, 0) == 0) return Default;
			return (DateTime)new Date(SafeDataCaster.ToInt(strValue, 0));
		}
		public static string GetAttribute(this XmlNode Parent, string Name, string Default = "") {
			if (Parent == null) return Default;
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			if(strValue.Length == 0) return Default;
			return strValue;
		}
		public static bool GetAttributeBool(this XmlNode Parent, string Name, bool Default = false) {
			if (Parent == null) return Default;
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			// Accepts "true" or "false" in any case, and "1" or "0". Any other text, including an
			// empty or missing attribute, gives Default.
			if(string.Compare(strValue, "true", true) == 0 || strValue == "1") return true;
			if(string.Compare(strValue, "false", true) == 0 || strValue == "0") return false;
			return Default;
		}
		public static T GetAttributeEnum<T>(this XmlNode Parent, string Name, T Default) where T : struct, IConvertible {
			// The enum check runs at run time because the generic constraint cannot require an
			// enum. Enum.TryParse here is case-sensitive and also accepts numeric text, even for a
			// value with no named member.
			if(!typeof(T).IsEnum) throw new ArgumentException("T must be enum");
			string theValue = GetAttributeString(Parent, Name, "");
			if(theValue == "") return Default;
			T value;
			if(Enum.TryParse(theValue, out value)) return value;
			return Default;
		}
		public static int GetAttributeInt(this XmlNode Parent, string Name, int Default = 0) {
            if (Parent == null) return Default;
            // Unlike GetAttributeInt32, this checks that the attribute exists first; both return
            // Default for a missing, empty or non-integer value.
            if (!AttributeExists(Parent, Name)) return Default;
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			int theReturn;
            if (string.IsNullOrEmpty(strValue)) return Default;
            if (!int.TryParse(strValue, out theReturn)) return Default;
            return theReturn;
        }
		public static int GetAttributeInt32(this XmlNode Parent, string Name, int Default = 0) {
			if (Parent == null) return Default;
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			int theReturn;
			if(string.IsNullOrEmpty(strValue)) return Default;
			if(!int.TryParse(strValue, out theReturn)) return Default;
			return theReturn;
		}
		/// <summary>
		/// With AllowThousands, "1,234.5" reads as 1234.5; text that fails to parse gives Default.
		/// </summary>
		public static float GetAttributeFloat(this XmlNode Parent, string Name, float Default = 0.0F) {
			if (Parent == null) return Default;
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			float theReturn;
			if(string.IsNullOrEmpty(strValue)) return Default;
			// Parsed with DoubleNumberFormat so a value written by AddAttribute(float) reads
			// back the same on any culture.
			if(!float.TryParse(strValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, DoubleNumberFormat, out theReturn)) return Default;
			return theReturn;
		}
		public static double GetAttributeDouble(this XmlNode Parent, string Name, double Default = 0.0) {
			if (Parent == null) return Default;
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			if(string.IsNullOrEmpty(strValue)) return Default;
			try
			{
				// Any exception thrown while parsing is caught, and Default is returned instead.
				return double.Parse(strValue, DoubleNumberFormat);
			}
			catch { }
			return Default;
		}
		public static decimal GetAttributeDecimal(this XmlNode Parent, string Name, decimal Default = 0.0M) {
			if (Parent == null) return Default;
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			return SafeDataCaster.ToDecimal(strValue, Default);
		}
		public static Color GetAttributeColor(this XmlNode Parent, string Name) {
			return GetAttributeColor(Parent, Name, Color.Empty);
		}
		public static Color GetAttributeColor(this XmlNode Parent, string Name, Color Default) {
			// Value starts as Default, so text that is not an integer falls through the catch and
			// Default comes back.
			Color Value = Default;
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			if(string.IsNullOrEmpty(strValue)) return Default;
			if(strValue.Length > 0) {
				try {
					Value = Color.FromArgb(int.Parse(strValue));
				}
				catch { }
			}
			return Value;
		}
		public static Point GetAttributePoint(this XmlNode Parent, string Name, Point Default) {
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			// Expects "x,y", e.g. "10,20" gives Point(10, 20). Text without exactly one comma
			// leaves the copy of Default untouched. A bad number throws inside PointParse and is
			// caught. Both cases return Default.
			if(string.IsNullOrEmpty(strValue)) return Default;
			try {
				Point p = Default;
				PointParse(strValue, ref p);
				return p;
			}
			catch {
			}
			return Default;
		}
		public static Size GetAttributeSize(this XmlNode Parent, string Name, Size Default) {
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			if(string.IsNullOrEmpty(strValue)) return Default;
			try {
				Size s = Default;
				SizeParse(strValue, ref s);
				return s;
			}
			catch {
			}
			return Default;
		}

		public static XmlElement GetFirstChild(this XmlNode Parent) {
			// Returns null when the first child is text, whitespace or a comment rather than an
			// element, and also when there are no children.
			return Parent.FirstChild as XmlElement;
		}
		public static SizeF GetAttributeSizeF(this XmlNode Parent, string Name) {
			// The default SizeF is 0 by 0.
			return GetAttributeSizeF(Parent, Name, new SizeF());
		}
		public static SizeF GetAttributeSizeF(this XmlNode Parent, string Name, SizeF Default) {
            string strValue = (Parent as XmlElement).GetAttribute(Name);
			if(string.IsNullOrEmpty(strValue)) return Default;
			try {
				SizeF s = Default;
				SizeParse(strValue, ref s);
				return s;
			}
			catch {
			}
			return Default;
		}

		//formatters
		public static string SizeFormat(Size size) {
			// Writes "width,height", the same shape PointFormat produces, so SizeParse can reuse
			// PointParse.
			return size.Width.ToString(DoubleNumberFormat) + "," + size.Height.ToString(DoubleNumberFormat);
		}
		public static string SizeFormat(SizeF size) {
			return size.Width.ToString(DoubleNumberFormat) + "," + size.Height.ToString(DoubleNumberFormat);
		}
		public static string PointFormat(Point Location) {
			return Location.X.ToString(DoubleNumberFormat) + "," + Location.Y.ToString(DoubleNumberFormat);
		}
		public static string PointFormat(PointF Location) {
			return Location.X.ToString(DoubleNumberFormat) + "," + Location.Y.ToString(DoubleNumberFormat);
		}
		public static string PointFormat(int X, int Y) {
			return X.ToString(DoubleNumberFormat) + "," + Y.ToString(DoubleNumberFormat);
		}
		public static string PointFormat(float X, float Y) {
			return X.ToString(DoubleNumberFormat) + "," + Y.ToString(DoubleNumberFormat);
		}

		//parsers
		public static void SizeParse(string PointString, ref Size size) {
			// Width and Height are properties, which C# cannot pass by ref, so they are copied
			// into locals and written back.
			int Width = size.Width;
			int Height = size.Height;
			PointParse(PointString, ref Width, ref Height);
			size.Width = Width;
			size.Height = Height;
		}
		public static void SizeParse(string PointString, ref SizeF size) {
			float Width = size.Width;
			float Height = size.Height;
			PointParse(PointString, ref Width, ref Height);
			size.Width = Width;
			size.Height = Height;
		}
		public static void PointParse(string PointString, ref Point Location) {
			int X = Location.X;
			int Y = Location.Y;
			PointParse(PointString, ref X, ref Y);
			Location.X = X;
			Location.Y = Y;
		}
		public static void PointParse(string PointString, ref PointF Location) {
			float X = Location.X;
			float Y = Location.Y;
			PointParse(PointString, ref X, ref Y);
			Location.X = X;
			Location.Y = Y;
		}
		public static void PointParse(string PointString, ref int X, ref int Y) {
			// Only exactly two comma-separated parts are applied; otherwise X and Y keep their
			// incoming values. A part that is not a number throws to the caller.
			string[] points = PointString.Split(',');
			if(points.Length == 2) {
				X = int.Parse(points[0], DoubleNumberFormat);
				Y = int.Parse(points[1], DoubleNumberFormat);
			}
		}
		public static void PointParse(string PointString, ref float X, ref float Y) {
			string[] points = PointString.Split(',');
			if(points.Length == 2) {
				X = float.Parse(points[0], DoubleNumberFormat);
				Y = float.Parse(points[1], DoubleNumberFormat);
			}
		}

		//find node
		public static XmlElement FindNode(this XmlNode Parent, string Name)
		{
			foreach (XmlElement child in Parent.ChildNodes)
			{
				// Names are compared ignoring case, and the first match in document order is
				// returned.
				if (string.Compare(Name, child.Name, true) == 0) return child;
			}
			return null;
		}
        public static void RemoveAllChildren(this XmlElement parent) {
            // Children are copied to a list first, because removing them while enumerating the
            // live ChildNodes collection would disturb the enumeration.
            List<XmlNode> mlstremove = new List<XmlNode>();
            foreach (XmlNode node in parent.ChildNodes) {
                mlstremove.Add(node);
            }
            foreach (XmlNode node in mlstremove) {
                node.ParentNode.RemoveChild(node);
            }
        }
		//add element
		public static XmlElement AddElement(this XmlNode Parent, string Name) {
			XmlElement objNode;

            // An XmlDocument has no OwnerDocument, so the document itself creates the element,
            // which then becomes its root child.
            if (Parent is XmlDocument) {
                objNode = ((XmlDocument)Parent).CreateElement(Name);
            } else {
			    objNode = Parent.OwnerDocument.CreateElement(Name);
            }
			Parent.AppendChild(objNode);
			return objNode;
		}
		public static XmlElement AddElement(this XmlNode Parent, string Name, string Text)
		{
            XmlElement objNode = AddElement(Parent, Name);
			// An empty Text adds no text node, so the element stays empty.
			if(Text.Length > 0) objNode.InnerText = Text;
			return objNode;
		}
		public static XmlElement AddElement(this XmlNode Parent, string Name, string Text, params string[] Attribs) {
			XmlElement objNode = AddElement(Parent, Name, Text);
			// Attribs holds name/value pairs and needs an even count, e.g. ("id", "7", "kind",
			// "x") adds id="7" and kind="x".
			for(int attrib = 0; attrib < Attribs.Length; attrib+=2) {
				AddAttribute(objNode, Attribs[attrib], Attribs[attrib+1]);
			}
			return objNode;
		}

		//Serialize object
		public static void SerializeObject(this XmlElement node, object sourceObject) {
			// NOTE: Currently does not support complex objects!
			try {
				foreach(PropertyInfo property in new List<PropertyInfo>(sourceObject.GetType().GetProperties() )) {
					// Only writable properties are written, so the attributes match what
					// DeSerializeObject can set back.
					if(property.CanWrite && !property.HasAttribute(typeof(XMLDoNotSerialize))) {
						string Name = property.Name;
						XMLSerializeName SerializeName = property.GetAttribute(typeof(XMLSerializeName)) as XMLSerializeName;
						if(SerializeName != null) {
							Name = SerializeName.Name;
						}
						
						var val = property.GetValue(sourceObject);
						// Properties whose value is null are left out, so reading them back sees a
						// missing attribute.
						if(val != null) node.SetAttribute(Name, SafeDataCaster.ToString(val, ""));
					}
				}
			} catch(Exception Err) {
				throw Err;
			}
		}
		public static void DeSerializeObject(this XmlElement node, object destObject) {
			if (destObject == null) return;
			try {
				// Properties are matched by the same name rules SerializeObject uses: the property
				// name, or the XMLSerializeName override.
				foreach(PropertyInfo property in new List<PropertyInfo>( destObject.GetType().GetProperties() )) {
					if(property.CanWrite && !property.HasAttribute(typeof(XMLDoNotSerialize))) {
						string Name = property.Name;
						XMLSerializeName SerializeName = property.GetAttribute(typeof(XMLSerializeName)) as XMLSerializeName;
						if(SerializeName != null) {
							Name = SerializeName.Name;
						}

						// Picks the reader by the property type; every other type (an enum, a DateTime)
						// is read from the string by its type converter, and a string is set as it is.
						if (property.PropertyType.IsInt()) {
							property.SetValue(destObject, sytarexXML.GetInt(node, Name));
						} else if (property.PropertyType.IsFloat()) {
							property.SetValue(destObject, sytarexXML.GetFloat(node, Name));
						} else if (property.PropertyType.IsDouble()) {
							property.SetValue(destObject, sytarexXML.GetDouble(node, Name));
						} else if (property.PropertyType.IsDecimal()) {
							property.SetValue(destObject, sytarexXML.GetDecimal(node, Name));
						} else if (property.PropertyType.IsShort()) {
							property.SetValue(destObject, sytarexXML.GetShort(node, Name));
						} else if (property.PropertyType.IsLong()) {
							property.SetValue(destObject, sytarexXML.GetLong(node, Name));
						} else if (property.PropertyType.IsBool()) {
							property.SetValue(destObject, sytarexXML.GetBool(node, Name));
						} else if (!property.PropertyType.IsAssignableFrom(typeof(string))) {
							property.SetValue(destObject, System.ComponentModel.TypeDescriptor.GetConverter(property.PropertyType).ConvertFromString(sytarexXML.GetString(node, Name)));
						} else {
							property.SetValue(destObject, sytarexXML.GetString(node, Name));
						}
					}
				}
			} catch(Exception Err) {
				throw Err;
			}
		}

		//get property attribute
		public static object GetAttribute(this PropertyInfo property, System.Type attribute) {
			// Only an exact type match counts, so a subclass of the requested attribute type is
			// not found. A miss returns a boxed false instead of null, so callers that cast with
			// "as" get null.
			foreach(var att in property.GetCustomAttributes()) {
				if(att.GetType() == attribute) return att;
			}
			return false;
		}

		//has property attribute
		public static bool HasAttribute(this PropertyInfo property, System.Type attribute) {
			foreach(var att in property.GetCustomAttributes()) {
				if(att.GetType() == attribute) return true;
			}
			return false;
		}

		//attribute exists
		public static bool AttributeExists(this XmlNode Parent, string Name) {
			// Parent must be an XmlElement. The XmlElement overload is chosen whenever the
			// argument is statically typed as XmlElement, and both overloads give the same result.
			return (Parent as XmlElement).HasAttribute(Name);
		}
		public static bool AttributeExists(this XmlElement Parent, string Name) {
			return (Parent as XmlElement).HasAttribute(Name);
		}
	}
}
