/*
 * Describes the root region of a weld bevel, a height and a gap width, as a linked left and right
 * pair. Each public constructor builds the left instance and then its right mirror. Height changes
 * reach the mirror through the setter, but gap width reaches it only through
 * CopyValuesToOtherSide. The left side serialises both, nesting the right side as a RootRight
 * element.
 */
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using System.Drawing;
using System.Xml;

namespace ZennoRia.UTObjects.Weld.Regions
{

    public class WeldBevelRegionRoot : WeldBevelRegion
    {
        public static readonly Color Color = System.Drawing.Color.Honeydew;


        private float _height = 2f;
        private float _gapWidth;
        private WeldBevelRegionRoot _otherSide;
        public WeldBevelRegionRoot OtherSideRoot { get => _otherSide; }
        public override WeldBevelRegion OtherSide { get => _otherSide; }

        void Init()
        {
            _name = StaticLocalization.GetLocalizedString("$1554 Root");
            _prefix = "R";
        }
        private WeldBevelRegionRoot(WeldBevelRegionRoot otherSide)
        {
            Init();
            _isRightSide = true;
            _otherSide = otherSide;
            GapWidth = otherSide.GapWidth;
            Height = otherSide.Height;
        }

        public WeldBevelRegionRoot()
        {
            Init();
            _otherSide = new WeldBevelRegionRoot(this);
        }
        public WeldBevelRegionRoot(float height, float gapWidth)
        {
            Init();
            // _otherSide is still null here, so the null check in the Height setter keeps this
            // from throwing; the mirror then copies the height and gap width when it is created
            // next.
            Height = height;
            GapWidth = gapWidth;
            _otherSide = new WeldBevelRegionRoot(this);
        }

        public override void CopyValuesToOtherSide()
        {
            _otherSide._gapWidth = _gapWidth;
            _otherSide._height = _height;
        }

        public float Height
        {
            get => _height;
            set
            {
                _height = value;
                // This writes to the mirror's field, not its setter, so the change does not bounce
                // back.
                if (_otherSide != null) _otherSide._height = value;
            }
        }

        public float HeightIN => _height / 25.4f;

        public float GapWidth
        {
            get => _gapWidth;
            set => _gapWidth = value;
        }

        /// <summary>
        /// Gap width in inches: 3 mm gives about 0.118.
        /// </summary>
        public float GapWidthIN => _gapWidth / 25.4f;

        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsRoot(this);
        }

        public override Color GetColor()
        {
            return WeldBevelRegionRoot.Color;
        }

        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            string strSide = _isRightSide ? "Right" : "";
            var NodeRoot = doc.CreateElement("Root" + strSide);
            NodeRoot.AddAttribute("Height", _height);
            NodeRoot.AddAttribute("GapWidth", _gapWidth);
            NodeRoot.AddAttribute("Name", _name);
            NodeRoot.AddAttribute("Asymmetric", _asymmetric);
            if (!_isRightSide)
                NodeRoot.AppendChild(_otherSide.BuildXMLNode(doc));
            return NodeRoot;
        }

        public void XMLNodeLoad(XmlElement Node)
        {
            _height = Node.GetAttributeFloat("Height", 2);
            _gapWidth = Node.GetAttributeFloat("GapWidth", 0);
            _name = Node.GetAttributeString("Name", StaticLocalization.GetLocalizedString("$1554 Root"));
            _asymmetric = Node.GetAttributeBool("Asymmetric", false);
            // A loaded name of exactly "LCP" switches the prefix to "LCP"; any other name keeps
            // the "R" set by Init, and a later load does not reset a prefix that was already
            // changed.
            if (_name == "LCP") _prefix = "LCP";
            // The right instance is loaded from the nested RootRight element; its own element has
            // no such child, so the recursion ends there.
            XmlElement nodeRootRight = Node.FindNode("RootRight");
            if (nodeRootRight != null)
                _otherSide.XMLNodeLoad(nodeRootRight);

        }
    }
}
