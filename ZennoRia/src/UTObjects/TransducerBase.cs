/*
 * Describes an abstract transducer scene object: part number, colours, frequency, channel and
 * instrument settings, with subclasses supplying the side-view, top-view, baseline and
 * normal-vector geometry. Settings round-trip through XML. XML() wraps the element from the
 * inherited BuildXMLNode in a "Transducer" element, and PopulateXMLNode writes the attributes into
 * it. LoadXML finds that element again and hands it to the parser. Copy moves settings between two
 * instances field by field.
 */
using MiraRa;
using System.Xml;
using SYTAREX.Services;
namespace ZennoRia.UTObjects
{
    /// <summary>
    /// Used to define a TransducerBase Class
    /// </summary>
    public abstract class TransducerBase: btBase
    {
        public TransducerBase()
        {
            // Sets the inherited _Tag to the same name that XML() uses for its wrapper element.
            _Tag = "Transducer";
        }
        /// <summary>
        /// Assigns or Returns the AssociatedProbe
        /// </summary>
        public ProbeBase _Probe;

        public abstract esgPolygon SideViewOutline();
        public abstract esgGraphic TopViewOutline();
        public abstract esgLine TransducerBaseline();
        public abstract esgPoint TransducerBaseLineNormalVector();

        /// <summary>
        /// Used to define the part number for the Transducer
        /// </summary>        
        public string PartNumber = "";


        /// <summary>
        /// Sets or Returns the FillColor
        /// </summary>        
        public System.Drawing.Color FillColor = System.Drawing.Color.WhiteSmoke;

        /// <summary>
        /// Sets or Returns the Frequency
        /// </summary>        
        public float Frequency = 5.0f;


        /// <summary>
        /// Sets or Returns the LineColor
        /// </summary>        
        public System.Drawing.Color LineColor = System.Drawing.Color.Black;

        /// <summary>
        /// Channel and instrument fields are saved as attributes, and ParseXMLNode leaves them
        /// alone when preserveChannels is true.
        /// </summary>
        public int StartChannel = 1;
        public int EndChannel = 0;
        public int ThirdChannel = 0;
        public int InstrumentID = 1;

        public TransducerBase Clone()
        {
            return null;
        }

        public void Copy(TransducerBase Source)
        {
            // Copies colours, frequency, part number and the three channel fields from Source;
            // _Probe is not touched.
            FillColor = Source.FillColor;
            Frequency = Source.Frequency;
            LineColor = Source.LineColor;
            PartNumber = Source.PartNumber;
            StartChannel = Source.StartChannel;
            EndChannel = Source.EndChannel;
            ThirdChannel = Source.ThirdChannel;
        }

        //xml generation
        public virtual string XML()
        {
            // The result is the markup of the "Transducer" element with the built node inside it,
            // with no XML declaration, since none is appended.
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            System.Xml.XmlElement node = xmlDocument.CreateElement("Transducer");
            node.AppendChild(BuildXMLNode(xmlDocument));
            xmlDocument.AppendChild(node);
            return xmlDocument.InnerXml;
        }

        public virtual void LoadXML(string XML)
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            xmlDocument.LoadXml(XML);
            // The found element, or null if there is none, goes to the one-argument ParseXMLNode
            // overload.
            System.Xml.XmlElement tnode = SYTAREX.Services.sytarexXML.FindNode(xmlDocument.FirstChild, "Transducer", false);
            ParseXMLNode(tnode);
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            // Attribute names here must match those read back in ParseXMLNode; FillAlpha is read
            // there but never written.
            node.AddAttribute("PartNumber", this.PartNumber);
            node.AddAttribute("FillColor", this.FillColor);
            node.AddAttribute("LineColor", this.LineColor);
            node.AddAttribute("Frequency", this.Frequency);
            node.AddAttribute("StartChannel", StartChannel);
            node.AddAttribute("EndChannel", EndChannel);
            node.AddAttribute("ThirdChannel", ThirdChannel);
            node.AddAttribute("InstrumentID", InstrumentID);
        }

        public virtual void ParseXMLNode(System.Xml.XmlElement node,bool preserveChannels)
        {
            // A null node leaves every field unchanged.
            if (node == null) return;
            this.PartNumber = node.GetAttribute("PartNumber");
            this.FillColor = node.GetAttributeColor("FillColor");
            this.LineColor = node.GetAttributeColor("LineColor");
            // A missing Frequency attribute gives 0, not the 5.0 field default.
            this.Frequency = node.GetAttributeFloat("Frequency", 0);
            // When preserveChannels is false, missing channel attributes become 0 and a missing
            // InstrumentID becomes 1.
            if (!preserveChannels)
            {
                this.StartChannel = node.GetAttributeInt("StartChannel", 0);
                this.EndChannel = node.GetAttributeInt("EndChannel", 0);
                this.ThirdChannel = node.GetAttributeInt("ThirdChannel", 0);
                this.InstrumentID = node.GetAttributeInt("InstrumentID", 1);
            }
            // -1 marks an absent FillAlpha. A present value replaces only the alpha of FillColor
            // and keeps its RGB; for example, 128 gives a half-transparent WhiteSmoke.
            // Color.FromArgb throws for alpha above 255.
            var falpha = node.GetAttributeInt("FillAlpha",-1);
            if(falpha > -1 ) FillColor = System.Drawing.Color.FromArgb(falpha, FillColor);
        }
        
    }
}
