/*
 * Describes the fill region of a weld bevel, an angle and a height, as a linked pair of left and
 * right instances. The public constructors build the left side and create its right mirror, which
 * points back. Height edits reach the mirror at once, while angle edits reach it only through
 * CopyValuesToOtherSide. The left side writes and reads the XML for both, nesting the right side
 * as a FillRight child.
 */
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using System.Drawing;
using System.Xml;

namespace ZennoRia.UTObjects.Weld.Regions
{

    public class WeldBevelRegionFill : WeldBevelRegion
    {
        public static readonly Color Color = System.Drawing.Color.Azure;

        private WeldBevelRegionFill _otherSide;
        public WeldBevelRegionFill OtherSideFill { get => _otherSide; }
        public override WeldBevelRegion OtherSide { get => _otherSide; }
        void Init()
        {
            _name = StaticLocalization.GetLocalizedString("$1537 Fill");
            _prefix = "F";
        }

        private float _angle = 10f;
        private float _height = 5;

        /// <summary>
        /// Builds the right-side mirror from the left instance; _otherSide is set before Height, so
        /// the Height setter writes the same value back to the left.
        /// </summary>
        private WeldBevelRegionFill(WeldBevelRegionFill otherSide)
        {
            Init();
            _isRightSide = true;
            _otherSide = otherSide;
            Angle = otherSide.Angle;
            Height = otherSide.Height;
        }
        public WeldBevelRegionFill()
        {
            Init();
            _otherSide = new WeldBevelRegionFill(this);
        }
        public WeldBevelRegionFill(float angle, float height)
        {
            Init();
            _angle = angle;
            _height = height;
            _otherSide = new WeldBevelRegionFill(this);
        }

        /// <summary>
        /// Pushes the angle and height to the mirror through its fields, bypassing its setters.
        /// </summary>
        public override void CopyValuesToOtherSide()
        {
            _otherSide._angle = _angle;
            _otherSide._height = _height;
        }

        public float Angle
        {
            get => _angle;
            set => _angle = value;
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
        /// Divides by 25.4, the millimetres in an inch, so the default height of 5 gives about
        /// 0.197.
        /// </summary>
        public float HeightIN => _height / 25.4f;


        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsFill(this);
        }

        public override Color GetColor()
        {
            return Color;
        }


        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            string strSide = _isRightSide ? "Right" : "";
            var NodeFill = doc.CreateElement("Fill" + strSide);
            NodeFill.AddAttribute("Angle", _angle);
            NodeFill.AddAttribute("Height", _height);
            NodeFill.AddAttribute("Name", _name);
            NodeFill.AddAttribute("Asymmetric", _asymmetric);
            // Only the left side nests its mirror, so the recursion stops after one level.
            if (!_isRightSide)
                NodeFill.AppendChild(_otherSide.BuildXMLNode(doc));

            return NodeFill;
        }

        public void XMLNodeLoad(XmlElement Node)
        {
            // Fields are assigned directly, so loading the left side does not overwrite the right;
            // if no FillRight child exists, the right side keeps its current values.
            _angle = Node.GetAttributeFloat("Angle", 10);
            _height = Node.GetAttributeFloat("Height", 5);
            _name = Node.GetAttributeString("Name", StaticLocalization.GetLocalizedString("$1537 Fill"));
            _asymmetric = Node.GetAttributeBool("Asymmetric", false);
            XmlElement nodeFillRight = Node.FindNode("FillRight");
            if (nodeFillRight != null)
                _otherSide.XMLNodeLoad(nodeFillRight);
        }


    }
}
