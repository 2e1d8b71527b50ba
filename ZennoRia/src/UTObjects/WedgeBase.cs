/*
 * Models an abstract wedge scene object: geometry and acoustic settings (front slope, width,
 * transducer inset, damping groove depth, velocity, material name) plus display settings such as
 * fill colour and carbide insets. Subclasses supply the side and top outlines. The IN properties
 * divide stored values by 25.4, the millimetres-per-inch factor. XML round-trips the same way as
 * for transducers, under a "Wedge" element. The Material override keeps the underlying true
 * material and derives a ray-trace material whose density falls back to 1.05 when none is set.
 */
using MiraRa;
using SYTAREX;
using System.Xml;
using SYTAREX.Services;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using NDTLib;
using ZennoRia.Modules.HighTemp;

namespace ZennoRia.UTObjects
{
    public abstract class WedgeBase : btBase
    {
        
        public ProbeBase Probe;
        public float CarbideInsetSide { get; set; } = 4.0f;
        public float CarbideInsetFront { get; set; } = 4.0f;
        public float CarbideInsetBack { get; set; } = 4.0f;
        public bool CarbideShow { get; set; } = false;
        /// <summary>
        /// Returns a snapshot of FillColor and CarbideShow; later changes to the wedge do not reach
        /// an already returned config.
        /// </summary>
        public WedgeBaseDisplayConfig GetWedgeBaseDisplayConfig()
            => new WedgeBaseDisplayConfig
            {
                FillColor = this.FillColor,
                CarbideShow = this.CarbideShow
            };
        public HighTempWedgeObject HighTempWedgeObject = null;
        public abstract esgPolygon SideViewOutline(bool includeAODOverlap = false);
        public abstract esgRectangle TopViewOutline();
        public float FrontSlope;
        /// <summary>
        /// The default fill is blue with alpha 50 out of 255, so it is mostly transparent.
        /// </summary>
        public System.Drawing.Color FillColor = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Blue);      
        public float ActualVelocity = 2.4f;
        public float Width = 20.0f;
        public float TransducerInset;
        public float DampingGrooveDepth = 2;
        public string MaterialName = "";

        /// <summary>
        /// Sets _Tag to match the "Wedge" element name used by XML() and LoadXML.
        /// </summary>
        public WedgeBase()
        {
            this.PartNumber = "";
            this.LineColor = System.Drawing.Color.Black;
            _Tag = "Wedge";
        }

        public WedgeBase Clone()
        {
            return null;
        }

        public void Copy(WedgeBase Source)
        {
            // Carbide settings, Probe and HighTempWedgeObject are not copied.
            this.FillColor = Source.FillColor;
            this.FrontSlope = Source.FrontSlope;
            this.LineColor = Source.LineColor;
            this.PartNumber = Source.PartNumber;
            this.TransducerInset = Source.TransducerInset;
            this.ActualVelocity = Source.ActualVelocity;
            this.Width = Source.Width;
            this.DampingGrooveDepth = Source.DampingGrooveDepth;
            this.MaterialName = Source.MaterialName;
        }

        /// <summary>
        /// Alias for ActualVelocity; the XML "Velocity" attribute is written and read through this
        /// property.
        /// </summary>
        public float Velocity
        {
            get { return ActualVelocity; }
            set { ActualVelocity = value; }
        }

        public float WidthIN
        {
            // For example, the default Width of 20 gives about 0.787.
            get { return Width / 25.4f; }
        }

        public float VelocityIN
        {
            // For example, the default 2.4 gives about 0.0945.
            get { return this.ActualVelocity / 25.4f; }
        }

        public float TransducerInsetIN
        {
            get { return TransducerInset / 25.4f; }
        }

        //xml generation
        public virtual string XML()
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            System.Xml.XmlElement node = xmlDocument.CreateElement("Wedge");
            node.AppendChild(BuildXMLNode(xmlDocument));
            xmlDocument.AppendChild(node);
            return xmlDocument.InnerXml;
        }

        public virtual void LoadXML(string XML)
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            xmlDocument.LoadXml(XML);
            // Looks up the "Wedge" element from the document's first child and parses it.
            System.Xml.XmlElement tnode = SYTAREX.Services.sytarexXML.FindNode(xmlDocument.FirstChild, "Wedge", false);
            ParseXMLNode(tnode);
        }

        /// <summary>
        /// FillColor is written as one colour value; the separate FillAlpha attribute is only ever
        /// read.
        /// </summary>
        protected override void PopulateXMLNode(XmlElement node)
        {
            node.AddAttribute("PartNumber", this.PartNumber);
            node.AddAttribute("FillColor", this.FillColor);
            node.AddAttribute("LineColor", this.LineColor);
            node.AddAttribute("Width", this.Width);
            node.AddAttribute("Velocity", this.Velocity);
            node.AddAttribute("FrontSlope", this.FrontSlope);
            node.AddAttribute("TransducerInset", this.TransducerInset);
            node.AddAttribute("DampingGrooveDepth", this.DampingGrooveDepth);
            node.AddAttribute("MaterialName", this.MaterialName);
        }

        public override void ParseXMLNode(System.Xml.XmlElement node)
        {
            // Returns on a null node without changing any field.
            if (node == null) return;
            this.PartNumber = node.GetAttribute("PartNumber");
            this.FillColor = node.GetAttributeColor("FillColor");
            this.LineColor = node.GetAttributeColor("LineColor");
            // Missing numeric attributes become 0, except DampingGrooveDepth, which falls back to
            // 2 to match its field default.
            this.Width = node.GetAttributeFloat("Width", 0);
            this.Velocity = node.GetAttributeFloat("Velocity", 0);
            this.FrontSlope = node.GetAttributeFloat("FrontSlope", 0);
            this.TransducerInset = node.GetAttributeFloat("TransducerInset", 0);
            this.DampingGrooveDepth = node.GetAttributeFloat("DampingGrooveDepth", 2);
            // The carbide properties are not read from XML, so parsing keeps their current values.
            this.MaterialName = node.GetAttribute("MaterialName");
            // An optional FillAlpha replaces only the alpha of the parsed FillColor; -1 means the
            // attribute is absent.
            var falpha = node.GetAttributeInt("FillAlpha", -1);
            if (falpha > -1) FillColor = System.Drawing.Color.FromArgb(falpha, FillColor);
        }

        public override SceneMaterial Material
        {
            get
            {
                var baseMaterial = base.Material;
                var realMaterial = baseMaterial.TrueMaterial;
                // The last argument passes the true material's density when it is positive and
                // otherwise uses 1.05; for example, a density of 0 gives 1.05.
                var rayMaterial = baseMaterial.RayTraceMaterial.With(null, null, 0f, realMaterial.Density > 0 ? realMaterial.Density : 1.05f);
                // Pairs the unchanged true material with the adjusted ray-trace material in a new
                // SceneMaterial.
                return new SceneMaterial(realMaterial, rayMaterial);
            }
        }
    }


}
