/*
 * Keeps a list of defects together with the column layout that decides which defect properties
 * appear in a table, under what label and in what format. The column list starts with a default
 * set, ClearAll empties it, and Reset or loading rebuilds it. FullHTMLTable and GetFormattedValue
 * build table cells by looking up each column's Name as a Defect property through reflection, so
 * column names have to match property names. XMLSave writes a Defects element and a DefectColumns
 * element under one root, and XMLLoad reads that same layout back.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Net;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using MiraRa;
using SYTAREX.UI;

namespace ZennoRia.Defects
{

	/// <summary>
	/// Deriving from BindingList means adding, removing or clearing defects raises ListChanged for
	/// any bound view.
	/// </summary>
	public class DefectCollection : System.ComponentModel.BindingList<Defect>
	{
		public DefectCollection()
		{
			InitColumns();
		}

		/// <summary>
		/// The setter replaces the whole list and accepts null; FullHTMLTable treats a null or
		/// empty list as having nothing to show.
		/// </summary>
		private List<DefectColumn> _columns = new List<DefectColumn>();
		public List<DefectColumn> Columns
		{
			get
			{
				return _columns;
			}
			set
			{
				_columns = value;
			}
		}

		/// <summary>
		/// A new collection starts visible, but XMLLoad sets this to false when the Visible
		/// attribute is missing.
		/// </summary>
		private bool _visible = true;
		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				_visible = value;
			}
		}

		private bool _reflective = false;
		public bool Reflective
		{
			get
			{
				return _reflective;
			}
			set
			{
				_reflective = value;
			}
		}

        private bool _dimensionPositionVisible;
        public bool DimensionPositionVisible
        {
            get
            {
                return _dimensionPositionVisible;
            }
            set
            {
                _dimensionPositionVisible = value;
            }
        }


        private bool _dimensionSizeVisible;
        public bool DimensionSizeVisible
        {
            get
            {
                return _dimensionSizeVisible;
            }
            set
            {
                _dimensionSizeVisible = value;
            }
        }


        private bool _annotationVisible;
        public bool AnnotationVisible
        {
            get
            {
                return _annotationVisible;
            }
            set
            {
                _annotationVisible = value;
            }
        }


        /// <summary>
        /// Builds a new unnamed layer with one graphic per defect, in list order, from
        /// MakeDefectGeometry(true); an empty collection gives an empty layer.
        /// </summary>
        public esgLayer GetReflectiveGeometries()
		{
			esgLayer _defectsL = new esgLayer("");
			foreach (Defect defect in this)
			{
				esgGraphic grDefect = defect.MakeDefectGeometry(true);
				_defectsL.Add(grDefect);
			}
			return _defectsL;
		}

		/// <summary>
		/// Builds the default layout of 25 columns, 9 of them shown; each Name must be a Defect
		/// property for GetFormattedValue to read it.
		/// </summary>
		private void InitColumns()
		{
			_columns.Clear();

            // For List columns the last argument is a comma-separated picklist of allowed values.
            _columns.Add(new DefectColumn(DefectColumn.DefectColumnType.List, "Type", true, "Cluster, Concavity, Crack, Crater, HAZ Flaw, Inclusion, LOF, Over Penetration, Porosity, Slag, Undercut"));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "X1",	true));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "X2",	true));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "Width", false));
            // Name and label differ here: the Y1 property is listed under the header Depth.
            _columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "Y1", "Depth", true));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "Y2", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "Height", true));
            _columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "Z1", "Scan Start", true));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "Z2", "Scan End", true));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "Length", false));
            // Angle has no unit mode, so GetFormattedValue prints it with ToString and not with
            // fixed decimals.
            _columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, "Angle", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Int, "SkipNum", "Skip #", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, "RefGain", "Ref Gain", false));
            _columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, "ScanGain", "Scan Gain", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, "TransferValue", "Transfer Value", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "IndexFront", "Index Front", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "IndexCenter", "Index Center", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "IndexBack", "Index Back", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "SoundPathFront", "CRT Front", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "SoundPathCenter", "CRT Center", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Double, UnitModes.Linear, "SoundPathBack", "CRT Back", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.List, "Status", true, "Accept, Reject"));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.Bool, "Rescan", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.String, "WelderId", "Welder ID", false));
			_columns.Add(new DefectColumn(DefectColumn.DefectColumnType.String, "Comments", true));
		}

        /// <summary>
        /// Leaves the column list empty as well, so callers must follow this with InitColumns or a
        /// load, as Reset and XMLLoad do.
        /// </summary>
        public void ClearAll()
        {
            Clear();
            _columns.Clear();
        }

		/// <summary>
		/// Clears the defects and restores the default 25 columns, dropping any loaded or edited
		/// layout.
		/// </summary>
		public void Reset()
		{
			ClearAll();
			InitColumns();
		}



		public string FullHTMLTable
		{
			get
			{
                // With no columns or no defects the table would have no body, so an empty string
                // is returned.
                if (!(_columns != null && _columns.Count > 0 && Count > 0))
                {
                    return "";
                }
                StringBuilder s = new StringBuilder();
                s.AppendFormat("<table border=0 cellSpacing=0 cellPadding=4>");
                s.AppendFormat("<tr>");
                s.AppendFormat("<td class='header'>ID</td>");
                s.AppendFormat("<td class='header'>Amplitude</td>");
                // Only columns with Show set get a header, in list order; the same filter on each
                // row keeps cells aligned with headers.
                foreach (DefectColumn column in _columns.Where(column => column.Show))
                {
                    s.AppendFormat("<td class='header'>{0}</td>", column.Label);
                }
                s.AppendFormat("</tr>");
                foreach (Defect defect in this)
                {
                    s.AppendFormat("<tr>");
                    // The defect name and the column values are HTML-encoded before they go into
                    // the cell.
                    s.AppendFormat("<td class='row'>{0}</td>", WebUtility.HtmlEncode(Convert.ToString(defect.Name)));
                    s.AppendFormat("<td class='row'>{0}</td>", defect.MaxAmplitude);
                    foreach (DefectColumn column in _columns.Where(column => column.Show))
                    {
                        s.AppendFormat("<td class='row'>{0}</td>", WebUtility.HtmlEncode(GetFormattedValue(column, defect)));
                    }
                    s.AppendFormat("</tr>");
                }
                s.AppendFormat("</table>");
                s.AppendFormat("<br />");
                return s.ToString();
			}
		}

		/// <summary>
		/// Reads the property named by column.Name from the defect by reflection and turns it into
		/// display text.
		/// </summary>
		public static string GetFormattedValue(DefectColumn column, Defect defect)
		{
			object value = typeof(Defect).GetProperty(column.Name).GetValue(defect);
			double valDbl = 0.0;
			// Only doubles in linear columns get fixed decimals: if ExtraDecimalPointStringZeros
			// were "0", the format would be "0.000" and 12.3456 would print as "12.346".
			if (column.UnitMode == UnitModes.Linear && value is double)
			{
				valDbl = Convert.ToDouble(value);
				string fmt = "0.00";
				fmt += StaticLocalization.ExtraDecimalPointStringZeros;
				return valDbl.ToString(fmt);
			}
			else
			{
				// Every other value uses its own ToString, and a null property value gives an
				// empty cell.
				return value == null ? "" : value.ToString();
			}
		}

		/// <summary>
		/// Replaces the current contents and does not merge with them: defects are read from the
		/// Defects element, then columns from DefectColumns.
		/// </summary>
		public void XMLLoad(XmlNode node)
		{
			ClearAll();

			XmlNode nodeDefects = node.SelectSingleNode("Defects");
			// Each flag falls back to false when its attribute is absent.
			Visible = nodeDefects.GetAttributeBool("Visible", false);
			Reflective = nodeDefects.GetAttributeBool("Reflective", false);
            DimensionPositionVisible = nodeDefects.GetAttributeBool("DimensionPositionVisible", false);
            DimensionSizeVisible = nodeDefects.GetAttributeBool("DimensionSizeVisible", false);
            AnnotationVisible = nodeDefects.GetAttributeBool("AnnotationVisible", false);
			foreach (XmlElement nodeDefect in nodeDefects.SelectNodes("Defect"))
				Add(Defect.XMLLoad(nodeDefect));

			XmlNode nodeColumns = node.SelectSingleNode("DefectColumns");
			// A file without DefectColumns gets the default layout, while an empty DefectColumns
			// element leaves the collection with no columns.
			if (nodeColumns == null)
			{
				InitColumns();
			}
			else
			{
				foreach (XmlElement nodeColumn in nodeColumns.SelectNodes("DefectColumn"))
					_columns.Add(DefectColumn.XMLLoad(nodeColumn));
			}
		}

		/// <summary>
		/// Loads the file, finds the DefectCollection element with sytarexXML.FindNode, and passes
		/// it to XMLLoad.
		/// </summary>
		public void XMLFileLoad(string FileSpec)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(FileSpec);
			XmlElement docEl = sytarexXML.FindNode(doc, "DefectCollection", false);
			XMLLoad(docEl);
		}

		/// <summary>
		/// Returns the root element without attaching it, so the caller decides where it goes in
		/// the document.
		/// </summary>
		public XmlElement XMLSave(XmlDocument doc)
		{
			XmlElement nodeRoot = doc.CreateElement("DefectCollection");

			XmlElement nodeDefects = doc.CreateElement("Defects");
			nodeDefects.AddAttribute("Visible", Visible);
			nodeDefects.AddAttribute("Reflective", Reflective);
			nodeDefects.AddAttribute("DimensionPositionVisible", DimensionPositionVisible);
			nodeDefects.AddAttribute("DimensionSizeVisible", DimensionSizeVisible);
			nodeDefects.AddAttribute("AnnotationVisible", AnnotationVisible);
			nodeRoot.AppendChild(nodeDefects);
			// Each defect appends its own element under Defects.
			foreach (Defect defect in this)
				defect.XmlSave(nodeDefects);
			XmlElement nodeColumns = doc.CreateElement("DefectColumns");
			nodeRoot.AppendChild(nodeColumns);
			foreach (DefectColumn column in _columns)
				column.XmlSave(nodeColumns);
			return nodeRoot;
		}

		/// <summary>
		/// The root becomes the document element, which is where XMLFileLoad looks for
		/// DefectCollection.
		/// </summary>
		public void XMLFileSave(string FileSpec)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(XMLSave(doc));
			doc.Save(FileSpec);
		}
	}
}
