/*
 * Describes the root fill region of a weld bevel, an angle and a height, as a paired left and
 * right instance. The public constructors create the left side and then its mirror, which copies
 * the values and points back. Only Height propagates on assignment, while CopyValuesToOtherSide
 * pushes both values. XML is written and read from the left side, with the right side nested as
 * RootFillRight.
 */
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using System.Drawing;
using System.Xml;

namespace ZennoRia.UTObjects.Weld.Regions
{

    public class WeldBevelRegionRootFill : WeldBevelRegion
    {
        public static readonly Color Color = System.Drawing.Color.Linen;

        private WeldBevelRegionRootFill _otherSide;
        public WeldBevelRegionRootFill OtherSideRootFill { get => _otherSide; }
        public override WeldBevelRegion OtherSide { get => _otherSide; }

        void Init()
        {
            _name = StaticLocalization.GetLocalizedString("$1556 Root Fill");
            _prefix = "R";
        }

        private float _angle = 45;
        private float _height = 2;
        /// <summary>
        /// Mirror constructor: it marks itself as the right side and takes the left's values;
        /// because _otherSide is set first, the Height setter also writes that same height back to
        /// the left.
        /// </summary>
        private WeldBevelRegionRootFill(WeldBevelRegionRootFill otherSide)
        {
            Init();
            _isRightSide = true;
            _otherSide = otherSide;
            Angle = otherSide.Angle;
            Height = otherSide.Height;
        }

        public WeldBevelRegionRootFill()
        {
            Init();
            _otherSide = new WeldBevelRegionRootFill(this);
        }

        public WeldBevelRegionRootFill(float angle, float height)
        {
            Init();
            // Fields are set directly, before the mirror exists, so the mirror constructor then
            // copies these values.
            _angle = angle;
            _height = height;
            _otherSide = new WeldBevelRegionRootFill(this);
        }

        public override void CopyValuesToOtherSide()
        {
            _otherSide._angle = _angle;
            _otherSide._height = _height;
        }

        public float Height
        {
            get => _height;
            set
            {
                _height = value;
                if (_otherSide != null) _otherSide._height = value;
            }
        }

        /// <summary>
        /// With the default height of 2 this gives about 0.079 inches.
        /// </summary>
        public float HeightIN => _height / 25.4f;

        public float Angle
        {
            get => _angle;
            set => _angle = value;
        }

        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsRootFill(this);
        }

        public override Color GetColor()
        {
            return Color;
        }

        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            string strSide = _isRightSide ? "Right" : "";
            var NodeRootFill = doc.CreateElement("RootFill" + strSide);
            NodeRootFill.AddAttribute("Angle", _angle);
            NodeRootFill.AddAttribute("Height", _height);
            NodeRootFill.AddAttribute("Name", _name);
            NodeRootFill.AddAttribute("Asymmetric", _asymmetric);

            // Only the left side appends its mirror's element, so the nesting is one level deep.
            if (!_isRightSide)
                NodeRootFill.AppendChild(_otherSide.BuildXMLNode(doc));

            return NodeRootFill;
        }

        public void XMLNodeLoad(XmlElement Node)
        {

            // These assignments bypass the Height setter, so the right side's height is kept
            // unless a RootFillRight child supplies a new one.
            _angle = Node.GetAttributeFloat("Angle", 45);
            _height = Node.GetAttributeFloat("Height", 2);
            _name = Node.GetAttributeString("Name", StaticLocalization.GetLocalizedString("$1556 Root Fill"));
            _asymmetric = Node.GetAttributeBool("Asymmetric", false);
            XmlElement nodeRootFillRight = Node.FindNode("RootFillRight");
            if (nodeRootFillRight != null)
                _otherSide.XMLNodeLoad(nodeRootFillRight);
        }
    }
}
