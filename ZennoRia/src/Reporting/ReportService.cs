/*
 * Builds HTML report content by replacing [[Name]] placeholders with values read by reflection
 * from an object's public properties and fields. FillHTML walks a template with FindNextTag and
 * looks each tag up in the dictionary that CreatePropertyList builds through FormatValue.
 * BuildObjectTable lists an object's available placeholders as a table. CopyCompanyLogo writes the
 * logo to the temp path that the CompanyLogo placeholder's img tag points to, so it should run
 * before a template using that tag is filled.
 */
using SYTAREX.UI.Misc;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ZennoRia.Reporting
{
	public class ReportService
	{
		/// <summary>
		/// Each row pairs a member name with its own placeholder, so the output can itself be
		/// passed to FillHTML as a template.
		/// </summary>
		public static string BuildObjectTable(object SourceObject)
		{
			Type Type = SourceObject.GetType();
			var Table = new sytarexHTML();
			Table.H3(Type.Name);
			Table.Table();

			foreach (var Prop in Type.GetProperties())
			{
				Table.TableRow();
				Table.TableCell(Prop.Name);
				Table.TableCell($"[[{Prop.Name}]]");
				Table.TableRow_();
			}

			foreach (var Prop in Type.GetFields())
			{
				Table.TableRow();
				Table.TableCell(Prop.Name);
				Table.TableCell($"[[{Prop.Name}]]");
				Table.TableRow_();
			}

			Table.Table_();

			return Table.ToString();
		}

		/// <summary>
		/// A null object yields an empty string rather than the template. Tags with no matching
		/// member are written back unchanged.
		/// </summary>
		public static string FillHTML(string sourceHTML, object sourceObject)
		{
			if (sourceObject is null)
				return "";
			Dictionary<string, string> PropertyList = CreatePropertyList(sourceObject);

			StringBuilder newHTML = new StringBuilder(sourceHTML.Length);
			int StartIndex = 0;
			int TagIndex = 0;
			bool end = false;
			while (!end)
			{
				string Tag = FindNextTag(sourceHTML, StartIndex, ref TagIndex);
				// An unclosed "[[" or an empty "[[]]" ends the scan, and the rest of the template
				// is copied verbatim below.
				if (Tag == "")
				{
					end = true;
				}
				else
				{
					newHTML.Append(sourceHTML, StartIndex, TagIndex - StartIndex);
					if (PropertyList.ContainsKey(Tag))
					{
						string strValue = PropertyList[Tag];
						strValue = strValue.Replace("\r\n", "<BR>");
						newHTML.Append(strValue);
					}
					else
					{
						newHTML.Append($"[[{Tag}]]");
					}

					// For "a [[X]] b", TagIndex is 2 and the tag length is 1, so scanning resumes
					// at 7, the space before "b".
					StartIndex = TagIndex + Tag.Length + 4;  // Accounting for [[ and ]]
					if (StartIndex >= sourceHTML.Length)
						end = true;
				}
			}

			newHTML.Append(sourceHTML, StartIndex, sourceHTML.Length - StartIndex);
			return newHTML.ToString();

		}

		/// <summary>
		/// Properties are read before fields, and a name already present keeps its first value. A
		/// property that throws when read is logged and left out.
		/// </summary>
		private static Dictionary<string, string> CreatePropertyList(object sourceObject)
		{
			Dictionary<string, string> propertyList = new Dictionary<string, string>();

			Type objectType = sourceObject.GetType();
			var properties = objectType.GetProperties();
			foreach (var prop in properties)
			{
				object[] index = null;
				// Indexed properties are read with every index argument set to null.
				int indices = prop.GetIndexParameters().Length;
				if (indices > 0) index = new object[indices];

				try
				{
					var value = prop.GetValue(sourceObject, index);
					if (!propertyList.ContainsKey(prop.Name))
						propertyList.Add(prop.Name, FormatValue(value));
				}
				catch (Exception)
				{
					Console.WriteLine("Unable to get property value: " + prop.Name);
				}
			}
			var fields = objectType.GetFields();
			foreach (var field in fields)
			{
				if (field.Name == "CompanyLogo")
					propertyList.Add("CompanyLogo",  $"<img src=\"{CompanyLogoPath}\" />");
				else
				{
					var value = field.GetValue(sourceObject);
					if (!propertyList.ContainsKey(field.Name))
						propertyList.Add(field.Name, FormatValue(value));
				}
			}
			return propertyList;
		}

		public static string CompanyLogoPath => $@"{Path.GetTempPath()}\CompanyLogo.png";

		/// <summary>
		/// Writes the document's logo image if it has one, otherwise copies DefaultCompanyLogo.png,
		/// then Eclipse.png, from the template folder. Any exception is swallowed, and the path is
		/// returned even when no file ends up there.
		/// </summary>
		public static string CopyCompanyLogo()
		{
			var companyLogo = Controller.Document.DrawingInfo.CompanyLogo;
			var destinationPath = CompanyLogoPath;
			var defaultPath = $"{Controller.ReportTemplatePath()}DefaultCompanyLogo.png";
			var defaultEclipsePath = $"{Controller.ReportTemplatePath()}Eclipse.png";

			try
			{
				if (File.Exists(destinationPath))
				{
					// The read-only flag is cleared first because deleting a read-only file fails.
					var fileInfo = new FileInfo(destinationPath);
					fileInfo.IsReadOnly = false;
					fileInfo.Delete();
				}

				if (companyLogo.Image != null)
					companyLogo.FileSave(destinationPath);
				else if (File.Exists(defaultPath))   // Use the user's default image
					File.Copy(defaultPath, destinationPath, true);
				else if (File.Exists(defaultEclipsePath))
					File.Copy(defaultEclipsePath, destinationPath, true);
				else
					File.Delete(destinationPath);

				if (File.Exists(destinationPath))
				{
					var fileInfo = new FileInfo(destinationPath);
					fileInfo.Attributes = FileAttributes.Normal;
				}


			}
			catch (Exception)
			{
			}
			return CompanyLogoPath;
		}

		/// <summary>
		/// Returns the text between the brackets and sets foundIndex to the position of "[[";
		/// foundIndex is left unchanged when no tag is found.
		/// </summary>
		private static string FindNextTag(string text, int startIndex, ref int foundIndex)
		{
			int tagStart = text.IndexOf("[[", startIndex);
			if (tagStart == -1)
				return "";

			int tagEnd = text.IndexOf("]]", tagStart);
			if (tagEnd == -1)
				return "";

			string tagText = text.Substring(tagStart + 2, tagEnd - tagStart - 2);
			foundIndex = tagStart;

			return tagText;

		}

        /// <summary>
        /// Colors become HTML color strings. Any other value whose text parses as a double is
        /// reformatted to at most two decimals, so 3.14159 becomes 3.14 before the localization
        /// suffix in the format is applied.
        /// </summary>
        private static string FormatValue(object value)
        {
            if (value == null)
                return "";

			if (value is System.Drawing.Color)
				return System.Drawing.ColorTranslator.ToHtml((Color) value);

			if (value is string)
				return (string)value;


            string strResult = value.ToString();
            if (double.TryParse(strResult, out double dblValue))
            {
                strResult = dblValue.ToString("0.##" + SYTAREX.UI.Services.StaticLocalization.ExtraDecimalPointStringHash);
            }

            return strResult;
        }
    }
}
