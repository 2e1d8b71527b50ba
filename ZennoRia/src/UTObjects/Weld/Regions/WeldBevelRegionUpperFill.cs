/*
 * Describes the upper fill region of a weld bevel, defined by an angle alone, as a linked left and
 * right pair. Each public constructor builds the left instance and then its right mirror, which
 * copies the angle and points back. Later angle changes reach the mirror only through
 * CopyValuesToOtherSide. The left side writes and reads the XML for both, nesting the right side
 * as UpperFillRight.
 */
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using System.Drawing;
using System.Xml;

namespace ZennoRia.UTObjects.Weld.Regions
{
    public class WeldBevelRegionUpperFill : WeldBevelRegion
    {
        public static readonly Color Color = System.Drawing.Color.LemonChiffon;


        private WeldBevelRegionUpperFill _otherSide;
        public WeldBevelRegionUpperFill OtherSideUpperFill { get => _otherSide; }
        public override WeldBevelRegion OtherSide { get => _otherSide; }

        void Init()
        {
            _name = StaticLocalization.GetLocalizedString("$1557 Upper Fill");
            _prefix = "F";
        }

        private float _angle = 10f;

        /// <summary>
        /// Right-side mirror; it takes the left's angle at creation and keeps its own copy
        /// afterwards.
        /// </summary>
        private WeldBevelRegionUpperFill(WeldBevelRegionUpperFill otherSide)
        {
            Init();
            _isRightSide = true;
            _otherSide = otherSide;
            Angle = otherSide.Angle;
        }

        public WeldBevelRegionUpperFill()
        {
            Init();
            _otherSide = new WeldBevelRegionUpperFill(this);
        }
        public WeldBevelRegionUpperFill(float angle)
        {
            Init();
            // Set before the mirror is created, so the mirror starts with this angle.
            Angle = angle;
            _otherSide = new WeldBevelRegionUpperFill(this);
        }

        public override void CopyValuesToOtherSide()
        {
            _otherSide._angle = _angle;
        }

        public float Angle
        {
            get => _angle;
            set => _angle = value;
        }

        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsUpperFill(this);
        }
        public override Color GetColor()
        {
            return Color;
        }

        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            string strSide = _isRightSide ? "Right" : "";
            var NodeUpperFill = doc.CreateElement("UpperFill" + strSide);
            NodeUpperFill.AddAttribute("Angle", _angle);
            NodeUpperFill.AddAttribute("Name", _name);
            NodeUpperFill.AddAttribute("Asymmetric", _asymmetric);
            // Only the left element embeds the right one, which has no child of its own.
            if (!_isRightSide)
                NodeUpperFill.AppendChild(_otherSide.BuildXMLNode(doc));

            return NodeUpperFill;
        }

        public void XMLNodeLoad(XmlElement Node)
        {
            // If no UpperFillRight child exists, the right side keeps its current angle.
            _angle = Node.GetAttributeFloat("Angle", 10);
            _name = Node.GetAttributeString("Name", StaticLocalization.GetLocalizedString("$1557 Upper Fill"));
            _asymmetric = Node.GetAttributeBool("Asymmetric", false);
            XmlElement nodeUpperFillRight = Node.FindNode("UpperFillRight");
            if (nodeUpperFillRight != null)
                _otherSide.XMLNodeLoad(nodeUpperFillRight);

        }
    }
}
