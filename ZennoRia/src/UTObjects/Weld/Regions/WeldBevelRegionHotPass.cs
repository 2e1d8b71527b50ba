/*
 * Abstract hot-pass bevel region that fixes its display colour and leaves XML writing and loading
 * to subclasses.
 */
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using System.Drawing;
using System.Xml;

namespace ZennoRia.UTObjects.Weld.Regions
{
    public abstract class WeldBevelRegionHotPass : WeldBevelRegion
    {
        public static readonly Color Color = System.Drawing.Color.LavenderBlush;

        public abstract XmlElement BuildXMLNode(XmlDocument doc);

        public abstract void XMLNodeLoad(XmlElement Node);
    }
}
