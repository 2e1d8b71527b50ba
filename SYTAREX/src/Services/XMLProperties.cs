/*
 * Keeps a set of string name/value pairs that round-trips through the attribute list of a single
 * XML element, with the dictionary as its only state. Reading XML builds a throwaway element from
 * the pairs. Setting it clears the set and parses the text again. Typed getters convert a stored
 * string through SafeDataCaster, and SetProperty overloads turn values into strings that insert or
 * overwrite.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace SYTAREX.Services
{
	public class XMLProperties : Dictionary<string, string>
	{
		public XMLProperties()
		{
		}

		public XMLProperties(string XML)
		{
			this.XML = XML;
		}

		public string XML
		{
			get
			{
				var Doc = new XmlDocument();
				var Element = Doc.CreateElement("P");
				Doc.AppendChild(Element);
				foreach (var S in Keys)
					XMLExtensions.AddAttribute(Element, S, this[S]);
				// Worked example: pairs a=1 and b="x y" give <P a="1" b="x y" />. Cutting at the
				// first space drops "<P", and cutting at the last space drops "/>", leaving a="1"
				// b="x y". An empty set gives "<P />", which reduces to "".
				var XML = Element.OuterXml;
				XML = XML.Substring(XML.IndexOf(" "));
				XML = XML.Substring(0, XML.LastIndexOf(" "));
				return XML.Trim();
			}
			// Tries the text first as a bare attribute list, then as a whole document whose root
			// element supplies the attributes. The set is cleared first, so if both fail it ends
			// empty.
			set
			{
				var Doc = new XmlDocument();
				try
				{
					Clear();
					// Wrapping the text in a P tag lets a bare list such as a="1" b="2" parse as
					// one element's attributes.
					var P = $"<P {value} />";
					Doc.LoadXml(P);
					LoadElement((XmlElement) Doc.FirstChild);
				}
				catch
				{
					try
					{
						Doc.LoadXml(value);
						LoadElement(Doc.DocumentElement);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		public static XMLProperties FromNode(XmlElement node)
		{
			var P = new XMLProperties();
			P.LoadElement(node);
			return P;
		}

		/// <summary>
		/// Uses Add, which throws on a name already in the set, so this must run on an empty set or
		/// on names not yet present.
		/// </summary>
		public void LoadElement(XmlElement node)
		{
			foreach (XmlAttribute A in node.Attributes)
				Add(A.Name, SafeDataCaster.ToString(A.Value, ""));
		}

		public string GetString(string key, string Default = "")
		{
			if (ContainsKey(key))
				return this[key];
			return Default;
		}

		public List<string> GetList(string key, string Default = "")
		{
			// A missing key splits Default instead, so a default such as "a,b" also comes back as
			// a list.
			return new List<string>(StringExtn.Split(GetString(key, Default), ",", StringSplitOptions.RemoveEmptyEntries));
		}


		public int GetInt(string key, int Default = 0)
		{
			// A present key that fails to convert yields the caster's fallback of 0, not Default.
			// Default applies only when the key is missing, and the other typed getters below
			// follow the same rule.
			if (ContainsKey(key))
				return SafeDataCaster.ToInt(this[key], 0);
			return Default;
		}

		public float GetFloat(string key, float Default = 0)
		{
			if (ContainsKey(key))
				return SafeDataCaster.ToFloat(this[key], 0f);
			return Default;
		}

		public T GetEnum<T>(string key, T Default) where T : struct, IConvertible
		{
			if (!typeof(T).IsEnum)
			{
				throw new ArgumentException("T must be enum");
			}

			// Missing and empty values both return Default. Enum.TryParse here is case-sensitive
			// and also accepts numeric text.
			var value = GetString(key);
			if (value == "") return Default;

			if (Enum.TryParse(value, out T result))
				return result;
				
			return Default;
		}
	public double GetDouble(string key, double Default = 0)
		{
			if (ContainsKey(key))
				return SafeDataCaster.ToDouble(this[key], 0d);
			return Default;
		}

		public decimal GetDecimal(string key, decimal Default = 0)
		{
			if (ContainsKey(key))
				return SafeDataCaster.ToDecimal(this[key], decimal.Zero);
			return Default;
		}

		public decimal? GetNullableDecimal(string key, decimal? Default = null)
		{
			if (ContainsKey(key))
				return SafeDataCaster.ToNullableDecimal(this[key], null);
			return Default;
		}

		public bool GetBool(string key, bool Default = false)
		{
			if (ContainsKey(key))
				return SafeDataCaster.ToBool(this[key], false);
			return Default;
		}

		public void SetProperty(string key, string value)
		{
			if (ContainsKey(key))
			{
				this[key] = value;
			}
			else
			{
				Add(key, value);
			}
		}

		public void SetProperty(string key, int value)
		{
			if (ContainsKey(key))
				this[key] = value.ToString();
			else
				Add(key, value.ToString());
		}

		public void SetProperty(string key, float value)
		{
			// ToString() follows the current culture, so 1.5 may be stored as "1,5".
			if (ContainsKey(key))
				this[key] = value.ToString();
			else
				Add(key, value.ToString());
		}

		public void SetProperty(string key, double value)
		{
			if (ContainsKey(key))
				this[key] = value.ToString();
			else
				Add(key, value.ToString());
		}

		public void SetProperty(string key, object value)
		{
			// A null value throws NullReferenceException from ToString().
			if (ContainsKey(key))
				this[key] = value.ToString();
			else
				Add(key, value.ToString());
		}

		public void SetProperty(string key, bool value)
		{
			// Stored as "0"/"1", the same form sytarexXML writes for flags.
			var S = "0";
			if (value)
				S = "1";
			if (ContainsKey(key))
				this[key] = S;
			else
				Add(key, S);
		}
	}
}
