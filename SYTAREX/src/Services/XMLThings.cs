using System;

namespace SYTAREX.Services
{
    /// <summary>
    /// Use this class's attribute to indicate that a field should not be sterialized STATIC fields are not serialized regardless of whether or
    /// not they have the XMLDoNotSerialize attribute.
    /// </summary>
    public class XMLDoNotSerialize : Attribute
    {
        /// <summary>
        /// Use this class's attribute to indicate that a field should not be sterialized STATIC fields are not serialized regardless of whether or
        /// not they have the XMLDoNotSerialize attribute.
        /// </summary>
        public XMLDoNotSerialize()
        {
        }
    }


    /// <summary>
    /// Gives the name to use in place of the member's own name in XML output.
    /// </summary>
    public class XMLSerializeName : Attribute
    {
        private string _name;
        public XMLSerializeName(string Name)
        {
            _name = Name;
        }

        public string Name => _name;
    }
}
