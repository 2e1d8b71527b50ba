/*
 * Reads and writes typed values as XML attribute strings, builds and searches elements,
 * pretty-prints documents, and converts images to and from base64. All float, double, decimal,
 * short and long text goes through one fixed en-US number format, so stored values do not depend
 * on the machine culture. Readers return the caller's default when an attribute is missing, empty
 * or unparsable. The reflection helpers at the end reuse the typed writers and readers, so bool,
 * Color, Point and Size get the same encodings when an object's public fields and properties are
 * saved to or loaded from one element.
 */
using System;
using System.Xml;
using System.Text;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;

namespace SYTAREX.Services
{

	/// <summary>
	/// SYTAREX Basic XML Generic Routines
	/// </summary>
	public static class sytarexXML
	{
		/// <summary>
		/// Shared by every culture-fixed parse and format below. Its decimal separator is "." so it
		/// cannot clash with the "," that separates x and y in point and size strings.
		/// </summary>
		private static System.Globalization.NumberFormatInfo _NumFormat;

		// Static constructor.
		static sytarexXML()
		{
			// The nested initializer edits the NumberFormat object of a freshly built, writable
			// en-US culture; it does not assign a new NumberFormatInfo.
			_NumFormat = new CultureInfo("en-US")
			{
				NumberFormat =
				{
					NumberDecimalSeparator = ".",
					CurrencyDecimalSeparator = ".",
					NegativeSign = "-",
					PositiveSign = "+",
					NumberDecimalDigits = 9
				}
			}.NumberFormat;
		}


		/// <summary>
		/// An existing attribute keeps its position and only its value changes. A new one is
		/// appended after the others.
		/// </summary>
		public static XmlAttribute AddAttribute(XmlElement Parent, string Name, string Value)
		{
			XmlAttribute At = (XmlAttribute) Parent.Attributes[Name];
			if (At == null)
			{
				At = Parent.OwnerDocument.CreateAttribute(Name);
				Parent.SetAttributeNode(At);
			}
			At.Value = Value;
			return At;
		}

		/// <summary>
		/// Only a new attribute is placed first. An existing one keeps its position and gets the
		/// new value.
		/// </summary>
		public static XmlAttribute AddFirstAttribute(XmlElement Parent, string Name, string Value)
		{
			XmlAttribute At = (XmlAttribute) Parent.Attributes[Name];
			if (At == null)
			{
				At = Parent.OwnerDocument.CreateAttribute(Name);
				if (Parent.Attributes.Count > 0)
					Parent.Attributes.InsertBefore(At, Parent.Attributes[0]);
				else
					Parent.Attributes.Append(At);
			}
			At.Value = Value;
			return At;
		}

		public static XmlAttribute AddAttribute(XmlElement Parent, string Name, int Value)
		{
			return AddAttribute(Parent, Name, Value.ToString());
		}

		public static XmlAttribute AddAttribute(XmlElement Parent, string Name, bool Value)
		{
			// Written as "1" or "0", which GetAttributeBool reads back.
			string S = "0";
			if (Value)
				S = "1";
			return AddAttribute(Parent, Name, S);
		}

		public static XmlAttribute AddAttribute(XmlElement Parent, string Name, double Value)
		{
			return AddAttribute(Parent, Name, Value.ToString(_NumFormat));
		}

		public static XmlAttribute AddAttribute(XmlElement Parent, string Name, decimal Value)
		{
			return AddAttribute(Parent, Name, Value.ToString(_NumFormat));
		}

		public static XmlAttribute AddAttribute(XmlElement Parent, string Name, float Value)
		{
			return AddAttribute(Parent, Name, Value.ToString(_NumFormat));
		}

		public static XmlAttribute AddAttribute(XmlElement Parent, string Name, Color Value)
		{
			// Stored as the signed ARGB integer, e.g. opaque white becomes -1. GetAttributeColor
			// reads it back with int.Parse and Color.FromArgb.
			return AddAttribute(Parent, Name, Value.ToArgb().ToString());
		}

		public static XmlAttribute AddAttribute(XmlElement Parent, string Name, Point Value)
		{
			return AddAttribute(Parent, Name, PointFormat(Value));
		}

		public static XmlAttribute AddAttribute(XmlElement Parent, string Name, Size Value)
		{
			return AddAttribute(Parent, Name, SizeFormat(Value));
		}

