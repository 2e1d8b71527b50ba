/*
 * Loads a table that maps dB drop to K factor from an embedded XML resource when constructed, then
 * answers lookups by exact key.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using ZennoRia.Properties;
using SYTAREX.Services;
namespace ZennoRia.UTObjects
{
    public class utTableLookup {
        public utTableLookup() {
            CultureInfo cInfo = new CultureInfo("en-US");
            cInfo.NumberFormat.NumberDecimalSeparator = ".";

            colKFactors = new Dictionary<float, float>();
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(Resources.DBDropKFactorSquare);
            // Each child of the document's first node is one row with DB and KFACTOR attributes; a
            // repeated DB value makes Dictionary.Add throw.
            foreach (XmlNode node in xml.FirstChild) {
                colKFactors.Add(sytarexXML.GetAttributeFloat(node, "DB"), sytarexXML.GetAttributeFloat(node, "KFACTOR"));
            }
        }

        /// <summary>
        /// Exposes the loaded dB-drop keys as a live view of the dictionary.
        /// </summary>
        public Dictionary<float, float>.KeyCollection DBDropVaues { get { return colKFactors.Keys; } }
        
        private Dictionary<float, float> colKFactors = new Dictionary<float, float>();

        public float GetKFactor(float DBDrop)
        {
            // Both zero and any drop not exactly in the table give 0; for example, an absent 6.5
            // returns 0, since float keys must match exactly.
            if (DBDrop == 0) return 0;
            
            if (colKFactors.ContainsKey(DBDrop)) return colKFactors[DBDrop];

            return 0;

        }

    }
}
