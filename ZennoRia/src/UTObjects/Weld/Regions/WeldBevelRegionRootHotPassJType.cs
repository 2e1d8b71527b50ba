/*
 * Models a J-type root hot pass bevel region as a linked pair of side objects, each holding a
 * reference to the other. Each public constructor sets up one side and then builds its partner
 * through the private constructor, which marks the partner as the right side and copies radius,
 * height settings and landing width. The Height and AutoHeight setters also update the partner,
 * but Radius and LandingWidth do not; CopyValuesToOtherSide copies all four. BuildXMLNode and
 * XMLNodeLoad write and read the non-right side with the right side nested inside it as a child
 * element.
 */
using MiraRa;
using System.Drawing;
using SYTAREX.Services;
using System.Xml;
using SYTAREX.UI.Services;

namespace ZennoRia.UTObjects.Weld.Regions
{
    public class WeldBevelRegionRootHotPassJType : WeldBevelRegionRootHotPass
    {
        private float _landingWidth;
        private esgPoint _pointCenter;
        private esgPoint _pointRadius;

        private WeldBevelRegionRootHotPassJType _otherSide;

        public WeldBevelRegionRootHotPassJType OtherSideHotPassJType
        {
            get { return _otherSide; }
        }

        public override WeldBevelRegion OtherSide
        {
            get { return _otherSide; }
        }

        private void Init()
        {
            _name = StaticLocalization.GetLocalizedString("$2279 Root Hot Pass - J-Type");
            _prefix = "HP";
        }

        #region constructors
        float _radius = 3f;
        bool _autoHeight = true;
        float _height = 3f;

        /// <summary>
        /// Assigns _otherSide before the property setters run, so the Height and AutoHeight setters
        /// also write back to the originating side, which already holds the same values.
        /// </summary>
        private WeldBevelRegionRootHotPassJType(WeldBevelRegionRootHotPassJType otherSide) : base()
        {
            Init();
            _isRightSide = true;
            _otherSide = otherSide;

            this.Radius = otherSide.Radius;
            this.AutoHeight = otherSide.AutoHeight;
            this.Height = otherSide.Height;
            this.LandingWidth = otherSide.LandingWidth;
        }

        public WeldBevelRegionRootHotPassJType()
        {
            Init();
            // Radius 3, AutoHeight true and Height 3 come from the field initializers, and
            // LandingWidth stays at the float default of 0.
            _otherSide = new WeldBevelRegionRootHotPassJType(this);
        }

        public WeldBevelRegionRootHotPassJType(float radius, float landingWidth)
        {
            Init();
            Radius = radius;
            LandingWidth = landingWidth;
            // _otherSide is still null at this point, so the setter skips propagation, and the
            // partner picks up the value through the private constructor below.
            this.AutoHeight = true;
            _otherSide = new WeldBevelRegionRootHotPassJType(this);
        }

        public WeldBevelRegionRootHotPassJType(float radius, float landingWidth, float height)
        {
            Init();
            Radius = radius;
            LandingWidth = landingWidth;
            Height = height;
            this.AutoHeight = false;
            _otherSide = new WeldBevelRegionRootHotPassJType(this);
        }
        #endregion

        /// <summary>
        /// Writes the partner's fields directly, bypassing the setters; this is the only path that
        /// syncs Radius and LandingWidth after construction.
        /// </summary>
        public override void CopyValuesToOtherSide()
        {
            _otherSide._autoHeight = _autoHeight;
            _otherSide._height = _height;
            _otherSide._landingWidth = _landingWidth;
            _otherSide._radius = _radius;
        }

        public float Radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        public float RadiusIN
        {
            // Divides by 25.4, the millimetres-per-inch factor, so a radius of 3 gives about
            // 0.118.
            get { return _radius / 25.4f; }
        }

        public bool AutoHeight
        {
            get { return _autoHeight; }
            set
            {
                _autoHeight = value;
                // The null check is needed because constructors call this setter before the
                // partner exists.
                if (_otherSide != null)
                    _otherSide._autoHeight = value;
            }
        }

        public float Height
        {
            get { return _height; }
            set
            {
                _height = value;
                if (_otherSide != null)
                    _otherSide._height = value;
            }
        }

        public float HeightIN
        {
            get { return _height / 25.4f; }
        }

        public float LandingWidth
        {
            get { return _landingWidth; }
            set { _landingWidth = value; }
        }

        public float LandingWidthIN
        {
            get { return _landingWidth / 25.4f; }
        }

        public esgPoint PointCenter
        {
            get { return _pointCenter; }
            set { _pointCenter = value; }
        }

        public esgPoint PointRadius
        {
            get { return _pointRadius; }
            set { _pointRadius = value; }
        }

        #region UI

        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsRootHotPassJType(this);
        }

        #endregion


        public override Color GetColor()
        {
            return WeldBevelRegionRootHotPass.Color;
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            // The non-right side emits "RootHotPass" and the right side "RootHotPassRight", the
            // name XMLNodeLoad searches for.
            string elementName = "RootHotPass" + (IsRightSide ? "Right" : "");
            XmlElement XMLFatigueOCR = doc.CreateElement(elementName);

            XMLFatigueOCR.AddAttribute("Type", "J");
            XMLFatigueOCR.AddAttribute("Radius", _radius);
            XMLFatigueOCR.AddAttribute("AutoHeight", _autoHeight);
            XMLFatigueOCR.AddAttribute("Height", _height);
            XMLFatigueOCR.AddAttribute("LandingWidth", _landingWidth);
            XMLFatigueOCR.AddAttribute("Name", _name);
            XMLFatigueOCR.AddAttribute("Asymmetric", _asymmetric);

            // Only the non-right side nests its partner, because the right side's partner is the
            // original and nesting from both would recurse without end.
            if (!IsRightSide)
                XMLFatigueOCR.AppendChild(_otherSide.BuildXMLNode(doc));

            return XMLFatigueOCR;
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            // Missing attributes fall back to the same defaults as the field initializers, with 0
            // for landing width.
            _radius = Node.GetAttributeFloat("Radius", 3f);
            _autoHeight = Node.GetAttributeBool("AutoHeight", true);
            _height = Node.GetAttributeFloat("Height", 3f);
            _landingWidth = Node.GetAttributeFloat("LandingWidth", 0);
            _name = Node.GetAttributeString("Name", StaticLocalization.GetLocalizedString("$2279 Root Hot Pass - J-Type"));
            _asymmetric = Node.GetAttributeBool("Asymmetric", false);

            // If no right-side child is found, the partner keeps whatever values it already had.
            XmlElement XMLElementRightSide = Node.FindNode("RootHotPassRight");
            if (XMLElementRightSide != null)
                _otherSide.XMLNodeLoad(XMLElementRightSide);
        }
    }
}