		public static XmlAttribute AddAttribute(XmlElement Parent, string Name, SizeF Value)
		{
			return AddAttribute(Parent, Name, SizeFormat(Value));
		}

		/// <summary>
		/// Indents with one space per level and writes CRLF line breaks.
		/// </summary>
		public static string FormattedXML(this XmlDocument doc)
		{
			var SB = new StringBuilder();

			var Settings = new XmlWriterSettings
			{
				Indent = true, IndentChars = " ", NewLineChars = "\r\n", NewLineHandling = NewLineHandling.Replace
			};

			using (var Writer = XmlWriter.Create(SB, Settings))
			{
				doc.Save(Writer);
			}
			return SB.ToString();
		}

		public static string FormattedXML(string XML)
		{
			var XDocument = new XmlDocument();
			// LoadXml throws XmlException on malformed text. Nothing here catches it.
			XDocument.LoadXml(XML);
			var SB = new StringBuilder();

			var Settings = new XmlWriterSettings
			{
				Indent = true, IndentChars = " ", NewLineChars = "\r\n", NewLineHandling = NewLineHandling.Replace
			};

			using (var Writer = XmlWriter.Create(SB, Settings))
			{
				XDocument.Save(Writer);
			}
			return SB.ToString();
		}

		public static bool AttributeExists(XmlElement Parent, string Name)
		{
			return Parent.HasAttribute(Name);
		}

		/// <summary>
		/// A null parent, a missing attribute and an attribute with an empty value all give "". Any
		/// exception is swallowed.
		/// </summary>
		public static string GetAttribute(XmlNode Parent, string Name)
		{
			string S = "";
			try
			{
				if (Parent != null && Parent.Attributes[Name] != null)
					S = Parent.Attributes[Name].Value;
			}
			catch
			{
			}
			return S;
		}

		/// <summary>
		/// Two-argument calls bind to the overload above, because C# prefers a candidate that needs
		/// no default filled in. So this one runs only when a third argument is passed.
		/// </summary>
		public static string GetAttribute(XmlNode Parent, string Name, string Default = "")
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			return S;
		}

