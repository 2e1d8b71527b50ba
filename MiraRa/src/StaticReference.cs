using System.Xml;
using MiraRa.Properties;

namespace MiraRa
{
    /// <summary>
    /// This class stores static references that can be used statically at anytime to provide values to form objects.
    /// </summary>
    public static class StaticReference
    {
        /// <summary>
        /// Built-in material table, parsed from resources on first read and then cached, unless
        /// the program sets it first (from its catalog).
        /// </summary>
        private static XmlDocument _Materials = null;

        public static XmlDocument Materials
        {
            get
            {
                if (_Materials == null)
                {
                    _Materials = new XmlDocument();
                    _Materials.LoadXml(Resources.Material);
                }

                return _Materials;
            }
            set { _Materials = value; }
        }

        private static XmlDocument _UserMaterials = null;
        private static XmlDocument _allMaterials = null;

        /// <summary>
        /// Until user materials are set this is the built-in table; afterwards it is a copy with a
        /// USERMATERIALS node added.
        /// </summary>
        public static XmlDocument AllMaterials
        {
            get
            {
                if (_UserMaterials == null)
                {
                    return Materials;
                }
                else
                {
                    return _allMaterials;
                }
            }    
        }

        public static XmlDocument UserMaterials
        {
            get
            {
                // Returns a new empty document each call when nothing is set, and stores nothing.
                if (_UserMaterials == null)
                    return new XmlDocument();
                else
                    return _UserMaterials;
            }
            set
            {
                _UserMaterials = value;

                if (_UserMaterials == null)
                {
                    _allMaterials = null;
                    return;
                }

                XmlDocument defaultMaterials = Materials;
                

                // The built-in table is copied through its XML text so adding user entries leaves
                // the cached Materials untouched.
                _allMaterials = new XmlDocument();
                _allMaterials.LoadXml(defaultMaterials.OuterXml);
                var matTable = _allMaterials.SelectSingleNode("MATERIALTABLE");

                var newNode = _allMaterials.CreateElement("USERMATERIALS");

                matTable.AppendChild(newNode);

                var userMats = _UserMaterials.SelectSingleNode("UserMaterials");

                // Without a UserMaterials root, AllMaterials falls back to the built-in table.
                if (userMats == null)
                {
                    _allMaterials = defaultMaterials;
                    return;
                }

                newNode.InnerXml = userMats.InnerXml;

            }
        }
    }
}
