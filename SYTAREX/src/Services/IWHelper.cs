using System;
using System.Data;
using System.Linq;
using System.Xml;
using System.Collections.Generic;

namespace SYTAREX.Services
{
    /// <summary>
    /// Static helpers that turn stored variable XML into a DataTable with one typed column per
    /// variable and one row per value.
    /// </summary>
    public class IWHelper
    {
        /// <summary>
        /// Converts an IW Storage Object XML definition into a DataTable
        /// </summary>
        /// <param name="XML">The XML that contains the IW Storage Object Definition</param>
        /// <returns>A DataTable filled with the data contained in the IW Storage Object.</returns>
        public static DataTable FPObjectStorageObjectToDataTable(string XML)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XML);

            return FPObjectStorageObjectToDataTable(doc);
        }

        /// <summary>
        /// Converts an IW Storage Object XML Data File into a DataTable
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static DataTable FPObjectStorageObjectFileToDataTable(string FileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileName);

            return FPObjectStorageObjectToDataTable(doc);
        }

        /// <summary>
        /// Converts an XmlDocument containing XML representing an IW Storage Object into a DataTable
        /// The document can either be an Object Definition or an Embedded XML Routine Definition
        /// </summary>
        /// <param name="doc">Either an XmlDocument that contains an XML representation of an object, or an XmlDocument representation of an embedded XML routine's definition</param>
        /// <returns>A DataTable representation of the Storage Object</returns>
        public static DataTable FPObjectStorageObjectToDataTable(XmlDocument doc)
        {
            DataTable tbl = new DataTable();

            DataColumn col;

            Dictionary<string, List<string>> values = new Dictionary<string, List<string>>();

            // The root element is used, so a leading XML declaration or comment is skipped.
            XmlElement storageObject = doc.DocumentElement;
            // Any other root name or type leaves the table empty, with no columns and no rows.
            if (storageObject.GetAttribute("Name") == "Variables" &&
                storageObject.GetAttribute("Type") == "Storage Object")
            {
                List<XmlNodeList> nodeList = new List<XmlNodeList>();

                // Columns come out grouped by element type in this order, not in document order,
                // so String columns always come first.
                nodeList.Add(doc.SelectNodes("//String"));
                nodeList.Add(doc.SelectNodes("//Double"));
                nodeList.Add(doc.SelectNodes("//Bool"));
                nodeList.Add(doc.SelectNodes("//Int32"));
                nodeList.Add(doc.SelectNodes("//Int16"));
                nodeList.Add(doc.SelectNodes("//Float"));

                foreach (XmlNodeList nodes in nodeList)
                {
                    foreach (XmlElement column in nodes)
                    {
                        // Elements whose Style attribute is "0" get no column; a missing attribute
                        // reads as empty, so those are kept.
                        if (column.GetAttribute("Style") != "0")
                        {
                            string name = column.GetAttribute("Name");
                            Type type;
                            switch (column.Name)
                            {
                                // Int16 values also go into an int column.
                                case "Int16":
                                case "Int32":
                                    type = typeof(int);
                                    break;
                                case "Float":
                                    type = typeof(float);
                                    break;
                                case "Double":
                                    type = typeof(double);
                                    break;
                                case "Bool":
                                    type = typeof(bool);
                                    break;
                                default:
                                    type = typeof(string);
                                    break;
                            }

                            // A repeated Name throws DuplicateNameException here, because
                            // DataTable column names must be unique.
                            col = new DataColumn(name, type);
                            tbl.Columns.Add(col);

                            List<string> colValues = new List<string>();
                            // Every child node gives one value, text nodes included, so an element
                            // with three children yields three values.
                            foreach (XmlNode node in column.SelectNodes("child::node()"))
                            {
                                colValues.Add(node.InnerText);
                            }

                            values.Add(col.ColumnName, colValues);
                        }

                    }
                }

                // The row count comes from the longest column; a column with fewer values leaves
                // its remaining cells empty, and when no column is kept there are no rows.
                int numRows = values.Count == 0 ? 0 : values.Values.Max(v => v.Count);
                for (int i=0; i<numRows; i++)
                {
                    DataRow row = tbl.NewRow();
                    foreach (DataColumn column in tbl.Columns)
                    {
                        // The string is converted to the column type on assignment, so text like
                        // "abc" in a double column throws.
                        if (i < values[column.ColumnName].Count)
                            row[column.ColumnName] = values[column.ColumnName][i];
                    }

                    tbl.Rows.Add(row);
                }
            }

            return tbl;
        }
    }
}
