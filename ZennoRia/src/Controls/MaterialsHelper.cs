using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Xml;

using MiraRa;
using SYTAREX.Services;

namespace ZennoRia.Controls
{
	/// <summary>
	/// The user's own materials, kept beside the built-in material table as a
	/// &lt;UserMaterials&gt; file of MATERIAL nodes (Material.XMLNode) in the shared data folder.
	/// </summary>
	public static class MaterialsHelper
	{
		public static string UserMaterialsFileSpec()
		{
			return Path.Combine(sytarexRegistry.CommonAppDataPath, "UserMaterials.xml");
		}

		/// <summary>
		/// The user materials document, or null when the user has none.
		/// </summary>
		public static XmlDocument GetUserMaterialsXML()
		{
			string fileSpec = UserMaterialsFileSpec();
			if (!File.Exists(fileSpec))
				return null;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(fileSpec);
			return doc;
		}

		/// <summary>
		/// The built-in material table: the catalog's MaterialTable rows that the query of the
		/// resource Material selects, as the MATERIALTABLE of MATERIAL nodes StaticReference serves.
		/// </summary>
		public static XmlDocument GetCatalogMaterialsXML()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement table = doc.CreateElement("MATERIALTABLE");
			doc.AppendChild(table);
			try
			{
				using (SQLiteConnection connection = Controller.GetCatalogConnection())
				using (SQLiteCommand command = new SQLiteCommand(Properties.Resources.Material, connection))
				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						Material material = new Material(Convert.ToString(reader["Name"]));
						material.VelocityLong = Convert.ToSingle(reader["VelocityLong"]);
						material.VelocityShear = Convert.ToSingle(reader["VelocityShear"]);
						material.Density = Convert.ToSingle(reader["Density"]);
						table.AppendChild(material.XMLNode(doc));
					}
				}
			}
			catch (Exception ex)
			{
				Controller.HandleException("Unable to load catalog. " + Common.CatalogFileSpec(), ex, true);
			}
			return doc;
		}

		/// <summary>
		/// Built-in and user materials, in table order.
		/// </summary>
		public static List<Material> GetMergedMaterialsList()
		{
			var materials = new List<Material>();
			foreach (XmlElement node in StaticReference.AllMaterials.SelectNodes("//MATERIAL"))
				materials.Add(new Material(node));
			return materials;
		}
	}
}