		public static string GetString(this XmlElement Parent, string Name, string Default = "")
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			return S;
		}
		public static bool GetAttributeBool(XmlNode Parent, string Name)
		{
			return GetAttributeBool(Parent, Name, false);
		}

		public static bool GetAttributeBool(XmlNode Parent, string Name, bool Default)
		{
			// "true" and "false" match in any letter case, along with "1" and "0". Any other text,
			// such as "yes", leaves Default.
			string S = GetAttribute(Parent, Name);
			bool B = Default;
			if (string.Compare(S, "true", true) == 0 || S == "1")
				B = true;
			if (string.Compare(S, "false", true) == 0 || S == "0")
				B = false;
			return B;
		}

		public static bool GetBool(this XmlElement Parent, string Name, bool Default = false)
		{
			string S = GetAttribute(Parent, Name);
			bool B = Default;
			if (string.Compare(S, "true", true) == 0 || S == "1")
				B = true;
			if (string.Compare(S, "false", true) == 0 || S == "0")
				B = false;
			return B;
		}


		public static int GetAttributeInt(XmlNode Parent, string Name)
		{
			return GetAttributeInt(Parent, Name, 0);
		}

		public static int GetAttributeInt(XmlNode Parent, string Name, int Default)
		{
			// int.Parse here takes no format provider, so it follows the current culture.
			// Overflow, e.g. "3000000000", throws and is caught, returning Default.
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				return int.Parse(S);
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static int GetInt(this XmlElement Parent, string Name, int Default = 0)
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				return int.Parse(S);
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static int GetAttributeInt32(XmlNode Parent, string Name)
		{
			return GetAttributeInt32(Parent, Name, 0);
		}

		public static int GetAttributeInt32(XmlNode Parent, string Name, int Default)
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				return int.Parse(S);
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static float GetAttributeFloat(XmlNode Parent, string Name)
		{
			return GetAttributeFloat(Parent, Name, 0);
		}

		public static float GetAttributeFloat(XmlNode Parent, string Name, float Default)
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				// Parsing with the fixed format reads "1.5" as 1.5 on any machine. The default
				// float style allows group separators, so "1,5" reads as 15.
				return float.Parse(S, _NumFormat);
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static float GetFloat(this XmlElement Parent, string Name, float Default = 0)
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				return float.Parse(S, _NumFormat);
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static short GetShort(this XmlElement Parent, string Name, short Default = 0)
		{
			var S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				// Values outside the short range, e.g. "40000", throw and fall back to Default.
				return short.Parse(S, _NumFormat);
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static long GetLong(this XmlElement Parent, string Name, long Default = 0)
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				return long.Parse(S, _NumFormat);
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static double GetDouble(this XmlElement Parent, string Name, double Default = 0)
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				return double.Parse(S, _NumFormat);
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}


		public static decimal GetDecimal(this XmlElement Parent, string Name, decimal Default = 0)
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				return decimal.Parse(S, _NumFormat);
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static double GetAttributeDouble(XmlNode Parent, string Name)
		{
			return GetAttributeDouble(Parent, Name, 0);
		}

		public static double GetAttributeDouble(XmlNode Parent, string Name, double Default)
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				return double.Parse(S, _NumFormat);
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static Color GetAttributeColor(XmlNode Parent, string Name)
		{
			return GetAttributeColor(Parent, Name, Color.Black);
		}

		public static Color GetAttributeColor(XmlNode Parent, string Name, Color Default)
		{
			Color C = Default;
			string S = GetAttribute(Parent, Name);
			// Parsed text is a signed ARGB integer, as written by the Color overload of
			// AddAttribute. Unparsable text leaves Default.
			if (S.Length > 0)
				try
				{
					C = Color.FromArgb(int.Parse(S));
				}
				catch
				{
				} //return default if parse fails
			return C;
		}

		public static Point GetAttributePoint(XmlNode Parent, string Name, Point Default)
		{
			// "3,4" gives (3,4). Text without exactly two comma-separated parts leaves Point at
			// Default. "3,x" throws inside PointParse, so the catch returns Default.
			var Value = GetAttribute(Parent, Name);
			if (Value.Length == 0)
				return Default;
			try
			{
				var Point = Default;
				PointParse(Value, ref Point);
				return Point;
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static Size GetAttributeSize(XmlNode Parent, string Name, Size Default)
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				Size Size = Default;
				SizeParse(S, ref Size);
				return Size;
			}
			catch
			{
			} //if parsing fails return default
			return Default;
		}

		public static SizeF GetAttributeSizeF(XmlNode Parent, string Name)
		{
			return GetAttributeSizeF(Parent, Name, new SizeF());
		}

		public static SizeF GetAttributeSizeF(XmlNode Parent, string Name, SizeF Default)
		{
			string S = GetAttribute(Parent, Name);
			if (S.Length == 0)
				return Default;
			try
			{
				SizeF Size = Default;
				SizeParse(S, ref Size);
				return Size;
			}
			catch
			{ } //if parsing fails return default
			return Default;
		}

		// Find a node with a given name, optionally searching recursively.
		public static XmlElement FindNode(XmlNode Parent, string Name, bool Recursive = false)
		{
			// Depth-first: each child is compared by name, ignoring case, and then searched below
			// before the next sibling. A matching node that is not an element makes the cast
			// throw.
			foreach (XmlNode N in Parent.ChildNodes)
			{
				if (string.Compare(Name, N.Name, true) == 0)
					return (XmlElement) N;
				if (Recursive)
				{
					var FN = FindNode(N, Name, Recursive);
					if (FN != null)
						return (XmlElement) FN;
				} //if
			} //for
			return null;
		}

		// Add an Element into an Element or Document Object
		public static XmlElement AddElement(XmlNode Parent, string Name)
		{
			XmlElement Element;
			// An XmlDocument has no OwnerDocument, so it must create the element itself.
			if (Parent is XmlDocument)
				Element = ((XmlDocument) Parent).CreateElement(Name);
			else
				Element = Parent.OwnerDocument.CreateElement(Name);
			Parent.AppendChild(Element);
			return Element;
		}

		public static XmlElement AddElement(XmlNode Parent, string Name, string Text)
		{
			XmlElement N = AddElement(Parent, Name);
			// Empty text adds no text node. Null text throws on Length.
			if (Text.Length > 0)
				N.InnerText = Text;
			return N;
		}

		// Add an element and its text, then assign attribs with pairs of name, value.
		public static XmlElement AddElement(XmlNode Parent, string Name, string Text, params string[] Attribs)
		{
			XmlElement N = AddElement(Parent, Name, Text);
			// Attribs is read as name, value pairs. For example, "id", "7", "on", "1" yields
			// id="7" on="1". An odd count throws IndexOutOfRangeException on the last name.
			for (int I = 0; I < Attribs.Length; I += 2)
				AddAttribute(N, Attribs[I], Attribs[I + 1]);
			return N;
		}

		// string Size Format
		// format ints and floats in to a string size x,y 
		public static string SizeFormat(Size size)
		{
			// Size(3,4) gives "3,4", and SizeF(1.5,2) gives "1.5,2". The comma is safe because the
			// fixed format uses "." for decimals.
			return size.Width.ToString(_NumFormat) + "," + size.Height.ToString(_NumFormat);
		}

		public static string SizeFormat(SizeF size)
		{
			return size.Width.ToString(_NumFormat) + "," + size.Height.ToString(_NumFormat);
		}

		// string Point Formats
		public static string PointFormat(Point Location)
		{
			return Location.X.ToString(_NumFormat) + "," + Location.Y.ToString(_NumFormat);
		}

		public static string PointFormat(PointF Location)
		{
			return Location.X.ToString(_NumFormat) + "," + Location.Y.ToString(_NumFormat);
		}

		public static string PointFormat(int X, int Y)
		{
			return X.ToString(_NumFormat) + "," + Y.ToString(_NumFormat);
		}

		public static string PointFormat(float X, float Y)
		{
			return X.ToString(_NumFormat) + "," + Y.ToString(_NumFormat);
		}

		// split a point from an x,y string
		public static void SizeParse(string PointString, ref Size size)
		{
			int W = size.Width;
			int H = size.Height;
			// Width and height go through locals, so if parsing throws, the exception escapes and
			// size is left unchanged.
			PointParse(PointString, ref W, ref H);
			size.Width = W;
			size.Height = H;
		}

		public static void SizeParse(string PointString, ref SizeF size)
		{
			float W = size.Width;
			float H = size.Height;
			PointParse(PointString, ref W, ref H);
			size.Width = W;
			size.Height = H;
		}

		public static void PointParse(string PointString, ref Point Location)
		{
			int X = Location.X;
			int Y = Location.Y;
			PointParse(PointString, ref X, ref Y);
			Location.X = X;
			Location.Y = Y;
		}

		public static void PointParse(string PointString, ref PointF Location)
		{
			float X = Location.X;
			float Y = Location.Y;
			PointParse(PointString, ref X, ref Y);
			Location.X = X;
			Location.Y = Y;
		}

		public static void PointParse(string PointString, ref int X, ref int Y)
		{
			// Values are assigned only when there are exactly two parts. If the second part fails
			// to parse, X has already been overwritten when the exception leaves.
			string[] ParsedString = PointString.Split(',');
			if (ParsedString.Length == 2)
			{
				X = int.Parse(ParsedString[0], _NumFormat);
				Y = int.Parse(ParsedString[1], _NumFormat);
			}
		}

		public static void PointParse(string PointString, ref float X, ref float Y)
		{
			string[] ParsedString = PointString.Split(',');
			if (ParsedString.Length == 2)
			{
				X = float.Parse(ParsedString[0], _NumFormat);
				Y = float.Parse(ParsedString[1], _NumFormat);
			}
		}

		public static string BitmapToBase64(Bitmap image)
		{
			// Bitmaps are always encoded as PNG.
			return BitmapToBase64((Image) image, ImageFormat.Png);
		}

		// take the bitmap object and convert it to base 64 encoded string
		public static string BitmapToBase64(Image image, ImageFormat Format)
		{
			try
			{
				// Any failure to save or encode returns "".
				var ms = new MemoryStream();
				image.Save(ms, Format);
				var BMPString = Convert.ToBase64String(ms.ToArray());
				ms.Close();
				return BMPString;
			}
			catch
			{
				return "";
			} //if conversion fails return empty string
		}

		// take a base 64 string and create a bitmap for it
		public static Image BitmapFromBase64(string base64)
		{
			// Empty text returns null. A null string throws here, outside the try. Invalid base64
			// or image data returns null.
			if (base64.Length == 0)
				return null;
			try
			{
				var MS = new MemoryStream(Convert.FromBase64String(base64));
				Bitmap Bmp;
				// GDI+ reads from the stream for the image's lifetime, so copy it before closing.
				using (var Img = Image.FromStream(MS))
					Bmp = new Bitmap(Img);
				MS.Close();
				return Bmp;
			}
			catch
			{
				return null;
			} //if conversion fails return null
		}

		public static void ElementObjectSave(XmlElement element, object SourceObject)
		{
			// Fields are written before properties, each as one attribute named after the member.
			// An attribute already on the element is overwritten.
			ElementObjectSaveFields(element, SourceObject);
			ElementObjectSaveProperties(element, SourceObject);
		}

		public static void ElementObjectSaveProperties(XmlElement element, object SourceObject)
		{
			foreach (System.Reflection.PropertyInfo Pr in SourceObject.GetType().GetProperties())
				SetElementAttributre(element, SourceObject, Pr.PropertyType, Pr.Name);
		}

		public static void ElementObjectSaveFields(XmlElement element, object SourceObject)
		{
			foreach (System.Reflection.FieldInfo Fi in SourceObject.GetType().GetFields())
				SetElementAttributre(element, SourceObject, Fi.FieldType, Fi.Name);
		}

		private static void SetElementAttributre(XmlElement element, object SourceObject, Type type, string Name)
		{
			// bool, Color, Point and Size use the typed writers above, so they get "0"/"1", ARGB
			// and "x,y" forms. Every other type is turned into text by SafeDataCaster.ToString
			// with "" as fallback.
			if (type == typeof(bool))
				AddAttribute(element, Name, (bool) Munger.GetValue(SourceObject, Name));
			else if (type == typeof(Color))
				AddAttribute(element, Name, (Color) Munger.GetValue(SourceObject, Name));
			else if (type == typeof(Point))
				AddAttribute(element, Name, (Point) Munger.GetValue(SourceObject, Name));
			else if (type == typeof(Size))
				AddAttribute(element, Name, (Size) Munger.GetValue(SourceObject, Name));
			else
				element.SetAttribute(Name, SafeDataCaster.ToString(Munger.GetValue(SourceObject, Name), ""));
		}

		public static void ElementObjectLoad(XmlElement element, object SourceObject)
		{
			// Fields load before properties, in the same order as saving.
			ElementObjectLoadFields(element, SourceObject);
			ElementObjectLoadProperties(element, SourceObject);
		}

		public static void ElementObjectLoadProperties(XmlElement element, object SourceObject)
		{
			foreach (PropertyInfo Pr in SourceObject.GetType().GetProperties())
				if (element.HasAttribute(Pr.Name))
					GetElementAttributre(element, SourceObject, Pr.PropertyType, Pr.Name);
		}

		public static void ElementObjectLoadFields(XmlElement element, object SourceObject)
		{
			foreach (FieldInfo Fi in SourceObject.GetType().GetFields())
				if (element.HasAttribute(Fi.Name))
					GetElementAttributre(element, SourceObject, Fi.FieldType, Fi.Name);
		}

		private static void GetElementAttributre(XmlElement element, object SourceObject, Type type, string Name)
		{
			// Mirrors the save encodings. An unparsable Point or Size becomes Empty, and an
			// unparsable int, float or double becomes 0. Any type not listed, decimal among them,
			// receives the raw attribute string.
			if (type == typeof(bool))
				Munger.SetValue(SourceObject, Name, GetAttributeBool(element, Name));
			else if (type == typeof(Color))
				Munger.SetValue(SourceObject, Name, GetAttributeColor(element, Name));
			else if (type == typeof(Point))
				Munger.SetValue(SourceObject, Name, GetAttributePoint(element, Name, Point.Empty));
			else if (type == typeof(Size))
				Munger.SetValue(SourceObject, Name, GetAttributeSize(element, Name, Size.Empty));
			else if (type == typeof(int))
				Munger.SetValue(SourceObject, Name, GetAttributeInt(element, Name));
			else if (type == typeof(float))
				Munger.SetValue(SourceObject, Name, GetAttributeFloat(element, Name));
			else if (type == typeof(double))
				Munger.SetValue(SourceObject, Name, GetAttributeDouble(element, Name));
			else
				Munger.SetValue(SourceObject, Name, GetAttribute(element, Name));
		}
	}
}
