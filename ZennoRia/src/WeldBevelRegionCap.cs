/*
 * Describes the cross-section regions of a weld bevel: three paired hot-pass kinds (root V, V and
 * J) plus single-sided cap, offset-fill and K-fill regions. Each class keeps its sizes as floats,
 * offers inch views by dividing by 25.4, and hands out a parameter-editor object and a display
 * colour. Each paired class builds its right-hand twin in its public constructors and keeps a
 * reference in both directions; some setters push values straight to the twin. On XML output the
 * left side nests the right side's element inside its own, and on load it looks for that child and
 * passes it to the twin.
 */
using SYTAREX.UI.Services;
using System;
using System.Drawing;
using System.Xml;
using SYTAREX.Services;

namespace ZennoRia.UTObjects.
    
    Weld.Regions
{


    /// <summary>
    /// Root hot pass with a V profile. The instance built by a public constructor is the left side
    /// and owns a right-side twin built by the private constructor. For example, new
    /// WeldBevelRegionRootHotPassVType(30, 4) sets angle 30 and height 4 while _otherSide is still
    /// null, then builds a twin that copies 30 and 4.
    /// </summary>
    public class WeldBevelRegionRootHotPassVType : WeldBevelRegionRootHotPass
    {
        #region Values for a pair of WeldBevelRegionRootHotPass

        /// <summary>
        /// Twin on the other side of the joint; the left side points to the right and the right
        /// side points back to the left.
        /// </summary>
        private WeldBevelRegionRootHotPassVType _otherSide;
        public WeldBevelRegionRootHotPassVType OtherSideHotPassVType { get => _otherSide; }
        /// <summary>
        /// Exposes the twin through the base type so callers can reach it without knowing the
        /// concrete class.
        /// </summary>
        public override WeldBevelRegion OtherSide { get => _otherSide; }

        /// <summary>
        /// Shared by all constructors so both sides start with the same localized name and the "HP"
        /// prefix.
        /// </summary>
        private void Init()
        {
            _name = StaticLocalization.GetLocalizedString("$2280 Root Hot Pass - V-Type");
            _prefix = "HP";
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Same defaults as the fallbacks in XMLNodeLoad, so an element with no Angle or Height
        /// loads to the values a new object has.
        /// </summary>
        private float _angle = 45, _height = 3;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the right side only. _otherSide is assigned before Height is set, so the Height
        /// setter also writes the same value back to the left side, which has no effect.
        /// </summary>
        private WeldBevelRegionRootHotPassVType(WeldBevelRegionRootHotPassVType otherSide)
        {
            Init();

            _isRightSide = true;
            _otherSide = otherSide;

            Angle = otherSide.Angle;
            Height = otherSide.Height;
        }

        /// <summary>
        /// Starts from the default angle 45 and height 3 and hands them to the twin.
        /// </summary>
        public WeldBevelRegionRootHotPassVType()
        {
            Init();
            _otherSide = new WeldBevelRegionRootHotPassVType(this);
        }

        /// <summary>
        /// Angle and Height are set before the twin exists, so the setter's null check skips
        /// propagation; the twin then copies both values in its own constructor.
        /// </summary>
        public WeldBevelRegionRootHotPassVType(float angle, float height)
        {
            Init();

            Angle = angle;
            Height = height;
            _otherSide = new WeldBevelRegionRootHotPassVType(this);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Writes the fields directly rather than through the setters, so nothing is sent back.
        /// This is the only way an Angle change reaches the twin, because the Angle setter does not
        /// propagate.
        /// </summary>
        public override void CopyValuesToOtherSide()
        {
            _otherSide._angle = _angle;
            _otherSide._height = _height;
        }
        #endregion

        #region Public properties
        public float Angle { get { return _angle; } set { _angle = value; } }
        /// <summary>
        /// Height is kept equal on both sides: whichever side is set also writes the twin's field.
        /// The null check covers the moment in the public constructors before the twin exists.
        /// </summary>
        public float Height { get { return _height; } set { _height = value; if (_otherSide != null) _otherSide._height = value; } }
        /// <summary>
        /// Height converted to inches, e.g. 3 / 25.4 ≈ 0.118.
        /// </summary>
        public float HeightIN { get { return _height / 25.4f; } }
        #endregion

        #region Public UI methods
        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsRootHotPassVType(this);
        }
        public override Color GetColor()
        {
            return Color;
        }
        #endregion

        #region XML methods

        /// <summary>
        /// The left side writes a "RootHotPass" element and appends the right side's
        /// "RootHotPassRight" element as a child. The right side never recurses, which stops the
        /// two-way reference from looping.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            var append = IsRightSide ? "Right" : "";
            XmlElement Node = doc.CreateElement("RootHotPass" + append);

            // Marks the profile as V in the element; the loader below does not read this
            // attribute.
            Node.AddAttribute("Type", "V");
            Node.AddAttribute("Angle", _angle);
            Node.AddAttribute("Height", _height);
            Node.AddAttribute("Name", _name);
            Node.AddAttribute("Asymmetric", _asymmetric);

            if (!IsRightSide) Node.AppendChild(_otherSide.BuildXMLNode(doc));
            return Node;
        }

        /// <summary>
        /// Missing attributes fall back to 45, 3, the localized default name and non-asymmetric. If
        /// no "RootHotPassRight" node is found, the twin keeps whatever values it already had.
        /// </summary>
        public override void XMLNodeLoad(XmlElement Node)
        {
            _angle = Node.GetAttributeFloat("Angle", 45);
            _height = Node.GetAttributeFloat("Height", 3);
            _name = Node.GetAttributeString("Name", StaticLocalization.GetLocalizedString("$2280 Root Hot Pass - V-Type"));
            _asymmetric = Node.GetAttributeBool("Asymmetric", false);

            var rightNode = Node.FindNode("RootHotPassRight");
            if (rightNode != null) _otherSide.XMLNodeLoad(rightNode);
        }
        #endregion
    }


    /// <summary>
    /// Base for root hot passes. It adds an XML contract that takes no element name from the
    /// caller, because subclasses choose their own element names.
    /// </summary>
    public abstract class WeldBevelRegionRootHotPass : WeldBevelRegion
    {
        public abstract XmlElement BuildXMLNode(XmlDocument doc);
        public abstract void XMLNodeLoad(XmlElement Node);

        protected WeldBevelRegionRootHotPass() { }
        /// <summary>
        /// Single colour shared by every root hot pass and returned by GetColor in the V-type
        /// subclass.
        /// </summary>
        public static readonly Color Color = Color.LavenderBlush;
    }

    /// <summary>
    /// Cap region on the top or bottom of the weld. It has no twin, so CopyValuesToOtherSide does
    /// nothing.
    /// </summary>
    public class WeldBevelRegionCap : WeldBevelRegion
    {
        #region Private fields
        private bool _autoWidth = false;

        private float _height = 2, _overlap = 3;
        private CapTypes _type = CapTypes.Top;
        #endregion

        #region Constructors
        /// <summary>
        /// Sets the generic "Cap" name first. For Top and Bottom the Name property is then assigned
        /// a more specific label, so other enum values would keep the generic one.
        /// </summary>
        public WeldBevelRegionCap(CapTypes type)
        {
            _type = type;
            _name = StaticLocalization.GetLocalizedString("$1653 Cap");
            _prefix = "C";

            if (_type == CapTypes.Top)
                Name = StaticLocalization.GetLocalizedString("$1656 Top Cap");
            else if (_type == CapTypes.Bottom)
                Name = StaticLocalization.GetLocalizedString("$1657 Bottom Cap");
        }

        /// <summary>
        /// Explicit overlap means automatic width is switched off.
        /// </summary>
        public WeldBevelRegionCap(float height, float overlap, CapTypes type) : this(type)
        {
            Height = height;
            Overlap = overlap;
            AutoWidth = false;
        }

        /// <summary>
        /// With no overlap given, AutoWidth is turned on and _overlap keeps its field default of 3.
        /// </summary>
        public WeldBevelRegionCap(float height, CapTypes type) : this(type)
        {
            Height = height;
            AutoWidth = true;
        }
        #endregion

        #region Public methods
        public override void CopyValuesToOtherSide()
        {
        }
        #endregion

        #region Public properties
        public float Height { get { return _height; } set { _height = value; } }
        public float Overlap { get { return _overlap; } set { _overlap = value; } }
        public bool AutoWidth { get { return _autoWidth; } set { _autoWidth = value; } }
        public float HeightIN { get { return _height / 25.4f; } }
        public float OverlapIN { get { return _overlap / 25.4f; } }

        public CapTypes Type { get { return _type; } set { _type = value; } }
        #endregion

        #region Public UI methods
        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsCap(this, _type);
        }
        public override Color GetColor()
        {
            return Color;
        }
        #endregion

        #region XML methods
        /// <summary>
        /// Unlike the other regions here, the caller supplies the element name. The cap's own kind
        /// still travels in the Type attribute as the enum name text.
        /// </summary>
        public XmlElement BuildXMLNode(XmlDocument doc, string type)
        {
            XmlElement Node = doc.CreateElement(type);

            Node.AddAttribute("Height", _height);
            Node.AddAttribute("AutoWidth", _autoWidth);
            Node.AddAttribute("Overlap", _overlap);
            Node.AddAttribute("Name", _name);

            Node.AddAttribute("Type", _type.ToString());

            return Node;
        }

        /// <summary>
        /// The element name is not checked. Fallbacks are height 2, AutoWidth true, overlap 2 and
        /// the plain name "Cap", which is not localized. These differ from a freshly constructed
        /// cap, which has overlap 3 and AutoWidth false.
        /// </summary>
        public void XMLNodeLoad(XmlElement Node)
        {
            _height = Node.GetAttributeFloat("Height", 2);
            _autoWidth = Node.GetAttributeBool("AutoWidth", true);
            _overlap = Node.GetAttributeFloat("Overlap", 2);
            _name = Node.GetAttributeString("Name", "Cap");

            // Enum.Parse is case-sensitive here and throws ArgumentException when the text is not
            // "Top" or "Bottom". With no Type attribute it parses "Top".
            _type = (CapTypes)Enum.Parse(typeof(CapTypes), Node.GetAttributeString("Type", CapTypes.Top.ToString()));
        }
        #endregion

        #region Public enums
        public enum CapTypes
        {
            Top,
            Bottom
        }
        /// <summary>
        /// Colour returned by GetColor for every cap.
        /// </summary>
        public static readonly Color Color = Color.WhiteSmoke;
        #endregion
    }

    /// <summary>
    /// Fill region set off from one side, described by a contact angle, a fill angle and a fill
    /// height, with a mirror flag. It is single-sided, so CopyValuesToOtherSide is empty.
    /// </summary>
    public class WeldBevelRegionOffsetFill : WeldBevelRegion
    {
        #region Private fields
        /// <summary>
        /// Defaults match the XMLNodeLoad fallbacks, so a missing attribute loads the same value a
        /// new object has.
        /// </summary>
        private float _contactAngle = 45, _fillAngle = 45, _fillHeight = 5;

        private bool _mirror;
        #endregion

        #region Public methods
        private void Init()
        {
            _name = StaticLocalization.GetLocalizedString("$1550 Offset Fill");
            _prefix = "F";
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Keeps the field defaults: angles 45, height 5, not mirrored.
        /// </summary>
        public WeldBevelRegionOffsetFill()
        {
            Init();
        }

        public WeldBevelRegionOffsetFill(float contactAngle, float fillAngle, float fillHeight, bool mirror)
        {
            Init();
            _contactAngle = contactAngle;
            _fillAngle = fillAngle;
            _fillHeight = fillHeight;
            _mirror = mirror;
        }
        #endregion

        #region Public methods

        public override void CopyValuesToOtherSide()
        {
        }
        #endregion

        #region Public properties
        public float ContactAngle { get { return _contactAngle; } set { _contactAngle = value; } }
        public float FillAngle { get { return _fillAngle; } set { _fillAngle = value; } }
        public float FillHeight { get { return _fillHeight; } set { _fillHeight = value; } }
        public float FillHeightIN { get { return _fillHeight / 25.4f; } }
        public bool Mirror { get { return _mirror; } set { _mirror = value; } }
        #endregion

        #region Public UI methods
        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsOffsetFill(this);
        }
        public override Color GetColor()
        {
            // Returns a fixed gray rather than a shared static colour.
            return Color.Gray;
        }
        #endregion

        #region XML methods
        /// <summary>
        /// Always writes an element named "OffsetFill"; the name is not passed in by the caller.
        /// </summary>
        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement Node = doc.CreateElement("OffsetFill");
            Node.AddAttribute("ContactAngle", _contactAngle);
            Node.AddAttribute("FillAngle", _fillAngle);
            Node.AddAttribute("FillHeight", _fillHeight);
            Node.AddAttribute("Mirror", _mirror);
            Node.AddAttribute("Name", _name);
            return Node;
        }

        /// <summary>
        /// The fallback name "Offset Fill" is a fixed string, not the localized text Init uses.
        /// </summary>
        public void XMLNodeLoad(XmlElement Node)
        {
            _contactAngle = Node.GetAttributeFloat("ContactAngle", 45);
            _fillAngle = Node.GetAttributeFloat("FillAngle", 45);
            _fillHeight = Node.GetAttributeFloat("FillHeight", 5);
            _mirror = Node.GetAttributeBool("Mirror", false);
            _name = Node.GetAttributeString("Name", "Offset Fill");
        }
        #endregion

    }

    /// <summary>
    /// Double-sided fill described by separate upper and lower angle and height pairs, plus a root
    /// gap and a mirror flag. It has no twin.
    /// </summary>
    public class WeldBevelRegionKFill : WeldBevelRegion
    {
        #region Private fields
        private float _upperAngle = 45, _upperHeight = 5, _lowerAngle = 45, _lowerHeight = 5, _rootGap = 0;

        private bool _mirror;
        #endregion

        #region Public methods

        private void Init()
        {
            _name = StaticLocalization.GetLocalizedString("$1544 K-Fill");
            _prefix = "F";
        }
        #endregion

        #region Constructors
        public WeldBevelRegionKFill()
        {
            Init();
        }

        /// <summary>
        /// The root gap is not a parameter. It is set to 0 here and can only be changed through
        /// RootGap or by loading XML.
        /// </summary>
        public WeldBevelRegionKFill(float upperAngle, float upperHeight, float lowerAngle, float lowerHeight, bool mirror)
        {
            Init();
            _upperAngle = upperAngle;
            _upperHeight = upperHeight;
            _lowerAngle = lowerAngle;
            _lowerHeight = lowerHeight;
            _mirror = mirror;
            _rootGap = 0;
        }
        #endregion

        #region Public methods

        public override void CopyValuesToOtherSide()
        {
        }
        #endregion

        #region Public properties
        public float UpperAngle { get { return _upperAngle; } set { _upperAngle = value; } }
        public float UpperHeight { get { return _upperHeight; } set { _upperHeight = value; } }
        public float UpperHeightIN { get { return _upperHeight / 25.4f; } }

        public float LowerAngle { get { return _lowerAngle; } set { _lowerAngle = value; } }
        public float LowerHeight { get { return _lowerHeight; } set { _lowerHeight = value; } }
        public float LowerHeightIN { get { return _lowerHeight / 25.4f; } }

        public bool Mirror { get { return _mirror; } set { _mirror = value; } }

        public float RootGap { get { return _rootGap; } set { _rootGap = value; } }
        /// <summary>
        /// Root gap in inches; 0 with the defaults.
        /// </summary>
        public float RootGapIN { get { return _rootGap / 25.4f; } }
        #endregion

        #region Public UI methods
        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsKFill(this);
        }
        public override Color GetColor()
        {
            // Same fixed gray as the offset fill.
            return Color.Gray;
        }
        #endregion

        #region XML methods
        /// <summary>
        /// Writes all seven values under a "KFill" element, including the root gap, which no
        /// constructor takes.
        /// </summary>
        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement Node = doc.CreateElement("KFill");
            Node.AddAttribute("UpperAngle", _upperAngle);
            Node.AddAttribute("UpperHeight", _upperHeight);
            Node.AddAttribute("LowerAngle", _lowerAngle);
            Node.AddAttribute("LowerHeight", _lowerHeight);
            Node.AddAttribute("Mirror", _mirror);
            Node.AddAttribute("RootGap", _rootGap);
            Node.AddAttribute("Name", _name);
            return Node;
        }
        /// <summary>
        /// Fallbacks are 45/5 for both angle and height pairs, gap 0, not mirrored, and the
        /// unlocalized name "K Fill".
        /// </summary>
        public void XMLNodeLoad(XmlElement Node)
        {
            _upperAngle = Node.GetAttributeFloat("UpperAngle", 45);
            _upperHeight = Node.GetAttributeFloat("UpperHeight", 5);
            _lowerAngle = Node.GetAttributeFloat("LowerAngle", 45);
            _lowerHeight = Node.GetAttributeFloat("LowerHeight", 5);
            _mirror = Node.GetAttributeBool("Mirror", false);
            _rootGap = Node.GetAttributeFloat("RootGap", 0);
            _name = Node.GetAttributeString("Name", "K Fill");
        }
        #endregion
    }

    /// <summary>
    /// Hot pass with a V profile, paired with a right-side twin exactly as the root V-type is. It
    /// writes "HotPass" elements instead of "RootHotPass" and derives from WeldBevelRegionHotPass.
    /// </summary>
    public class WeldBevelRegionHotPassVType : WeldBevelRegionHotPass
    {
        #region Values for a pair of WeldBevelRegionHotPass

        private WeldBevelRegionHotPassVType _otherSide;
        public WeldBevelRegionHotPassVType OtherSideHotPassVType { get => _otherSide; }
        public override WeldBevelRegion OtherSide { get => _otherSide; }

        private void Init()
        {
            _name = StaticLocalization.GetLocalizedString("$1543 Hot Pass - V-Type");
            _prefix = "HP";
        }
        #endregion

        #region Private fields

        private float _angle = 45, _height = 3;
        #endregion

        #region Constructors
        /// <summary>
        /// Right-side constructor. The back reference is set before Height, so the setter writes
        /// the equal value back to the left side.
        /// </summary>
        private WeldBevelRegionHotPassVType(WeldBevelRegionHotPassVType otherSide)
        {
            Init();

            _isRightSide = true;
            _otherSide = otherSide;

            Angle = otherSide.Angle;
            Height = otherSide.Height;
        }

        public WeldBevelRegionHotPassVType()
        {
            Init();
            _otherSide = new WeldBevelRegionHotPassVType(this);
        }

        /// <summary>
        /// Values are set while _otherSide is null, and the twin copies them when it is built on
        /// the next line.
        /// </summary>
        public WeldBevelRegionHotPassVType(float angle, float height)
        {
            Init();

            Angle = angle;
            Height = height;
            _otherSide = new WeldBevelRegionHotPassVType(this);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Direct field copy. Angle reaches the twin only here, because its setter does not
        /// propagate.
        /// </summary>
        public override void CopyValuesToOtherSide()
        {
            _otherSide._angle = _angle;
            _otherSide._height = _height;
        }
        #endregion

        #region Public properties
        public float Angle { get { return _angle; } set { _angle = value; } }
        /// <summary>
        /// Height stays equal on both sides; Angle can differ between sides until
        /// CopyValuesToOtherSide is called.
        /// </summary>
        public float Height { get { return _height; } set { _height = value; if (_otherSide != null) _otherSide._height = value; } }
        public float HeightIN { get { return _height / 25.4f; } }
        #endregion

        #region Public UI methods
        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsHotPassVType(this);
        }
        public override Color GetColor()
        {
            return Color;
        }
        #endregion

        #region XML methods

        /// <summary>
        /// Left side writes "HotPass" with a nested "HotPassRight". The J-type writes the same
        /// element names, so the "Type" attribute is the only thing that tells the two apart in the
        /// XML.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            var append = IsRightSide ? "Right" : "";
            XmlElement Node = doc.CreateElement("HotPass" + append);

            Node.AddAttribute("Type", "V");
            Node.AddAttribute("Angle", _angle);
            Node.AddAttribute("Height", _height);
            Node.AddAttribute("Name", _name);
            Node.AddAttribute("Asymmetric", _asymmetric);

            if (!IsRightSide) Node.AppendChild(_otherSide.BuildXMLNode(doc));
            return Node;
        }

        /// <summary>
        /// Does not read the Type attribute. Fallbacks are 45, 3, the localized name and
        /// non-asymmetric, and a missing "HotPassRight" leaves the twin unchanged.
        /// </summary>
        public override void XMLNodeLoad(XmlElement Node)
        {
            _angle = Node.GetAttributeFloat("Angle", 45);
            _height = Node.GetAttributeFloat("Height", 3);
            _name = Node.GetAttributeString("Name", StaticLocalization.GetLocalizedString("$1543 Hot Pass - V-Type"));
            _asymmetric = Node.GetAttributeBool("Asymmetric", false);

            var rightNode = Node.FindNode("HotPassRight");
            if (rightNode != null) _otherSide.XMLNodeLoad(rightNode);
        }
        #endregion
    }

    /// <summary>
    /// Hot pass with a J profile: a radius, a landing width and a height that may be automatic. It
    /// is paired with a right-side twin like the V types.
    /// </summary>
    public class WeldBevelRegionHotPassJType : WeldBevelRegionHotPass
    {
        #region Values for a pair of WeldBevelRegionHotPass
        private WeldBevelRegionHotPassJType _otherSide;
        public WeldBevelRegionHotPassJType OtherSideHotPassJType { get => _otherSide; }
        public override WeldBevelRegion OtherSide { get => _otherSide; }

        private void Init()
        {
            _name = StaticLocalization.GetLocalizedString("$1542 Hot Pass - J-Type");
            _prefix = "HP";
        }
        #endregion

        #region Private fields
        /// <summary>
        /// _landingWidth has no initialiser, so it starts at 0, which matches the loader's
        /// fallback.
        /// </summary>
        private float _radius = 3, _landingWidth;

        private bool _autoHeight = true;

        private float _height = 3;

        /// <summary>
        /// Point fields that are neither copied to the twin nor written to XML.
        /// </summary>
        private MiraRa.esgPoint _pointCenter;
        private MiraRa.esgPoint _pointRadius;
        #endregion

        #region Constructors
        /// <summary>
        /// Copies radius, auto-height flag, height and landing width from the left side. AutoHeight
        /// and Height go through setters that write back to the left side with the same values.
        /// </summary>
        private WeldBevelRegionHotPassJType(WeldBevelRegionHotPassJType otherSide)
        {
            Init();

            _isRightSide = true;
            _otherSide = otherSide;

            Radius = otherSide.Radius;
            AutoHeight = otherSide.AutoHeight;
            Height = otherSide.Height;
            LandingWidth = otherSide.LandingWidth;
        }

        /// <summary>
        /// Defaults: radius 3, landing width 0, automatic height on, height 3.
        /// </summary>
        public WeldBevelRegionHotPassJType()
        {
            Init();
            _otherSide = new WeldBevelRegionHotPassJType(this);
        }

        /// <summary>
        /// Automatic height is on and the height field keeps its default of 3.
        /// </summary>
        public WeldBevelRegionHotPassJType(float radius, float landingWidth)
        {
            Init();

            Radius = radius;
            LandingWidth = landingWidth;
            AutoHeight = true;
            _otherSide = new WeldBevelRegionHotPassJType(this);
        }

        /// <summary>
        /// Giving a height switches automatic height off.
        /// </summary>
        public WeldBevelRegionHotPassJType(float radius, float landingWidth, float height)
        {
            Init();

            Radius = radius;
            LandingWidth = landingWidth;
            Height = height;
            AutoHeight = false;
            _otherSide = new WeldBevelRegionHotPassJType(this);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Copies the four sizing values directly. Names, the asymmetric flag and the two points
        /// are left as they are.
        /// </summary>
        public override void CopyValuesToOtherSide()
        {
            _otherSide._radius = _radius;
            _otherSide._height = _height;
            _otherSide._autoHeight = _autoHeight;
            _otherSide._landingWidth = _landingWidth;
        }
        #endregion

        #region Public properties
        public float Radius { get { return _radius; } set { _radius = value; } }
        public float RadiusIN { get { return _radius / 25.4f; } }

        /// <summary>
        /// The auto-height flag is mirrored to the twin like Height; Radius and LandingWidth are
        /// not.
        /// </summary>
        public bool AutoHeight { get { return _autoHeight; } set { _autoHeight = value; if (_otherSide != null) _otherSide._autoHeight = value; } }
        /// <summary>
        /// Height is kept equal on both sides, even while AutoHeight is on.
        /// </summary>
        public float Height { get { return _height; } set { _height = value; if (_otherSide != null) _otherSide._height = value; } }
        public float HeightIN { get { return _height / 25.4f; } }

        public float LandingWidth { get { return _landingWidth; } set { _landingWidth = value; } }
        /// <summary>
        /// Landing width in inches, e.g. 5 / 25.4 ≈ 0.197.
        /// </summary>
        public float LandingWidthIN { get { return _landingWidth / 25.4f; } }

        public MiraRa.esgPoint PointCenter { get { return _pointCenter; } set { _pointCenter = value; } }
        public MiraRa.esgPoint PointRadius { get { return _pointRadius; } set { _pointRadius = value; } }
        #endregion

        #region Public UI methods
        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsHotPassJType(this);
        }
        public override Color GetColor()
        {
            return Color;
        }
        #endregion

        #region XML methods

        /// <summary>
        /// Writes the J-specific values under "HotPass" with Type "J". Only the left side appends
        /// the twin's "HotPassRight" element, which stops recursion.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            var append = IsRightSide ? "Right" : "";
            XmlElement Node = doc.CreateElement("HotPass" + append);

            Node.AddAttribute("Type", "J");
            Node.AddAttribute("Radius", _radius);
            Node.AddAttribute("AutoHeight", _autoHeight);
            Node.AddAttribute("Height", _height);
            Node.AddAttribute("LandingWidth", _landingWidth);
            Node.AddAttribute("Name", _name);
            Node.AddAttribute("Asymmetric", _asymmetric);

            if (!IsRightSide) Node.AppendChild(_otherSide.BuildXMLNode(doc));
            return Node;
        }

        /// <summary>
        /// Fallbacks are radius 3, auto-height on, height 3, landing width 0 and non-asymmetric.
        /// The points are not restored, and a missing "HotPassRight" leaves the twin unchanged.
        /// </summary>
        public override void XMLNodeLoad(XmlElement Node)
        {
            _radius = Node.GetAttributeFloat("Radius", 3);
            _autoHeight = Node.GetAttributeBool("AutoHeight", true);
            _height = Node.GetAttributeFloat("Height", 3);
            _landingWidth = Node.GetAttributeFloat("LandingWidth", 0);
            _name = Node.GetAttributeString("Name", StaticLocalization.GetLocalizedString("$1542 Hot Pass - J-Type"));
            _asymmetric = Node.GetAttributeBool("Asymmetric", false);

            var rightNode = Node.FindNode("HotPassRight");
            if (rightNode != null) _otherSide.XMLNodeLoad(rightNode);
        }
        #endregion
    }
}
