/*
 * Base for graphic items kept as XML: each instance gets a fresh GUID string as ID, subclasses
 * build, fill and parse their own XML element, and Copy here carries over only Notes.
 */
using MiraRa;
using System;
using System.Xml;

namespace ZennoRia
{
    public abstract class btBase : esgGraphic
    {
        public string Notes = "";
        public string PartNumber = "Part Number";
        public string ID = Guid.NewGuid().ToString();
        public abstract XmlElement BuildXMLNode(XmlDocument doc);
        protected abstract void PopulateXMLNode(XmlElement node);
        public abstract void ParseXMLNode(XmlElement node);

        public virtual btBase Clone() { return null; }
        public virtual void Copy(btBase Source)
        {
            Notes = Source.Notes;
        }

    }
}
