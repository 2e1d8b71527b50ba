/*
 * SubjectPiece holds the geometry, material, weld bevel and display settings of a test piece in
 * one of five modes (Plate, Axial, Circumferential, T, Custom), and turns them into 2D views, clip
 * regions, border polygons and ray-traceable 3D scenes. Scene creation goes through
 * BuildPieceGeometry, which picks a mode-specific builder. Side views, bounds and ray-trace faces
 * all rebuild that scene on each call. The Set...Attributes methods stamp tags, extrusion and
 * acoustic properties onto graphics, and the tag decides which velocities apply. XML load and save
 * mirror each other in ParseXMLNode and BuildXMLNode, and the .ebp wrappers push a loaded piece
 * out to the editor and views through Controller. Thickness must hold its final value before OD,
 * ID or HAZPercent are set, since each converts through it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using ZennoRia.Defects;
using ZennoRia.PublicAPI;
using ZennoRia.UTObjects.Piece;
using ZennoRia.UTObjects.Weld;
using ZennoRia.UTObjects.Weld.Regions;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using SYTAREX.Services;

namespace ZennoRia
{
    /// <summary>
    /// Extends PieceBase and implements IPiece. Public fields hold the raw settings, while
    /// properties add derived values (the OD/ID pairing, the HAZ percentage, inch conversions) and
    /// pass-throughs to WeldGeometry.
    /// </summary>
    public class SubjectPiece : UTObjects.Base.PieceBase, IPiece
    {
        #region "Declarations"
        
        /// <summary>
        /// Wall thickness, in the same length units as every other dimension here. OD, ID,
        /// HAZPercent, the weld scale and the side-view index lines all derive from it, but
        /// changing it later does not recompute OD or ID.
        /// </summary>
        public float Thickness = 20.0f;
        /// <summary>
        /// Full plate width. The top views and the T clip rectangle use half of it on each side of
        /// x = 0. XML stores this value under the attribute named "Length".
        /// </summary>
        public float Width = 200.0f;
        /// <summary>
        /// When larger than Width / 2, this replaces that half-width in the top views; at the
        /// default of 0 it never wins.
        /// </summary>
        public float PieceWidth = 0.0f;
        /// <summary>
        /// Extent along the weld in the top views, and the default extrusion depth outside
        /// Circumferential mode. XML stores it under the attribute named "Width".
        /// </summary>
        public float Length = 100.0f;
        public float TemperaturePiece = 50.0f;
        public float TemperatureAir = 25.0f;
        public bool TemperatureVelocitiesSet = false;
        public PieceTypeEnum PieceMode = PieceTypeEnum.Plate;
        public bool ShowCapDimensions = false;
        public bool ReflectCap = false;
        public bool ShowSlopeDims = false;
        public bool ShowBackingDims = false;


        /// <summary>
        /// Signed distance of the index point from x = 0. Zero suppresses all index-offset lines
        /// and dimensions, and the sign decides which way the dimension runs.
        /// </summary>
        public float IndexOffset = 0.0f;
        /// <summary>
        /// Backing store of ShowIndexOffset; GetDisplayConfig copies it directly.
        /// </summary>
        public bool _showIndexOffset = true;
        public bool ShowPieceThickness = true;
        public bool ShowWeldDimsOnPreview = true;
        public bool ShowWeldZones = false;

        /// <summary>
        /// The weld cross-section shared by rendering, HAZ building and serialization. The
        /// constructor sets it, and each ParseXMLNode call with a non-null node replaces it. It is
        /// an esgAdvancedWeldBevel whenever HasAdvancedWeld is true.
        /// </summary>
        public esgWeldBevel WeldGeometry;

        /// <summary>
        /// The clad velocities are filled from the materials database by the MaterialNameClad
        /// setter and may then be overwritten directly, as ParseXMLNode does.
        /// </summary>
        public float _VelocityLongClad = 0.0f;
        public float _VelocityShearClad = 0.0f;
        /// <summary>
        /// Only the MaterialNameClad setter writes this value.
        /// </summary>
        private float _DensityClad = 0.0f;
        public float ThicknessClad = 0.0f;

        /// <summary>
        /// Arc angle in degrees covered by the curved modes. The top views convert it with Radians,
        /// IDODClipPath uses it as the pie sweep, BuildIDODWall puts the wall ends at 90 ± Sweep /
        /// 2, and GetSceneBuilder revolves by it.
        /// </summary>
        public float Sweep = 100f;

        public bool ShowWeld = true;
        
        /// <summary>
        /// Stored and loaded as its integer value in XML.
        /// </summary>
        public MiraRa.VelocityModes VelocityMode = VelocityModes.Compression;

        /// <summary>
        /// Absolute HAZ width in piece units; HAZPercent converts it through Thickness. The default
        /// of 5 with Thickness 20 reads as 25 percent.
        /// </summary>
        private float _HAZWidth = 5f;
        /// <summary>
        /// The OD and ID setters keep _id and _od exactly Thickness * 2 apart. The defaults of 210
        /// and 250 match the default Thickness of 20.
        /// </summary>
        private float _id = 210.0f;
        private float _od = 250.0f;

        // Setting up the slope properties
        public float SlopeTopLeftOffset = 20.0f;
        /// <summary>
        /// Each of the four slope corners has an offset, a width and a height, and each has an inch
        /// version among the interface members.
        /// </summary>
        public float SlopeTopLeftWidth = 10.0f;
        public float SlopeTopLeftHeight = 0.0f;
        public float SlopeTopRightOffset = 20.0f;
        public float SlopeTopRightWidth = 10.0f;
        public float SlopeTopRightHeight = 0.0f;
        public float SlopeBottomLeftOffset = 20.0f;
        public float SlopeBottomLeftWidth = 10.0f;
        public float SlopeBottomLeftHeight = 0.0f;
        public float SlopeBottomRightOffset = 20.0f;
        public float SlopeBottomRightWidth = 10.0f;
        public float SlopeBottomRightHeight = 0.0f;
        public bool SlopeLinkTop = false;
        public bool SlopeLinkBottom = false;
        public bool SlopeLinkLeft = false;
        public bool SlopeLinkRight = false;

        // Setting the T Piece properties
        public float TThickness = 20.0f;
        /// <summary>
        /// ParseXMLNode reads the T-piece values with their current values as defaults, so a file
        /// that omits one keeps the field initializer.
        /// </summary>
        public float THeight = 50.0f;
        public float TAngle = 90.0f;
        public float TBevelLeftHeight = 10.0f;
        public float TBevelLeftAngle = 35.0f;
        public float TBevelLeftCap = 2.0f;
        public float TBevelRightHeight = 10.0f;
        public float TBevelRightAngle = 35.0f;
        public float TBevelRightCap = 2.0f;
        public bool TBevelLock = true;
        public float TGap = 0f;

        /// <summary>
        /// Parsed by name from XML, with "Center" as the default. Enum.Parse throws
        /// ArgumentException for a name that isn't a member of the enum.
        /// </summary>
        public TPlateSides TPlateSide { get; set; }


        // Setting the properties of the backer bar
        public float BackerBarWidth = 50.0f;
        /// <summary>
        /// BackerBarShow and SlopesShow are saved, loaded and copied into the config. The backer
        /// geometry itself comes from PlateGeometry.BackerGeom in RenderWeldAuxiliaryItems.
        /// </summary>
        public float BackerBarThickness = 5.0f;
        public bool BackerBarShow = false;
        public bool SlopesShow = false;

        // Setting up the Surface Layer properties
        public string _MaterialNameClad = "";
        /// <summary>
        /// Writing _MaterialNameClad directly, as the public field above allows, skips the material
        /// lookup that the MaterialNameClad setter performs.
        /// </summary>
        public bool CladShow = false;
        #endregion

        /// <summary>
        /// Field initializers have already run at this point. InitWeld therefore builds and scales
        /// the default V bevel against Thickness 20, and only then are the default material values
        /// assigned.
        /// </summary>
        public SubjectPiece()
        {
            InitWeld();
            MaterialName = "Steel 1020";
            VelocityLong = 5.89f;
            VelocityShear = 3.24f;
            Density = 7.8f;
        }

        /// <summary>
        /// Copies the geometry, temperature, clad and HAZ fields into a new SubjectPieceConfig. The
        /// display flags go to GetDisplayConfig instead. The weld bevel, the base material values,
        /// VelocityMode and TPlateSide are part of neither.
        /// </summary>
        public SubjectPieceConfig GetConfig()
        {
            return new SubjectPieceConfig()
            {
                PieceMode = PieceMode,
                _thickness = Thickness,
                OD = OD,
                Length = Length,
                IndexOffset = IndexOffset,
                ID = ID,
                BackerBarShow = BackerBarShow,
                CladShow = CladShow,
                Sweep = Sweep,
                BackerBarThickness = BackerBarThickness,
                BackerBarWidth = BackerBarWidth,
                PieceWidth = PieceWidth,
                TemperaturePiece = TemperaturePiece,
                ReflectCap = ReflectCap,
                SlopeBottomLeftHeight = SlopeBottomLeftHeight,
                SlopeBottomLeftOffset = SlopeBottomLeftOffset,
                SlopeBottomLeftWidth = SlopeBottomLeftWidth,
                SlopeBottomRightHeight = SlopeBottomRightHeight,
                SlopeBottomRightOffset = SlopeBottomRightOffset,
                SlopeBottomRightWidth = SlopeBottomRightWidth,
                SlopeLinkBottom = SlopeLinkBottom,
                SlopeLinkLeft = SlopeLinkLeft,
                SlopeLinkRight = SlopeLinkRight,
                SlopeLinkTop = SlopeLinkTop,
                SlopesShow = SlopesShow,
                SlopeTopLeftHeight = SlopeTopLeftHeight,
                SlopeTopLeftOffset = SlopeTopLeftOffset,
                SlopeTopLeftWidth = SlopeTopLeftWidth,
                SlopeTopRightHeight = SlopeTopRightHeight,
                SlopeTopRightOffset = SlopeTopRightOffset,
                SlopeTopRightWidth = SlopeTopRightWidth,
                TAngle = TAngle,
                TBevelLeftAngle = TBevelLeftAngle,
                TBevelLeftCap = TBevelLeftCap,
                TBevelLeftHeight = TBevelLeftHeight,
                TBevelLock = TBevelLock,
                TBevelRightAngle = TBevelRightAngle,
                TBevelRightCap = TBevelRightCap,
                TBevelRightHeight = TBevelRightHeight,
                TGap = TGap,
                THeight = THeight,
                TThickness = TThickness,
                TemperatureAir = TemperatureAir,
                TemperatureVelocitiesSet = TemperatureVelocitiesSet,
                ThicknessClad = ThicknessClad,
                _MaterialNameClad = _MaterialNameClad,
                _VelocityLongClad = _VelocityLongClad,
                _VelocityShearClad = _VelocityShearClad,
                Width = Width,
                _HAZWidth = _HAZWidth
            };
        }

        /// <summary>
        /// Companion to GetConfig that holds only the show/hide flags.
        /// </summary>
        public SubjectPieceDisplayProperties GetDisplayConfig()
        {
            return new SubjectPieceDisplayProperties()
            {
                ShowBackingDims = ShowBackingDims,
                ShowCapDimensions = ShowCapDimensions,
                ShowPieceThickness = ShowPieceThickness,
                ShowSlopeDims = ShowSlopeDims,
                ShowWeld = ShowWeld,
                ShowWeldDimsOnPreview = ShowWeldDimsOnPreview,
                ShowWeldZones = ShowWeldZones,
                _showIndexOffset = _showIndexOffset
            };
        }

        /// <summary>
        /// True only for the advanced bevel type. The legacy bevel that ParseXMLNode rebuilds from
        /// flat attributes is a plain esgWeldBevel.
        /// </summary>
        public bool HasAdvancedWeld
        {
            get { return WeldGeometry is esgAdvancedWeldBevel; }
        }

        /// <summary>
        /// Null when HasAdvancedWeld is false, so callers test HasAdvancedWeld before dereferencing
        /// it.
        /// </summary>
        public esgAdvancedWeldBevel AdvancedWeldBevel
        {
            get { return WeldGeometry as esgAdvancedWeldBevel; }
        }

        #region "Interface members"

        // HAZ
        public float HAZWidth
        {
            get { return _HAZWidth; }
            set { _HAZWidth = value; }
        }

        /// <summary>
        /// Percentage of the wall thickness: a width of 5 on Thickness 20 gives 25, and setting 10
        /// on the same thickness stores a width of 2. With Thickness 0, the getter's float division
        /// yields infinity or NaN.
        /// </summary>
        public float HAZPercent
        {
            get { return _HAZWidth / Thickness * 100f; }
            set { _HAZWidth = value * Thickness / 100f; }
        }

        /// <summary>
        /// Read-only alias that reports the percentage, not the absolute width.
        /// </summary>
        public float HAZ
        {
            get { return HAZPercent; }
        }

        /// <summary>
        /// The cap, root, angle and neck properties read straight from WeldGeometry, so they
        /// reflect the bevel's current shape, including any scaling.
        /// </summary>
        public float LeftCapWidth
        {
            get { return WeldGeometry.LeftCapWidth; }
        }

        public float LeftCapHeight
        {
            get { return WeldGeometry.LeftCapHeight; }
        }

        public float LeftRootWidth
        {
            get { return WeldGeometry.LeftRootWidth; }
        }

        public float LeftRootHeight
        {
            get { return WeldGeometry.LeftRootHeight; }
        }

        public float RightCapWidth
        {
            get { return WeldGeometry.RightCapWidth; }
        }

        public float RightCapHeight
        {
            get { return WeldGeometry.RightCapHeight; }
        }

        public float RightRootWidth
        {
            get { return WeldGeometry.RightRootWidth; }
        }

        public float RightRootHeight
        {
            get { return WeldGeometry.RightRootHeight; }
        }

        public float LeftCapAngle
        {
            get { return WeldGeometry.LeftCapAngle; }
        }

        public float LeftRootAngle
        {
            get { return WeldGeometry.LeftRootAngle; }
        }

        public float RightCapAngle
        {
            get { return WeldGeometry.RightCapAngle; }
        }

        public float RightRootAngle
        {
            get { return WeldGeometry.RightRootAngle; }
        }

        public float NeckWidth
        {
            get { return WeldGeometry.NeckWidth; }
        }

        /// <summary>
        /// Setting OD rewrites ID as OD minus two thicknesses: OD 250 with Thickness 20 gives ID
        /// 210. Thickness must already hold its final value.
        /// </summary>
        public float OD
        {
            get { return _od; }
            set { _od = value;
                _id = _od - (Thickness * 2.0f);
            }
        }

        /// <summary>
        /// Mirror of OD: ID 290 with Thickness 20 gives OD 330. ParseXMLNode sets only ID, so on
        /// load OD always comes from ID plus twice Thickness.
        /// </summary>
        public float ID
        {
            get { return _id; }
            set { _id = value;
                _od = _id + (Thickness * 2.0f);
            }
        }

        public bool ShowIndexOffset
        {
            get
            {
                return _showIndexOffset;
            }
            set
            {
                _showIndexOffset = value;
            }
        }

        /// <summary>
        /// The point properties and the arc-angle conversions read this value; it returns
        /// IndexOffset unchanged.
        /// </summary>
        public float Index
        {
            get
            {
                return IndexOffset;
            }
        }

        /// <summary>
        /// Origin on the top surface. The bottom-surface points below sit Thickness lower, at y =
        /// -Thickness.
        /// </summary>
        public esgPoint PointOriginTop
        {
            get
            {
                return new esgPoint(0, 0, PointTypes.Undefined);
            }
        }

        public esgPoint PointOriginBottom
        {
            get
            {
                return new esgPoint(0, 0 - Thickness, PointTypes.Undefined);
            }
        }

        public esgPoint PointPlateIndexTop
        {
            get
            {
                return new esgPoint(Index, 0, PointTypes.Undefined);
            }
        }

        public esgPoint PointPlateIndexBottom
        {
            get
            {
                return new esgPoint(Index, 0 - Thickness, PointTypes.Undefined);
            }
        }

        /// <summary>
        /// Converts the index arc length into degrees on the OD circle and subtracts that from 90,
        /// measured around IDODCenter. With OD 250 the circumference is about 785.4, so Index 10
        /// gives 10 × 360 / 785.4 ≈ 4.58 and an angle of about 85.42.
        /// </summary>
        public esgPoint PointODIndex
        {
            get
            {
                float IDODRadians = (float)((90.0 - (this.Index * 360.0f / (2 * Math.PI * (OD / 2.0)))));
                return IDODCenter.Project(OD / 2.0f, IDODRadians);
            }
        }

        /// <summary>
        /// Same conversion on the smaller ID circle, so the same Index gives a larger angle step:
        /// ID 210 and Index 10 give about 5.46 degrees, an angle of about 84.54.
        /// </summary>
        public esgPoint PointIDIndex
        {
            get
            {
                float IDODRadians = (float)((90.0 - (this.Index * 360.0f / (2 * Math.PI * (ID / 2.0)))));
                return IDODCenter.Project(ID / 2.0f, IDODRadians);
            }
        }

        /// <summary>
        /// The IN properties divide by 25.4, the millimetres per inch, converting each stored value
        /// into inches.
        /// </summary>
        public float VelocityLongIN
        {
            get { return VelocityLong / 25.4f; }
        }

        public float VelocityShearIN
        {
            get { return VelocityShear / 25.4f; }
        }

        public float NeckWidthIN
        {
            get { return WeldGeometry.NeckWidth / 25.4f; }
        }

        public float HAZWidthIN
        {
            get { return HAZWidth / 25.4f; }
        }

        public float LeftCapWidthIN
        {
            get { return WeldGeometry.LeftCapWidth / 25.4f; }
        }

        public float LeftCapHeightIN
        {
            get { return WeldGeometry.LeftCapHeight / 25.4f; }
        }

        public float LeftRootWidthIN
        {
            get { return WeldGeometry.LeftRootWidth / 25.4f; }
        }

        public float LeftRootHeightIN
        {
            get { return WeldGeometry.LeftRootHeight / 25.4f; }
        }

        public float RightCapWidthIN
        {
            get { return WeldGeometry.RightCapWidth / 25.4f; }
        }

        public float RightCapHeightIN
        {
            get { return WeldGeometry.RightCapHeight / 25.4f; }
        }

        public float RightRootWidthIN
        {
            get { return WeldGeometry.RightRootWidth / 25.4f; }
        }

        public float RightRootHeightIN
        {
            get { return WeldGeometry.RightRootHeight / 25.4f; }
        }

        public float SlopeTopLeftOffsetIN
        {
            get { return SlopeTopLeftOffset / 25.4f; }
        }

        public float SlopeTopLeftWidthIN
        {
            get { return SlopeTopLeftWidth / 25.4f; }
        }

        public float SlopeTopLeftHeightIN
        {
            get { return SlopeTopLeftHeight / 25.4f; }
        }

        public float SlopeTopRightOffsetIN
        {
            get { return SlopeTopRightOffset / 25.4f; }
        }

        public float SlopeTopRightWidthIN
        {
            get { return SlopeTopRightWidth / 25.4f; }
        }

        public float SlopeTopRightHeightIN
        {
            get { return SlopeTopRightHeight / 25.4f; }
        }

        public float SlopeBottomLeftOffsetIN
        {
            get { return SlopeBottomLeftOffset / 25.4f; }
        }

        public float SlopeBottomLeftWidthIN
        {
            get { return SlopeBottomLeftWidth / 25.4f; }
        }

        public float SlopeBottomLeftHeightIN
        {
            get { return SlopeBottomLeftHeight / 25.4f; }
        }

        public float SlopeBottomRightOffsetIN
        {
            get { return SlopeBottomRightOffset / 25.4f; }
        }

        public float SlopeBottomRightWidthIN
        {
            get { return SlopeBottomRightWidth / 25.4f; }
        }

        public float SlopeBottomRightHeightIN
        {
            get { return SlopeBottomRightHeight / 25.4f; }
        }

        public float ThicknessIN
        {
            get { return Thickness / 25.4f; }
        }

        public float ODIN
        {
            get { return OD / 25.4f; }
        }

        public float IDIN
        {
            get { return ID / 25.4f; }
        }

        public float SweepIN
        {
            get { return Sweep / 25.4f; }
        }

        public float IndexOffsetIN
        {
            get { return IndexOffset / 25.4f; }
        }

        public float HAZIN
        {
            get { return HAZPercent / 25.4f; }
        }

        public float PieceWidthIN
        {
            get { return PieceWidth / 25.4f; }
        }

        public float WidthIN
        {
            get { return Width / 25.4f; }
        }

        public float LengthIN
        {
            get { return Length / 25.4f; }
        }
        #endregion

        /// <summary>
        /// Centre of the OD and ID circles, placed OD / 2 below the origin so that the OD circle
        /// reaches y = 0, the top surface used by the flat modes.
        /// </summary>
        public esgPoint IDODCenter
        {
            get
            {
                float r = OD / 2.0f;
                return new esgPoint(0, 0 - r, PointTypes.Undefined);
            }
        }

        public float VelocityLongClad
        {
            get { return _VelocityLongClad; }
            set { _VelocityLongClad = value; }
        }

        public float VelocityShearClad
        {
            get { return _VelocityShearClad; }
            set { _VelocityShearClad = value; }
        }

        /// <summary>
        /// Setting the clad name looks up the material and fills the clad velocities and density.
        /// An empty name is stored, and the setter returns without touching those values.
        /// </summary>
        public string MaterialNameClad
        {
            get { return _MaterialNameClad; }
            set
            {
                _MaterialNameClad = value;
                if (value.Length == 0) return;
                // When the base _MaterialName, compared in lower case, is "(piece)", the clad
                // values are zeroed instead of looked up.
                if (_MaterialName.ToLower() == "(piece)")
                {
                    _VelocityLongClad = 0;
                    _VelocityShearClad = 0;
                    _DensityClad = 0;
                }
                else
                {
                    // The escaped name goes inside a single-quoted XPath predicate on the _Name
                    // attribute of any MATERIAL element in StaticReference.AllMaterials, and the
                    // first match is used.
                    string materialName = SecurityElement.Escape(_MaterialNameClad);
                    XmlDocument materials = StaticReference.AllMaterials;
                    var xpath = string.Format("//MATERIAL[@_Name='{0}']", materialName);
                    var node = (XmlElement)materials.SelectSingleNode(xpath);
                    // With no match, the previous clad velocities and density stay as they were.
                    if (node != null)
                    {
                        // Each attribute is converted with a default of 0, so a missing or
                        // unreadable value sets the field to 0.
                        _VelocityLongClad = SafeDataCaster.ToFloat(sytarexXML.GetAttributeFloat(node, "LongVelocity"), 0.0f);
                        _VelocityShearClad = SafeDataCaster.ToFloat(node.GetAttributeFloat("ShearVelocity", 0.0f), 0.0f);
                        _DensityClad = SafeDataCaster.ToFloat(node.GetAttributeFloat("Density", 0.0f), 0.0f);
                    }
                }
            }
        }

        #region "ESGraphics Controls"
        /// <summary>
        /// Draws the plan view for the current mode. After the mode branch, index-offset markers
        /// are added in every mode, T included.
        /// </summary>
        public override void RenderTopView(esgLayer Layer, bool minimizeSize)
        {
            if (PieceMode == PieceTypeEnum.T)
            {
                RenderTopViewT(Layer);
            }
            else if (PieceMode == PieceTypeEnum.Plate)
            {
                // The half-width is Width / 2 unless PieceWidth is larger: Width 200 gives 100,
                // but PieceWidth 150 makes it 150.
                float PlateWidth = Width / 2.0f;
                if (PieceWidth > PlateWidth) PlateWidth = PieceWidth;
                esgRectangle PlateGeometry = new esgRectangle(new esgPoint(0 - PlateWidth, Length, PointTypes.Undefined), new esgPoint(PlateWidth, 0, PointTypes.Undefined));
                PlateGeometry.LineStyle = new Pen(Color.Black);
                Layer.Add(PlateGeometry);

                if (ShowWeld)
                {
                    // The weld strip spans the bevel's top-left to top-right X over the full
                    // length. It shares the bevel's fill and is kept out of snapping.
                    esgRectangle WeldGeom2 = new esgRectangle(new esgPoint(WeldGeometry.TopLeftPoint.X, Length, PointTypes.Undefined), new esgPoint(WeldGeometry.TopRightPoint.X, 0, PointTypes.Undefined));
                    WeldGeom2.FillStyle = WeldGeometry.FillStyle;
                    WeldGeom2.Snappable = false;
                    Layer.Add(WeldGeom2);
                }

                // A dashed gray line at x = 0 marks the index position along the length.
                esgLine LineIndexPosition = new esgLine(0, Length, 0, 0);
                Pen PenLineIndex = new Pen(Color.Gray);
                PenLineIndex.DashStyle = DashStyle.Dash;
                PenLineIndex.Width = 2;
                LineIndexPosition.LineStyle = PenLineIndex;
                LineIndexPosition.Snappable = false;
                Layer.Add(LineIndexPosition);

                // Dimensions the left edge from y = Length down to y = 0, at offset -3.
                if (ShowPieceThickness) Common.AddStandardDimension(Layer, PlateGeometry.Start.X, PlateGeometry.Start.Y, PlateGeometry.Start.X, PlateGeometry.End.Y, -3, "");

            }
            else if (PieceMode == PieceTypeEnum.Axial)
            {
                // Half the arc length of the sweep on the OD: OD 250 and Sweep 100 give 125 ×
                // 0.8727 ≈ 109.1 on each side of x = 0.
                double PlateLength = (OD / 2.0f) * MathUtils.Angles.Radians(Sweep / 2.0f);
                esgRectangle PlateGeometry = new esgRectangle(new esgPoint(0 - PlateLength, Length, PointTypes.Undefined), new esgPoint(PlateLength, 0, PointTypes.Undefined));
                PlateGeometry.LineStyle = new Pen(Color.Black);
                Layer.Add(PlateGeometry);

                if (ShowWeld)
                {
                    esgRectangle WeldGeom2 = new esgRectangle(new esgPoint(WeldGeometry.TopLeftPoint.X, Length, PointTypes.Undefined), new esgPoint(WeldGeometry.TopRightPoint.X, 0, PointTypes.Undefined));
                    WeldGeom2.FillStyle = WeldGeometry.FillStyle;
                    WeldGeom2.Snappable = false;
                    Layer.Add(WeldGeom2);
                }

                esgLine LineIndexPosition = new esgLine(0, Length, 0, 0);
                Pen PenLineIndex = new Pen(Color.Gray);
                PenLineIndex.DashStyle = DashStyle.Dash;
                PenLineIndex.Width = 2;
                LineIndexPosition.LineStyle = PenLineIndex;
                LineIndexPosition.Snappable = false;
                Layer.Add(LineIndexPosition);
            }
            else if (PieceMode == PieceTypeEnum.Circumferential)
            {
                float PlateWidth = Width / 2.0f;
                if (PieceWidth > PlateWidth) PlateWidth = PieceWidth;

                float PieceHeight = (float)((((Math.PI * OD))));
                // This overwrites the full circumference computed on the previous line. The height
                // used is Radians(Sweep) × OD / 2.
                PieceHeight = (float)((utMath.Radians(Sweep) * OD) / 2.0f);
                float TickHeight = 25.4f; // 1 inch
                esgLine line1 = new esgLine(-PlateWidth, 0, -PlateWidth, PieceHeight);
                esgLine line2 = new esgLine(PlateWidth, 0, PlateWidth, PieceHeight);
                esgLine line3 = new esgLine(-PlateWidth, 0, PlateWidth, 0);
                line3.LineColor = Color.Gray;
                line3.LineStyle.DashStyle = DashStyle.Dash;
                esgLine line3_top = new esgLine(-PlateWidth, PieceHeight, PlateWidth, PieceHeight);
                line3_top.LineColor = Color.Gray;
                line3_top.LineStyle.DashStyle = DashStyle.Dash;
                esgLine line4 = new esgLine(-PlateWidth, PieceHeight, -PlateWidth, PieceHeight + TickHeight);
                line4.LineStyle.DashStyle = DashStyle.Dash;
                esgLine line4_top = new esgLine(PlateWidth, PieceHeight, PlateWidth, PieceHeight + TickHeight);
                line4_top.LineStyle.DashStyle = DashStyle.Dash;
                esgLine line5 = new esgLine(-PlateWidth, 0, -PlateWidth, -TickHeight);
                line5.LineStyle.DashStyle = DashStyle.Dash;
                esgLine line5_bottom = new esgLine(PlateWidth, 0, PlateWidth, -TickHeight);
                line5_bottom.LineStyle.DashStyle = DashStyle.Dash;
                
                Layer.Add(line1);
                Layer.Add(line2);
                Layer.Add(line3);
                Layer.Add(line3_top);
                Layer.Add(line4);
                Layer.Add(line4_top);
                Layer.Add(line5);
                Layer.Add(line5_bottom);

                if (ShowWeld)
                {
                    // The weld strip spans the full swept height, with the same one-inch dashed
                    // ticks above and below at both of its X edges.
                    esgRectangle WeldGeom2 = new esgRectangle(new esgPoint(WeldGeometry.TopLeftPoint.X, PieceHeight, PointTypes.Undefined), new esgPoint(WeldGeometry.TopRightPoint.X, 0, PointTypes.Undefined));
                    WeldGeom2.FillStyle = WeldGeometry.FillStyle;
                    WeldGeom2.Snappable = false;
                    esgLine weld_line4 = new esgLine(WeldGeometry.TopLeftPoint.X, PieceHeight, WeldGeometry.TopLeftPoint.X, PieceHeight + TickHeight);
                    weld_line4.LineStyle.DashStyle = DashStyle.Dash;
                    weld_line4.LineColor = Color.Gray;
                    esgLine weld_line4_top = new esgLine(WeldGeometry.TopRightPoint.X, PieceHeight, WeldGeometry.TopRightPoint.X, PieceHeight + TickHeight);
                    weld_line4_top.LineStyle.DashStyle = DashStyle.Dash;
                    weld_line4_top.LineColor = Color.Gray;
                    esgLine weld_line5 = new esgLine(WeldGeometry.TopLeftPoint.X, 0, WeldGeometry.TopLeftPoint.X, -TickHeight);
                    weld_line5.LineStyle.DashStyle = DashStyle.Dash;
                    weld_line5.LineColor = Color.Gray;
                    esgLine weld_line5_bottom = new esgLine(WeldGeometry.TopRightPoint.X, 0, WeldGeometry.TopRightPoint.X, -TickHeight);
                    weld_line5_bottom.LineStyle.DashStyle = DashStyle.Dash;
                    weld_line5_bottom.LineColor = Color.Gray;
                    Layer.Add(WeldGeom2);
                    Layer.Add(weld_line4);
                    Layer.Add(weld_line4_top);
                    Layer.Add(weld_line5);
                    Layer.Add(weld_line5_bottom);                   
                }

                esgLine LineIndexPosition = new esgLine(0, PieceHeight, 0, 0);
                Pen PenLineIndex = new Pen(Color.Gray);
                PenLineIndex.DashStyle = DashStyle.Dash;
                PenLineIndex.Width = 2;
                LineIndexPosition.LineStyle = PenLineIndex;
                LineIndexPosition.Snappable = false;

                esgLine index_top = new esgLine(0, PieceHeight, 0, PieceHeight + TickHeight);
                index_top.LineStyle.DashStyle = DashStyle.Dash;
                index_top.LineColor = Color.Gray;
                esgLine index_bottom = new esgLine(0, 0, 0, -TickHeight);
                index_bottom.LineStyle.DashStyle = DashStyle.Dash;
                index_bottom.LineColor = Color.Gray;

                Layer.Add(index_top);
                Layer.Add(index_bottom);
                Layer.Add(LineIndexPosition);

                // This dimension runs up the left edge over the swept height at offset 3, the
                // opposite side from the -3 used in the plate case.
                if (ShowPieceThickness) Common.AddStandardDimension(Layer, -PlateWidth, 0, -PlateWidth, PieceHeight, 3, "");

            }

            // Once the offset is non-zero, every mode draws an orange line at the offset. With
            // ShowIndexOffset it also draws a second line at x = 0 and a dimension between the
            // two.
            if (IndexOffset != 0)
            {
                esgLine dasheLine = new esgLine(Color.Orange, 5, new esgPoint(IndexOffset, -12, PointTypes.Undefined), new esgPoint(IndexOffset, Length, PointTypes.Undefined));
                dasheLine.Snappable = false;
                Layer.Add(dasheLine);

                if (ShowIndexOffset)
                {
                    esgLine fullLine = new esgLine(Color.Orange, 5, new esgPoint(0, -12, PointTypes.Undefined), new esgPoint(0, Length, PointTypes.Undefined));
                    fullLine.Snappable = false;
                    Layer.Add(fullLine);
                    // The dimension points run left to right. For a negative offset they are
                    // swapped, and NegativeValue flags the reversed direction.
                    if (IndexOffset > 0)
                        Common.AddStandardDimension(Layer, new esgPoint(0, 0, PointTypes.Undefined), new esgPoint(IndexOffset, 0, PointTypes.Undefined), -7, 0.8f, "");
                    else if (IndexOffset < 0)
                    {
                        var d = Common.AddStandardDimension(Layer, new esgPoint(IndexOffset, 0, PointTypes.Undefined), new esgPoint(0, 0, PointTypes.Undefined), -7, 0.8f, "");
                        d.NegativeValue = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the T-piece plan view from the side view. Each distinct X among the bounding
        /// points of reflective side-view graphics becomes a line across the length. The lowest and
        /// highest of those X values bound the top and bottom edges.
        /// </summary>
        private void RenderTopViewT(esgLayer Layer)
        {
            float PlateWidth = Width / 2.0f;
            if (PieceWidth > PlateWidth) PlateWidth = PieceWidth;
            var MeridionalPoints = new List<double>();

            //Add merdional point from side view
            var sideViewLayer = new esgLayer("");
            // Simple mode renders only the main graphics, without the detail graphics.
            RenderSideView(sideViewLayer, true);

            foreach (esgGraphic grf in sideViewLayer)
            {
                if (grf.Reflective || grf.Reflective)
                {
                    var bp = grf.BoundingPoints();
                    foreach (var p in bp)
                    { 
                        if(!MeridionalPoints.Contains(p.X))
                            MeridionalPoints.Add(p.X);
                    }
                }
            }

            // NaN marks an unset bound. With no reflective graphics, both bounds stay NaN and the
            // edge lines below are built from NaN coordinates.
            double startX = double.NaN;
            double endX = double.NaN;

            foreach (var m in MeridionalPoints)
            {
                // The lengths here come from the document's current piece through Controller, not
                // from this instance's Length.
                Layer.AddLine(m, 0, m, Controller.Document.SubjectPiece.Length);
                if (double.IsNaN(startX) || m < startX)
                    startX = m;

                if (double.IsNaN(endX) || m > endX)
                    endX = m;
            }

            Layer.Add(new esgLine(startX, 0, endX, 0));
            Layer.Add(new esgLine(startX, Controller.Document.SubjectPiece.Length, endX, Controller.Document.SubjectPiece.Length));

            if (ShowPieceThickness)
            {
                // This rectangle only positions the dimension on the left edge; it is not added to
                // the layer.
                esgRectangle PlateGeometry = new esgRectangle(new esgPoint(0 - PlateWidth, Length, PointTypes.Undefined), new esgPoint(PlateWidth, 0, PointTypes.Undefined));
                PlateGeometry.LineStyle = new Pen(Color.Black);
                Common.AddStandardDimension(Layer, PlateGeometry.Start.X, PlateGeometry.Start.Y, PlateGeometry.Start.X, PlateGeometry.End.Y, -3, "");
            }

        }

        /// <summary>
        /// Combines the views for printing. The full side view goes into the target layer. The top
        /// view is rendered into its own layer, shifted along Y by its own height plus 50, and then
        /// appended.
        /// </summary>
        public override void RenderPrinterOutput(esgLayer Layer, bool ShowFront = true, bool ShowTop = true)
        {
            if (ShowFront)
            {
                RenderSideView(Layer, false);
            }

            if (ShowTop)
            {
                esgLayer TopView = new esgLayer("");
                RenderTopView(TopView, true);
                TopView.Move(0, TopView.Extents.Height + 50, null);
                Layer.Append(TopView);
            }
        }

        /// <summary>
        /// Clip region for Axial mode: a pie slice of the OD circle centred on 90 degrees is
        /// intersected, then the ID circle is excluded, leaving a ring sector. Sweep 100 gives a
        /// start angle of 40 and a 100-degree slice. The radii come from the document's piece,
        /// while the pie size comes from this instance's OD.
        /// </summary>
        public List<ClipObject> IDODClipPath()
        {
            List<ClipObject> cliplist = new List<ClipObject>();
            double radiusOD = Controller.Document.SubjectPiece.OD / 2.0;
            double radiusID = Controller.Document.SubjectPiece.ID / 2.0;
            esgCircle idCircle1 = new esgCircle(new esgPoint(0, -radiusOD, PointTypes.Undefined), radiusOD);
            esgCircle idCircle2 = new esgCircle(new esgPoint(0, -radiusOD, PointTypes.Undefined), radiusID);

            GraphicsPath gPath = new GraphicsPath();
            // GraphicsPath.AddPie takes the corner, width and height of a bounding box, plus a
            // start and sweep angle in degrees; here the box is the OD circle's bounding square.
            gPath.AddPie((float)idCircle1.BottomLeft.X,
                         (float)idCircle1.BottomLeft.Y,
                         OD,
                         OD,
                         90f - Sweep / 2.0f,
                         Sweep
            );
            cliplist.Add(
                new ClipObject(
                    gPath,
                    CombineMode.Intersect
                )
            );

            cliplist.Add(
                new ClipObject(
                    idCircle2,
                    CombineMode.Exclude
                )
            );

            return cliplist;
        }

        /// <summary>
        /// Adds backer-bar geometry for Plate and Axial modes, built with PlateGeometry in both
        /// cases; other modes add nothing.
        /// </summary>
        public void RenderWeldAuxiliaryItems(esgLayer Layer)
        {
            //Draw the backer bar, if selected
            if (PieceMode == PieceTypeEnum.Plate || PieceMode == PieceTypeEnum.Axial)
            {
                var GeometryBuilder = new PlateGeometry(this, true, true);
                Layer.AddRange(GeometryBuilder.BackerGeom);
            }
        }

        /// <summary>
        /// Draws dashed gray lines along the top at y = 0 and, through ParallelLine, Thickness away
        /// for the bottom. They span x = -20 to 20 by default, or the advanced weld's bounds
        /// widened by 2 on each side: bounds of -8 and 8 give -10 to 10.
        /// </summary>
        public void RenderWeldBoundingLines(esgLayer Layer)
        {
            var length1 = -20.0;
            var length2 = 20.0;
            if (HasAdvancedWeld)
            {
                esgPoint p1, p2;
                AdvancedWeldBevel.GetWeldBounds(out p1, out p2);

                length1 = p1.X - 2;
                length2 = p2.X + 2;
            }

            var topLine = new esgLine(Color.Gray, 2, length1, 0, length2, 0);
            topLine.LineDashStyle = DashStyle.Dash;
            var bottomLine = topLine.ParallelLine(Thickness);
            bottomLine.LineDashStyle = topLine.LineDashStyle;

            Layer.Add(topLine, bottomLine);
        }
        #endregion
        /// <summary>
        /// Sets how a graphic behaves in ray tracing: it becomes reflective, its extrusion is
        /// reset, and its acoustic velocities and density depend on whether it is the weld, the
        /// clad or anything else. The Tag must be set before calling, since it picks the branch.
        /// </summary>
        public void SetInteractionProperties(esgGraphic graphic, bool isWeld = false)
        {
            graphic.Reflective = true;
            // Whichever depth this branch chooses, the two assignments after it leave ExtrudeZ and
            // ExtrudeDepth as NaN.
            if (PieceMode == PieceTypeEnum.Circumferential)
            {
                graphic.ExtrudeZ = -9999;
                graphic.ExtrudeDepth = 9999 * 2;
            }
            else
            {
                graphic.ExtrudeZ = 0;
                graphic.ExtrudeDepth = Length;
            }

            graphic.ExtrudeZ = double.NaN;
            graphic.ExtrudeDepth = double.NaN;

            graphic.ExtrudeFrom = ExtrudeFromModes.Start;

            // A graphic counts as the weld when it is WeldGeometry itself, when the caller passes
            // isWeld, or when its Tag is "WeldBevel", the tag ParseXMLNode gives a loaded bevel.
            if (graphic == WeldGeometry || isWeld || graphic.Tag == "WeldBevel")
            {
                // Only a dissimilar advanced weld refracts and carries its own velocities and
                // density. Otherwise the weld takes the piece's values and does not refract.
                if (HasAdvancedWeld && AdvancedWeldBevel.DissimilarWeld)
                {
                    graphic.Refractive = true;
                    graphic.VelocityLong = WeldGeometry.VelocityLong;
                    graphic.VelocityShear = WeldGeometry.VelocityShear;
                    graphic.Density = WeldGeometry.Density;
                }
                else
                {
                    graphic.Refractive = false;
                    graphic.VelocityLong = VelocityLong;
                    graphic.VelocityShear = VelocityShear;
                    graphic.Density = Density;
                }
            }
            else if (graphic.Tag == "Clad")
            {
                // Clad takes the clad velocities and refracts; its Density is left as it was.
                graphic.Refractive = true;
                graphic.VelocityLong = VelocityLongClad;
                graphic.VelocityShear = VelocityShearClad;
            }
            else
            {
                // Everything else, including the tags "SubjectPiece" and "Backer", takes the base
                // material's values; Refractive is not changed here.
                graphic.VelocityLong = VelocityLong;
                graphic.VelocityShear = VelocityShear;
                graphic.Density = Density;
            }
        }

        /// <summary>
        /// Gives a graphic its extrusion settings. Whichever branch runs, the final three
        /// assignments leave ExtrudeZ and ExtrudeDepth at NaN and ExtrudeFrom at Start.
        /// </summary>
        public void SetExtrudeProperties(esgGraphic grf)
        {
            // The branch is entered only in Circumferential mode with a zero depth, so TheLength
            // is always the OD circumference there. OD 250 gives about 785.4, and an ExtrudeZ of
            // -392.7 centres it on zero.
            if ((grf.ExtrudeDepth == 0) & ((Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Circumferential)))
            {
                double TheLength;
                if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Circumferential)
                {
                    TheLength = Controller.Document.SubjectPiece.OD * Math.PI;
                }
                else
                {
                    TheLength = Length;
                }

                grf.ExtrudeDepth = TheLength;
                grf.ExtrudeZ = 0 - TheLength / 2;
            }
            else
            {
                grf.ExtrudeZ = 0;
                grf.ExtrudeDepth = Length;
                grf.ExtrudeFrom = ExtrudeFromModes.Start;
            }

            grf.ExtrudeZ = double.NaN;
            grf.ExtrudeDepth = double.NaN;
            grf.ExtrudeFrom = ExtrudeFromModes.Start;
        }

        /// <summary>
        /// Applies the base-piece attributes to each graphic in turn; an empty array does nothing.
        /// </summary>
        public void SetPieceAttributes(params esgGraphic[] graphics)
        {
            foreach (var g in graphics)
                SetPieceAttributes(g);
        }

        /// <summary>
        /// The Tag is set before SetInteractionProperties because that method branches on it;
        /// "SubjectPiece" leads to the base material's values.
        /// </summary>
        public void SetPieceAttributes(esgGraphic grf)
        {
            grf.Tag = "SubjectPiece";
            grf.Reflective = true;
            SetExtrudeProperties(grf);
            SetInteractionProperties(grf);
        }

        /// <summary>
        /// Clad graphics refract and, through the "Clad" tag, take the clad velocities.
        /// </summary>
        public void SetPieceAttributesClad(esgGraphic grf)
        {
            grf.Tag = "Clad";
            grf.Refractive = true;
            grf.Reflective = true;
            SetExtrudeProperties(grf);
            SetInteractionProperties(grf);
        }

        /// <summary>
        /// Backer graphics don't refract, and their "Backer" tag falls through to the base
        /// material's velocities.
        /// </summary>
        public void SetPieceAttributesBacker(esgGraphic grf)
        {
            grf.Tag = "Backer";
            grf.Refractive = false;
            grf.Reflective = true;
            SetExtrudeProperties(grf);
            SetInteractionProperties(grf);
        }
                                                                      
        /// <summary>
        /// Leaves the Tag untouched and passes isWeld, so the weld branch applies whatever the tag
        /// is.
        /// </summary>
        public void SetPieceAttributesWeld(esgGraphic grf)
        {
            SetExtrudeProperties(grf);
            SetInteractionProperties(grf, true);
        }

        public void SetPieceAttributesAbsorb(params esgGraphic[] graphics)
        {
            foreach (var g in graphics)
                SetPieceAttributesAbsorb(g);
        }

        /// <summary>
        /// Keeps the graphic's existing Tag, so its acoustic values follow that tag, and then marks
        /// the graphic to absorb rays.
        /// </summary>
        public void SetPieceAttributesAbsorb(esgGraphic grf)
        {
            grf.Reflective = true;
            SetExtrudeProperties(grf);
            SetInteractionProperties(grf);
            grf.AbsorbRay = true;
        }

        /// <summary>
        /// Circumferential pieces use a rotation projection about the X axis through (0, 0, -OD /
        /// 2), the centre of the OD circle. All other modes use a plain projection of the origin
        /// frame.
        /// </summary>
        public Project2D GetProject2D()
        {
            if (PieceMode == PieceTypeEnum.Circumferential)
            {
                return Project2D.GetRotationProject2D(CoordinateFrame.OriginFrame(), new devDept.Geometry.Point3D(0, 0, 0 - OD / 2), devDept.Geometry.Vector3D.AxisX);
            }
            return Project2D.GetProject2D(CoordinateFrame.OriginFrame());
        }
        
        /// <summary>
        /// Picks the geometry builder for the mode and returns null for a mode without a branch.
        /// Any exception from a builder's constructor is wrapped in a BeamToolException together
        /// with the piece's XML, so the settings that failed travel with the error.
        /// </summary>
        public IPieceBuilder BuildPieceGeometry()
        {
            try
            {
                if (PieceMode == PieceTypeEnum.Axial) return new AxialGeometry(this);
                if (PieceMode == PieceTypeEnum.Plate) return new PlateGeometry(this, true, true);
                if (PieceMode == PieceTypeEnum.Circumferential) return new CircGeometry(this);
                if (PieceMode == PieceTypeEnum.T) return new TGeometry(this);
                if (PieceMode == PieceTypeEnum.Custom) return new CustomGeometry(this);
                return null;
            }
            catch (Exception ex)
            {
                throw new BeamToolException("Error building piece geometry", ex, new string[] { XMLString });
            }
        }

        /// <summary>
        /// Collects dimension overlays into a scratch layer and returns it as the enumerable of its
        /// graphics. Weld dimensions are added when both ShowWeld and ShowCapDimensions are set,
        /// weld zones for an advanced weld that shows them, and index-offset lines and dimensions
        /// as well.
        /// </summary>
        public IEnumerable<esgGraphic> RenderSideViewDimensions()
        {
            var layer = new esgLayer("");
            if (ShowWeld && ShowCapDimensions)
                AddWeldDimensionsToLayer(layer);

            if (ShowWeld && HasAdvancedWeld && AdvancedWeldBevel.ShowZones)
                AdvancedWeldBevel.AddWeldZonesToLayer(layer, false);

            // This call returns early when IndexOffset is 0, so only a non-zero offset produces
            // lines.
            AddIndexOffsetToLayer(layer);
            if (ShowIndexOffset)
                AddIndexOffsetDimesionsToLayer(layer);
                        
            return layer;
        }

        /// <summary>
        /// Builds a new scene on every call. When BuildPieceGeometry returns null for an unhandled
        /// mode, reading Scene throws a NullReferenceException.
        /// </summary>
        public override PieceSceneGeometries RenderScene()
        {
            return BuildPieceGeometry().Scene;
        }

        /// <summary>
        /// Adds the main 2D graphics, background first, and the detail graphics unless simple is
        /// set; a null scene adds nothing.
        /// </summary>
        public override void RenderSideView(esgLayer Layer, bool simple = false)
        {
            var result = RenderScene();
            if (result == null)
                return;

            Layer.AddRange(result.MainGraphics2D.AllStartingWithBackground);

            if (!simple)
                Layer.AddRange(result.Details2D.AllStartingWithBackground);
        }

        /// <summary>
        /// Produces the simple side view plus every graphic from the visible side-view geometry
        /// layers, leaving out any graphic whose TagObject is a Defect.
        /// </summary>
        public void RenderSideViewSimple(esgLayer layer)
        {
            RenderSideView(layer, true);
            foreach (esgLayer l in SideViewGeometryLayers)
            {
                if (l.Visible)
                {
                    var refl = Controller.View.ExtractReflectiveGeometries(l);
                    foreach (esgGraphic grf in l)
                    {
                        if (grf.TagObject is Defect)
                        {
                            //do not render defects
                        }
                        else
                        {
                            layer.Add(grf);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the weld preview in draw order: region backgrounds, HAZ, bounding lines, the
        /// bevel, then caps, zones and dimensions, each gated by its own flag.
        /// </summary>
        public void RenderWeldProfile(esgLayer layer, bool showCaps = true, bool showHAZ = true, bool showZones = true, bool showColors = true)
        {
            if (HasAdvancedWeld & showColors)
                AdvancedWeldBevel.AddWeldRegionBackgroundsToLayer(layer);

            if (showHAZ)
                RenderHAZToLayer(layer, false, showColors);

            RenderWeldBoundingLines(layer);

            // A clone is drawn so that clearing FillStyle for the colourless preview leaves the
            // shared WeldGeometry's fill intact.
            esgWeldBevel weld = (esgWeldBevel)WeldGeometry.Clone();
            if (!showColors) weld.FillStyle = null;
            layer.Add(weld);

            if (HasAdvancedWeld)
            {
                var weld2 = AdvancedWeldBevel;

                if (showCaps)
                {
                    if (weld2.HasTopCap)
                        layer.Add(weld2.BuildTopCapGeometry(this, showColors));

                    if (weld2.HasBottomCap)
                        layer.Add(weld2.BuildBottomCapGeometry(this, showColors));
                }

                if (ShowWeldZones && showZones)
                    AdvancedWeldBevel.AddWeldZonesToLayer(layer, false);
            }

            // Dimensions depend only on ShowWeldDimsOnPreview and are added whether or not the
            // weld is advanced.
            if (ShowWeldDimsOnPreview)
            {
                AddWeldDimensionsToLayer(layer);
            }
        }

        /// <summary>
        /// AdvancedWeldBevel is null for a plain bevel and is passed to the helper as it is.
        /// </summary>
        public void AddWeldDimensionsToLayer(esgLayer layer)
        {
            layer.AddRange(WeldDimensionHelper.AddWeldDimensionsToLayer(this, AdvancedWeldBevel));
        }

        /// <summary>
        /// Draws orange index-offset markers on the side view. With ShowIndexOffset, a reference
        /// line at x = 0 runs to 12 below the bottom surface, or to 12 below y = 0 for Custom,
        /// which uses no thickness. Each mode then draws the offset line in its own geometry.
        /// </summary>
        public void AddIndexOffsetToLayer(esgLayer Layer)
        {
            if (IndexOffset == 0)
                return;

            if (ShowIndexOffset)
            {
                var pt = PieceMode == PieceTypeEnum.Custom ? 0.0f : Thickness;
                var line2 = new esgLine(Color.Orange, 5, new esgPoint(0, 0, PointTypes.Undefined), new esgPoint(0, 0 - pt - 12, PointTypes.Undefined));
                line2.Snappable = false;
                Layer.Add(line2);
            }

            if (PieceMode == PieceTypeEnum.Plate || PieceMode == PieceTypeEnum.Circumferential || PieceMode == PieceTypeEnum.T)
            {
                // The straight modes draw a vertical line at the offset, from 12 above the top
                // surface to 12 below the bottom surface.
                esgLine line = new esgLine(Color.Orange, 5, new esgPoint(IndexOffset, 12, PointTypes.Undefined), new esgPoint(IndexOffset, 0 - Thickness - 12, PointTypes.Undefined));
                line.Snappable = false;
                Layer.Add(line);
            }
            else if (PieceMode == PieceTypeEnum.Axial)
            {
                // Axial marks the offset as radial ticks on both walls, joined by an arc. With OD
                // 250, ID 210, Thickness 20 and Index 10, the OD angle is about 85.42 and the ID
                // angle about 84.54. Both ticks start at the mid-wall radius of 115 and reach 12
                // beyond their wall.
                float radius = Controller.Document.SubjectPiece.OD / 2.0f;
                float angle1 = (float)((90.0 - (this.Index * 360.0f / (2 * Math.PI * radius))));
                esgPoint pt1 = IDODCenter.Project(radius - Thickness / 2.0f, angle1);
                esgLine line = new esgLine(Color.Orange, 5, pt1, IDODCenter.Project(radius + 12, angle1));
                line.Snappable = false;
                Layer.Add(line);

                radius = Controller.Document.SubjectPiece.ID / 2.0f;
                float angle2 = (float)((90.0 - (this.Index * 360.0f / (2 * Math.PI * radius))));
                esgPoint pt2 = IDODCenter.Project(radius + Thickness / 2.0f, angle2);
                esgLine line2 = new esgLine(Color.Orange, 5, pt2, IDODCenter.Project(radius - 12, angle2));
                line2.Snappable = false;
                Layer.Add(line2);

                // The third point lies at the mean of the two angles, on the ID radius plus half
                // Thickness, so the arc runs along the middle of the wall.
                float angle3 = (angle2 + angle1) / 2;
                esgPoint pt3 = IDODCenter.Project(radius + Thickness / 2.0f, angle3);
                esgArc3pt arc = new esgArc3pt(Color.Orange, 5, pt1, pt2, pt3);
                arc.Snappable = false;
                Layer.Add(arc);
            }
            else if (PieceMode == PieceTypeEnum.Custom)
            {
                // Custom has no known thickness, so its line runs from 12 above to 12 below y = 0.
                esgLine line = new esgLine(Color.Orange, 5, new esgPoint(IndexOffset, 12, PointTypes.Undefined), new esgPoint(IndexOffset, -12, PointTypes.Undefined));
                line.Snappable = false;
                Layer.Add(line);
            }
        }

        /// <summary>
        /// Adds the dimension for the index offset, measured from the origin to the index. It is
        /// reversed and flagged NegativeValue for a negative offset, and a zero offset adds
        /// nothing.
        /// </summary>
        public void AddIndexOffsetDimesionsToLayer(esgLayer Layer)
        {
            if (IndexOffset == 0)
                return;

            if (PieceMode == PieceTypeEnum.Plate || PieceMode == PieceTypeEnum.Circumferential || PieceMode == PieceTypeEnum.T)
            {
                // The straight modes measure along the bottom surface, at y = -Thickness.
                if (IndexOffset > 0)
                    Common.AddStandardDimension(Layer, PointOriginBottom, PointPlateIndexBottom, -7, 0.8f, "");
                else
                {
                    var d = Common.AddStandardDimension(Layer, PointPlateIndexBottom, PointOriginBottom, -7, 0.8f, "");
                    d.NegativeValue = true;
                }
            }
            else if (PieceMode == PieceTypeEnum.Custom)
            {
                // Custom measures at y = -12.
                esgPoint p1 = new esgPoint(0, -12, PointTypes.Undefined);
                esgPoint p2 = new esgPoint(Index, -12, PointTypes.Undefined);
                if (IndexOffset > 0)
                    Common.AddStandardDimension(Layer, p1, p2, -7, 0.8f, "");
                else
                {
                    var d = Common.AddStandardDimension(Layer, p2, p1, -7, 0.8f, "");
                    d.NegativeValue = true;
                }
            }
            else if (PieceMode == PieceTypeEnum.Axial)
            {
                // Axial measures an arc around IDODCenter, from the bottom origin point to the
                // index point on the ID circle, right-aligned and with no fill.
                if (IndexOffset > 0)
                {
                    var indexDim = Common.AddArcDimension(Layer, IDODCenter, PointOriginBottom, PointIDIndex, -13, 0.8f);
                    indexDim.Alignment = TextAlignmentEnum.Right;
                    indexDim.FillStyle = null;
                }
                else
                {
                    var indexDim = Common.AddArcDimension(Layer, IDODCenter, PointIDIndex, PointOriginBottom, -13, 0.8f);
                    indexDim.NegativeValue = true;
                    indexDim.Alignment = TextAlignmentEnum.Right;
                    indexDim.FillStyle = null;
                }
            }
        }

        /// <summary>
        /// Offsets the weld outline sideways by the HAZ width to give the HAZ's left and right
        /// edges: left points move -width in X and right points move +width. An advanced bevel
        /// provides its two sides directly. A plain bevel is split by index at HalfPointsCount, and
        /// its last point is skipped: with HalfPointsCount 4 and 9 points, indices 0 to 3 go left,
        /// 4 to 7 go right, and 8 is dropped.
        /// </summary>
        public static (List<esgPoint> left, List<esgPoint> right) BuildHAZLeftRightPoints(esgWeldBevel weld, float fltHAZWidth)
        {
            var advWeld = weld as esgAdvancedWeldBevel;
            if (advWeld != null)
            {
                var left = advWeld.LeftPointsCCW.Select(p => p.Offset(-fltHAZWidth, 0)).ToList();
                var right = advWeld.RightPointsCCW.Select(p => p.Offset(fltHAZWidth, 0)).ToList();               
                return (left, right);
            }

            var l = new List<esgPoint>();
            var r = new List<esgPoint>();

            int halfPoints = weld.HalfPointsCount;
            for (int indx = 0; indx < weld.Points.Count - 1; indx++)
            {
                var pt = weld.Points[indx];
                if (indx < halfPoints)
                    l.Add(new esgPoint(pt.X - fltHAZWidth, pt.Y, pt.PointType));
                else
                    r.Add(new esgPoint(pt.X + fltHAZWidth, pt.Y, pt.PointType));

            }
            return (l, r);
        }
        
        public void RenderHAZToLayer(esgLayer Layer, bool snapToIDOD = false, bool showColor = true)
        {         
            Layer.Add(BuildHAZPolygon(snapToIDOD, showColor));
        }

        /// <summary>
        /// Builds the HAZ outline as one closed polygon, the left edge's points followed by the
        /// right edge's. It uses the absolute HAZWidth, so a HAZPercent change reaches it through
        /// the shared field.
        /// </summary>
        public esgCompositPolygon BuildHAZPolygon(bool allowSnapToIDOD, bool showColor)
        {
            float fltHAZWidth = HAZWidth;

            var HAZL = new esgCompositPolyline();
            var HAZR = new esgCompositPolyline();

            var (l, r) = BuildHAZLeftRightPoints(WeldGeometry, fltHAZWidth);
            HAZL.AddPoints(l);
            HAZR.AddPoints(r);

            // For Axial with snapping, the open ends are pulled radially onto the OD and ID
            // circles at their current angles, and each gap is bridged through the midpoint of the
            // arc between them.
            if (PieceMode == PieceTypeEnum.Axial & allowSnapToIDOD)
            {
                HAZL.Start = IDODCenter.Project(OD / 2f, IDODCenter.Angle(HAZL.Start));
                HAZL.LastPoint = IDODCenter.Project(ID / 2f, IDODCenter.Angle(HAZL.LastPoint));
                HAZR.Start = IDODCenter.Project(ID / 2f, IDODCenter.Angle(HAZR.Start));
                HAZR.LastPoint = IDODCenter.Project(OD / 2f, IDODCenter.Angle(HAZR.LastPoint));

                var l1 = new esgLine(HAZL.Start, HAZR.LastPoint);
                // Arc height from the chord is r - ½√(4r² - c²). For r = 125 and a chord of 50,
                // √60000 ≈ 244.95, so the height is about 2.53.
                var arc1Height = (float)(OD / 2f - 0.5 * Math.Sqrt(4 * Math.Pow(OD / 2f, 2) - Math.Pow(l1.Length, 2)));
                var arc1 = new esgArc3pt(HAZL.Start, HAZR.LastPoint, arc1Height);
                // This point is appended after HAZR's last point, which lies on the OD, so the
                // closed polygon follows the OD arc back to HAZL's start. The ID midpoint likewise
                // joins HAZL's end to HAZR's start.
                HAZR.AddPoint(arc1.CenterArc);

                var l2 = new esgLine(HAZL.LastPoint, HAZR.Start);
                var arc2Height = (float)(ID / 2f - 0.5 * Math.Sqrt(4 * Math.Pow(ID / 2f, 2) - Math.Pow(l2.Length, 2)));
                var arc2 = new esgArc3pt(HAZL.LastPoint, HAZR.Start, arc2Height);
                HAZL.AddPoint(arc2.CenterArc);
            }
            
            var poly = new esgCompositPolygon();
            poly.Points.AddRange(HAZL.Points);
            poly.Points.AddRange(HAZR.Points);
            poly.ClosePolygon();
            poly.Name = "HAZ";
            poly.Snappable = false;
            // Coloured mode fills with gray at alpha 20 and draws a white outline; otherwise only
            // a light gray outline is set.
            if (showColor)
            {
                poly.FillStyle = new SolidBrush(Color.FromArgb(20, Color.Gray));
                poly.Color = Color.White;
            }
            else
            {
                poly.LineColor = Color.LightGray;
            }
           
            return poly;
        }

        /// <summary>
        /// Circumferential scenes revolve around (0, -OD / 2) by Sweep degrees, with the OD
        /// circumference as the default depth. Other modes clear any revolve and extrude by Length.
        /// </summary>
        public override SceneBuilder3D GetSceneBuilder(bool forRayTrace)
        {
            var builder = new SceneBuilder3D(forRayTrace);

            if (PieceMode == PieceTypeEnum.Circumferential)
            {
                builder.DefaultExtrudeDepth = OD * Math.PI;
                esgPoint p = new esgPoint(0, -OD / 2.0, PointTypes.Undefined);
                builder.SetupRevolve(p, Sweep);

            }
            else
            {
                builder.ClearRevolve();
                builder.DefaultExtrudeDepth = Length;
            }
            return builder;
        }

        /// <summary>
        /// Builds a fresh scene and keeps only the ray-traced geometry that implements
        /// IRayTraceableFace.
        /// </summary>
        public IEnumerable<IRayTraceableFace> GetRayTraceableFaces()
        { 
            var p = RenderScene();
            var result = p.RayTraceScene3D.Geometry.OfType<IRayTraceableFace>();
            return result;
        }

        /// <summary>
        /// Returns all ray-traced geometry from a freshly built scene, unfiltered.
        /// </summary>
        public IEnumerable<IRayTraceable> GetSubjectPieceRayTraceableObjects()
        {
            var result = RenderScene();
            var geomArray = result.RayTraceScene3D.Geometry;
            return geomArray;
        }

        /// <summary>
        /// Rescales the bevel's height to the current Thickness; InitWeld calls this after building
        /// the default bevel.
        /// </summary>
        public void ScaleWeld()
        {
            WeldGeometry.ScaleHeight(Thickness);
        }

        /// <summary>
        /// Creates the standard V bevel, builds its outline against this piece's current fields,
        /// then scales it to Thickness.
        /// </summary>
        private void InitWeld()
        {
            WeldGeometry = esgAdvancedWeldBevel.VTypeStandard();
            ((esgAdvancedWeldBevel)WeldGeometry).BuildWeldBevel(this, false);
            ScaleWeld();
        }

        #region "XML Save/Load"
        /// <summary>
        /// Loads a piece file and parses its Piece element. If no such element is found,
        /// ParseXMLNode returns and the piece is unchanged.
        /// </summary>
        public void XMLFileLoad(string FileSpec)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileSpec);
            XmlElement node = sytarexXML.FindNode(doc, "Piece");
            ParseXMLNode(node);
        }

        /// <summary>
        /// Restores state from a Piece element. The order of assignments matters: Thickness comes
        /// before HAZPercent and ID, and the clad name comes before the stored clad velocities. A
        /// null node leaves everything unchanged.
        /// </summary>
        public override void ParseXMLNode(XmlElement node)
        {
            if (node == null)
                return;

            PieceMode = node.GetAttributeEnum<PieceTypeEnum>("PieceMode", PieceTypeEnum.Plate);
            Thickness = node.GetAttributeFloat("Thickness", 0);
            // The XML names are swapped relative to the fields: Width comes from "Length" and
            // Length from "Width", matching BuildXMLNode.
            Width = node.GetAttributeFloat("Length", 100);
            Length = node.GetAttributeFloat("Width", 100);

            // Files with a schema version below 103 have Width doubled, so 100 becomes 200.
            if (Controller.SchemaVersion < 103)
            {
                Width *= 2.0f;
            }

            // An absolute HAZWidth wins. Otherwise the percentage is converted with the Thickness
            // just read: HAZ 25 on Thickness 20 gives a width of 5.
            if (node.AttributeExists("HAZWidth"))
                HAZWidth = node.GetAttributeFloat("HAZWidth", 0);
            else
                HAZPercent = node.GetAttributeFloat("HAZ", 0);

            IndexOffset = node.GetAttributeFloat("IndexOffset", 0);

            MaterialName = node.GetAttribute("MaterialName");
            VelocityLong = node.GetAttributeFloat("Velocity", 0);
            // The shear velocity defaults to the longitudinal velocity when the attribute is
            // absent.
            VelocityShear = node.GetAttributeFloat("VelocityShear", VelocityLong);

            VelocityMode = (VelocityModes)(node.GetAttributeInt("VelocityMode", 0));

            TemperaturePiece = node.GetAttributeFloat("TemperaturePiece", 0);
            TemperatureAir = node.GetAttributeFloat("TemperatureAir", 0);
            TemperatureVelocitiesSet = node.GetAttributeBool("TemperatureVelocitiesSet", false);
            
            ThicknessClad = node.GetAttributeFloat("ThicknessClad", 0);
            // XmlElement.GetAttribute returns an empty string for a missing attribute, and the
            // setter then skips the lookup. The clad velocities read next overwrite whatever the
            // lookup found.
            MaterialNameClad = node.GetAttribute("MaterialNameClad");
            VelocityLongClad = node.GetAttributeFloat("VelocityClad", 0);
            VelocityShearClad = node.GetAttributeFloat("VelocityShearClad", VelocityLong);

            CladShow = node.GetAttributeBool("CladShow", false);

            ShowPieceThickness = node.GetAttributeBool("ShowPieceThickness", false);
            ShowIndexOffset = node.GetAttributeBool("ShowIndexOffset", false);
            ShowCapDimensions = node.GetAttributeBool("ShowCapDimensions", false);
            ShowWeld = node.GetAttributeBool("ShowWeld", true);
            ReflectCap = node.GetAttributeBool("ReflectCap", false);

            // The T, slope and backer values default to their current values, so a missing
            // attribute leaves them as they are, while the slope links reset to false.
            TThickness = node.GetAttributeFloat("TThickness", TThickness);
            THeight = node.GetAttributeFloat("THeight", THeight);
            TAngle = node.GetAttributeFloat("TAngle", TAngle);
            TBevelLeftHeight = node.GetAttributeFloat("TBevelLeftHeight", TBevelLeftHeight);
            TBevelLeftAngle = node.GetAttributeFloat("TBevelLeftAngle", TBevelLeftAngle);
            TBevelLeftCap = node.GetAttributeFloat("TBevelLeftCap", TBevelLeftCap);
            TBevelRightHeight = node.GetAttributeFloat("TBevelRightHeight", TBevelRightHeight);
            TBevelRightAngle = node.GetAttributeFloat("TBevelRightAngle", TBevelRightAngle);
            TBevelRightCap = node.GetAttributeFloat("TBevelRightCap", TBevelRightCap);
            TBevelLock = node.GetAttributeBool("TBevelLock", TBevelLock);
            TGap = node.GetAttributeFloat("TGap", TGap);

            // Setting up the slope properties
            SlopeTopLeftOffset = node.GetAttributeFloat("SlopeTopLeftOffset", SlopeTopLeftOffset);
            SlopeTopLeftWidth = node.GetAttributeFloat("SlopeTopLeftWidth", SlopeTopLeftWidth);
            SlopeTopLeftHeight = node.GetAttributeFloat("SlopeTopLeftHeight", SlopeTopLeftHeight);
            SlopeTopRightOffset = node.GetAttributeFloat("SlopeTopRightOffset", SlopeTopRightOffset);
            SlopeTopRightWidth = node.GetAttributeFloat("SlopeTopRightWidth", SlopeTopRightWidth);
            SlopeTopRightHeight = node.GetAttributeFloat("SlopeTopRightHeight", SlopeTopRightHeight);
            SlopeBottomLeftOffset = node.GetAttributeFloat("SlopeBottomLeftOffset", SlopeBottomLeftOffset);
            SlopeBottomLeftWidth = node.GetAttributeFloat("SlopeBottomLeftWidth", SlopeBottomLeftWidth);
            SlopeBottomLeftHeight = node.GetAttributeFloat("SlopeBottomLeftHeight", SlopeBottomLeftHeight);
            SlopeBottomRightOffset = node.GetAttributeFloat("SlopeBottomRightOffset", SlopeBottomRightOffset);
            SlopeBottomRightWidth = node.GetAttributeFloat("SlopeBottomRightWidth", SlopeBottomRightWidth);
            SlopeBottomRightHeight = node.GetAttributeFloat("SlopeBottomRightHeight", SlopeBottomRightHeight);
            SlopeLinkTop = node.GetAttributeBool("SlopeLinkTop", false);
            SlopeLinkBottom = node.GetAttributeBool("SlopeLinkBottom", false);
            SlopeLinkLeft = node.GetAttributeBool("SlopeLinkLeft", false);
            SlopeLinkRight = node.GetAttributeBool("SlopeLinkRight", false);
            SlopesShow = node.GetAttributeBool("SlopesShow", SlopesShow);

            BackerBarWidth = node.GetAttributeFloat("BackerBarWidth", BackerBarWidth);
            BackerBarThickness = node.GetAttributeFloat("BackerBarThickness", BackerBarThickness);
            BackerBarShow = node.GetAttributeBool("BackerBarShow", BackerBarShow);

            TPlateSide = (TPlateSides)Enum.Parse(typeof(TPlateSides), sytarexXML.GetAttribute(node, "TPlateSide", "Center"));

            // Setting ID also sets OD to ID + 2 × Thickness. A missing ID gives 290, and so an OD
            // of 330 with Thickness 20.
            ID = node.GetAttributeFloat("ID", 290);
            Sweep = node.GetAttributeFloat("Sweep", 100);

            //Load weld backward compatibly
            WeldGeometry = new esgWeldBevel();
            // Without a WeldGeometry child, the bevel is rebuilt from flat attributes as eight
            // points, left side first. The left side runs from the cap corner at y = 0, through
            // the neck at the left cap and root heights, to the root corner at y = -Thickness. The
            // right side then runs from bottom back to top, and the polygon is closed.
            XmlElement weldElement = sytarexXML.FindNode(node, "WeldGeometry");
            if (weldElement == null)
            {
                WeldGeometry.Points.Clear();
                WeldGeometry.AddPoint(new esgPoint(-node.GetAttributeFloat("LeftCapWidth", 0), 0, PointTypes.Undefined));
                WeldGeometry.AddPoint(new esgPoint(-node.GetAttributeFloat("NeckWidth", 0), -node.GetAttributeFloat("LeftCapHeight", 0), PointTypes.Undefined));
                WeldGeometry.AddPoint(new esgPoint(-node.GetAttributeFloat("NeckWidth", 0), -Thickness + node.GetAttributeFloat("LeftRootHeight", 0), PointTypes.Undefined));
                WeldGeometry.AddPoint(new esgPoint(-node.GetAttributeFloat("LeftRootWidth", 0), -Thickness, PointTypes.Undefined));
                WeldGeometry.AddPoint(new esgPoint(node.GetAttributeFloat("RightRootWidth", 0), -Thickness, PointTypes.Undefined));
                WeldGeometry.AddPoint(new esgPoint(node.GetAttributeFloat("NeckWidth", 0), -Thickness + node.GetAttributeFloat("RightRootHeight", 0), PointTypes.Undefined));
                WeldGeometry.AddPoint(new esgPoint(node.GetAttributeFloat("NeckWidth", 0), -node.GetAttributeFloat("RightCapHeight", 0), PointTypes.Undefined));
                WeldGeometry.AddPoint(new esgPoint(node.GetAttributeFloat("RightCapWidth", 0), 0, PointTypes.Undefined));
                WeldGeometry.ClosePolygon();
            }
            else
            {
                // A Type of "Advanced" selects the advanced bevel class; any other value loads
                // into a plain bevel.
                var weldType = sytarexXML.GetAttribute(weldElement, "Type", "");

                if (weldType == "Advanced")
                    WeldGeometry = new esgAdvancedWeldBevel();

                WeldGeometry.XMLNodeLoad(weldElement);
                // Saved caps are read only when the piece element has a ShowCapTop attribute and
                // the bevel is advanced. Each cap keeps only the height of its stored arc, and a
                // flag that is off or a missing element clears the cap.
                if (node.HasAttribute("ShowCapTop") && HasAdvancedWeld)
                {
                    var showCapTop = node.GetAttributeBool("ShowCapTop", false);
                    weldElement = sytarexXML.FindNode(node, "WeldTopCapGeometry");
                    if (showCapTop && weldElement != null)
                    {
                        var capTop = new esgArc3pt();
                        capTop.XMLNodeLoad(weldElement);
                        AdvancedWeldBevel.TopCap = new WeldBevelRegionCap((float)capTop.Height, WeldBevelRegionCap.CapTypes.Top);
                    }
                    else
                        AdvancedWeldBevel.TopCap = null;


                    var showCapBottom = node.GetAttributeBool("ShowCapBottom", false);
                    weldElement = sytarexXML.FindNode(node, "WeldBottomCapGeometry");
                    if (showCapBottom && weldElement != null)
                    {
                        var capTop = new esgArc3pt();

                        capTop.XMLNodeLoad(weldElement);
                        AdvancedWeldBevel.BottomCap = new WeldBevelRegionCap((float)capTop.Height, WeldBevelRegionCap.CapTypes.Bottom);
                    }
                    else
                        AdvancedWeldBevel.BottomCap = null;


                }
                // The loaded bevel is made reflective and tagged "WeldBevel", which
                // SetInteractionProperties treats as the weld.
                WeldGeometry.Reflective = true;
                WeldGeometry._Tag = "WeldBevel";
                // The outline's left and right sides, which the HAZ is built from, come from the
                // bevel's regions.
                if (HasAdvancedWeld)
                    AdvancedWeldBevel.BuildWeldBevel(this, false);
            }
        }

        /// <summary>
        /// Writes the piece as a document whose root is the Piece element.
        /// </summary>
        public void XMLFileSave(string FileSpec)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(BuildXMLNode(doc));
            doc.Save(FileSpec);
        }

        /// <summary>
        /// Builds a new document on each read and returns the Piece element's XML.
        /// BuildPieceGeometry attaches it to its exceptions, and GetEBPData returns it.
        /// </summary>
        public string XMLString
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                XmlNode aNode = doc.AppendChild(BuildXMLNode(doc));
                return aNode.OuterXml;
            }
        }

        /// <summary>
        /// Mirror of ParseXMLNode: the attribute names match the ones it reads, including the
        /// swapped Length and Width. The weld bevel is written as a child element, followed by top
        /// and bottom cap elements that are always present; a missing cap is saved as an empty arc.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement PieceRoot = doc.CreateElement("Piece");

            PieceRoot.AddAttribute("PieceMode", PieceMode.ToString());
            PieceRoot.AddAttribute("Thickness", Thickness);
            PieceRoot.AddAttribute("Length", Width);
            PieceRoot.AddAttribute("Width", Length);
            PieceRoot.AddAttribute("TemperaturePiece", TemperaturePiece);
            PieceRoot.AddAttribute("TemperatureAir", TemperatureAir);
            PieceRoot.AddAttribute("TemperatureVelocitiesSet", TemperatureVelocitiesSet);

            PieceRoot.AddAttribute("THeight", THeight);
            PieceRoot.AddAttribute("TThickness", TThickness);
            PieceRoot.AddAttribute("TAngle", TAngle);
            PieceRoot.AddAttribute("TBevelLeftHeight", TBevelLeftHeight);
            PieceRoot.AddAttribute("TBevelLeftAngle", TBevelLeftAngle);
            PieceRoot.AddAttribute("TBevelLeftCap", TBevelLeftCap);
            PieceRoot.AddAttribute("TBevelRightHeight", TBevelRightHeight);
            PieceRoot.AddAttribute("TBevelRightAngle", TBevelRightAngle);
            PieceRoot.AddAttribute("TBevelRightCap", TBevelRightCap);
            PieceRoot.AddAttribute("TBevelLock", TBevelLock);
            PieceRoot.AddAttribute("TGap", TGap);

            PieceRoot.AddAttribute("IndexOffset", IndexOffset);
            PieceRoot.AddAttribute("HAZWidth", HAZWidth);
            PieceRoot.AddAttribute("HAZ", HAZPercent);

            PieceRoot.AddAttribute("MaterialName", MaterialName);
            PieceRoot.AddAttribute("Velocity", VelocityLong);
            PieceRoot.AddAttribute("VelocityShear", VelocityShear);
            PieceRoot.AddAttribute("VelocityMode", (int)VelocityMode);

            PieceRoot.AddAttribute("ThicknessClad", ThicknessClad);
            PieceRoot.AddAttribute("MaterialNameClad", MaterialNameClad);
            PieceRoot.AddAttribute("VelocityClad", VelocityLongClad);
            PieceRoot.AddAttribute("VelocityShearClad", VelocityShearClad);

            PieceRoot.AddAttribute("CladShow", CladShow);

            PieceRoot.AddAttribute("ShowPieceThickness", ShowPieceThickness);
            PieceRoot.AddAttribute("ShowIndexOffset", ShowIndexOffset);
            PieceRoot.AddAttribute("ShowCapDimensions", ShowCapDimensions);
            PieceRoot.AddAttribute("ShowWeld", ShowWeld);
            PieceRoot.AddAttribute("ReflectCap", ReflectCap);

            // Setting up the slope properties
            PieceRoot.AddAttribute("SlopeTopLeftOffset", SlopeTopLeftOffset);
            PieceRoot.AddAttribute("SlopeTopLeftWidth", SlopeTopLeftWidth);
            PieceRoot.AddAttribute("SlopeTopLeftHeight", SlopeTopLeftHeight);
            PieceRoot.AddAttribute("SlopeTopRightOffset", SlopeTopRightOffset);
            PieceRoot.AddAttribute("SlopeTopRightWidth", SlopeTopRightWidth);
            PieceRoot.AddAttribute("SlopeTopRightHeight", SlopeTopRightHeight);
            PieceRoot.AddAttribute("SlopeBottomLeftOffset", SlopeBottomLeftOffset);
            PieceRoot.AddAttribute("SlopeBottomLeftWidth", SlopeBottomLeftWidth);
            PieceRoot.AddAttribute("SlopeBottomLeftHeight", SlopeBottomLeftHeight);
            PieceRoot.AddAttribute("SlopeBottomRightOffset", SlopeBottomRightOffset);
            PieceRoot.AddAttribute("SlopeBottomRightWidth", SlopeBottomRightWidth);
            PieceRoot.AddAttribute("SlopeBottomRightHeight", SlopeBottomRightHeight);
            PieceRoot.AddAttribute("SlopeLinkTop", SlopeLinkTop);
            PieceRoot.AddAttribute("SlopeLinkBottom", SlopeLinkBottom);
            PieceRoot.AddAttribute("SlopeLinkLeft", SlopeLinkLeft);
            PieceRoot.AddAttribute("SlopeLinkRight", SlopeLinkRight);
            PieceRoot.AddAttribute("SlopesShow", SlopesShow);

            PieceRoot.AddAttribute("BackerBarWidth", BackerBarWidth);
            PieceRoot.AddAttribute("BackerBarThickness", BackerBarThickness);
            PieceRoot.AddAttribute("BackerBarShow", BackerBarShow);
            PieceRoot.AddAttribute("PieceMode", (int)PieceMode);
            PieceRoot.AddAttribute("ID", ID);
            PieceRoot.AddAttribute("Sweep", Sweep);

            PieceRoot.AddAttribute("TPlateSide", TPlateSide.ToString());

            var pointsElement = WeldGeometry.BuildXMLNode(doc);
            PieceRoot.AppendChild(pointsElement);

            pointsElement = doc.CreateElement("WeldTopCapGeometry");
            PieceRoot.AppendChild(pointsElement);
            if (HasAdvancedWeld && AdvancedWeldBevel.HasTopCap)
            {
                AdvancedWeldBevel.BuildTopCapGeometry(this, true).XMLNodeSave(pointsElement);
                PieceRoot.AddAttribute("AutosizeCap", false);
            }
            else
                new esgArc3pt().XMLNodeSave(pointsElement);


            pointsElement = doc.CreateElement("WeldBottomCapGeometry");
            PieceRoot.AppendChild(pointsElement);
            if (HasAdvancedWeld && AdvancedWeldBevel.HasBottomCap)
                AdvancedWeldBevel.BuildBottomCapGeometry(this, true).XMLNodeSave(pointsElement);
            else
                new esgArc3pt().XMLNodeSave(pointsElement);

            PieceRoot.AddAttribute("AutosizeCap", false);
            return PieceRoot;
        }

        /// <summary>
        /// Same as XMLFileLoad, but reads from an XML string; LoadEBPData uses it.
        /// </summary>
        public void LoadXML(string XML)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XML);
            XmlElement node = sytarexXML.FindNode(doc, "Piece");
            ParseXMLNode(node);
        }

        /// <summary>
        /// Serialization of this class goes through BuildXMLNode; this override always throws
        /// NotSupportedException.
        /// </summary>
        protected override void PopulateXMLNode(XmlElement node)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Custom pieces are bounded by the given graphic, which must not be null, or an
        /// ArgumentException is thrown. Every other mode ignores the graphic and uses the side-view
        /// bounds.
        /// </summary>
        public esgRectangle BoundingRectangle(esgGraphic grf)
        {
            if (PieceMode == PieceTypeEnum.Custom)
            {
                if (grf == null) throw new ArgumentException();
                return grf.BoundingRectangle();
            }
            else
                return BoundingRectangle();
        }

        /// <summary>
        /// Renders the full side view and merges the bounding rectangles of its esgLine graphics
        /// only, so other graphic types don't widen the result. Custom mode throws
        /// NotSupportedException.
        /// </summary>
        public override esgRectangle BoundingRectangle()
        {
            if (PieceMode == PieceTypeEnum.Custom)
            {
                throw new NotSupportedException();
            }

            esgLayer bounds = new esgLayer("");
            RenderSideView(bounds);
            esgRectangle boundingrect = new esgRectangle();
            foreach (esgLine line in bounds.OfType<esgLine>())
            {
                boundingrect = esgRectangle.MergeBoundingRectangles(boundingrect, line.BoundingRectangle());
            }
            return boundingrect;
        }

        /// <summary>
        /// Both circles share IDODCenter's position, (0, -OD / 2); only the radius differs.
        /// </summary>
        public esgCircle GetODCircle()
        {
            esgCircle circle = new esgCircle(new esgPoint(0, -OD / 2, PointTypes.Undefined), OD / 2);
            return circle;
        }

        public esgCircle GetIDCircle()
        {
            esgCircle circle = new esgCircle(new esgPoint(0, -OD / 2, PointTypes.Undefined), ID / 2);
            return circle;
        }

        /// <summary>
        /// Converts a graphic into a composite polygon border: circles through ToCompositePolygon,
        /// rectangles of either kind through FromRectangle, and polygons by copying their points. A
        /// composite polygon is returned as the same instance, so changes to the result change the
        /// argument. Any other type falls back to the piece's own border.
        /// </summary>
        public esgCompositPolygon GetPolygonBorder(esgGraphic grf)
        {
            if (grf is esgCircle)
            {
                esgCircle circle = (esgCircle)grf;
                return circle.ToCompositePolygon();
            }
            else if (grf is esgCompositPolygon)
            {
                esgCompositPolygon circle = (esgCompositPolygon)grf;
                return circle;
            }
            else if (grf is esgRectangle)
            {
                return esgCompositPolygon.FromRectangle(grf as esgRectangle);
            }
            else if (grf is esgRectangle2)
            {
                return esgCompositPolygon.FromRectangle(grf as esgRectangle2);
            }
            else if (grf is esgPolygon)
            {
                esgPolygon poly = (esgPolygon)grf;
                esgCompositPolygon cp = new esgCompositPolygon();
                cp.Points.AddRange(poly.Points);
                return cp;
            }
            else
            {
                return GetPolygonBorder();
            }
        }

        /// <summary>
        /// Builds one arc of an Axial pipe wall. wallType 0 selects the OD and any other value the
        /// ID. sideType 0 is the stretch across the weld, 1 runs from the wall end at 90 + Sweep /
        /// 2 degrees to the weld, and 2 runs from the weld to the end at 90 - Sweep / 2. Sweep 100
        /// puts the ends at 140 and 40.
        /// </summary>
        public static esgArc3pt BuildIDODWall(SubjectPiece piece, int wallType, int sideType, bool isCladOuter)
        {
            float angle = (piece.Sweep / 2);
            float diameter = piece.OD;
            float thickness = piece.Thickness;
            if (wallType == 0)
                diameter = piece.OD;
            else
                diameter = piece.ID;

            // An inner wall with outer clad lies ThicknessClad further in on each side: ID 210
            // with a clad of 3 gives a diameter of 204, and the thickness grows by the clad.
            if (wallType == 1 & isCladOuter)
            {
                thickness = piece.Thickness + piece.ThicknessClad;
                diameter = piece.ID - piece.ThicknessClad * 2;
            }
            var radius = diameter / 2;
            esgPoint p1 = esgPoint.EmptyPoint;
            esgPoint p2 = esgPoint.EmptyPoint;
            if (piece.ShowWeld)
            {
                esgArc3pt weldArc; esgArc3pt weldArc2;
                // When the weld is shown, the weld's top and bottom cap lines are snapped onto the
                // OD and ID to give the arcs where the weld meets each wall.
                piece.WeldGeometry.SnapWeldGeometryToIDOD(piece, out weldArc, out weldArc2);

                var line1 = new esgLine(piece.WeldGeometry.TopLeftPoint, piece.WeldGeometry.TopRightPoint);
                if (piece.HasAdvancedWeld)
                    line1 = piece.AdvancedWeldBevel.BuildTopCapLine(piece);

                var line2 = new esgLine(piece.WeldGeometry.BottomLeftPoint, piece.WeldGeometry.BottomRightPoint);
                if (piece.HasAdvancedWeld) line2 = piece.AdvancedWeldBevel.BuildBottomCapLine(piece, true);

                var weldArcTopCap = piece.WeldGeometry.SnapLineToIDOD(piece, line1, WeldBevelRegionCap.CapTypes.Top, weldArc);
                var weldArcBottomCap = piece.WeldGeometry.SnapLineToIDOD(piece, line2, WeldBevelRegionCap.CapTypes.Bottom, weldArc2);
                // With clad on the inner wall, the bottom cap collapses to a single point at 90
                // degrees on this radius.
                if (isCladOuter || (piece.CladShow && wallType == 1))
                {
                    weldArcBottomCap.Start = weldArcBottomCap.End = piece.IDODCenter.Project(radius, 90);
                }

                p1 = weldArcTopCap.Start;
                p2 = weldArcTopCap.End;
                if (wallType == 0)
                {
                    if (sideType == 0)
                    {
                        p2 = weldArcTopCap.Start;
                        p1 = weldArcTopCap.End;
                    }
                    else if (sideType == 1)
                    {
                        p1 = piece.IDODCenter.Project(radius, 90 + angle);
                        p2 = weldArcTopCap.Start;
                    }
                    else if (sideType == 2)
                    {
                        p1 = weldArcTopCap.End;
                        p2 = piece.IDODCenter.Project(radius, 90 - angle);
                    }
                }
                else
                {
                    if (sideType == 0)
                    {
                        p2 = weldArcBottomCap.End;
                        p1 = weldArcBottomCap.Start;
                    }
                    else if (sideType == 1)
                    {
                        p1 = piece.IDODCenter.Project(radius, 90 + angle);
                        p2 = weldArcBottomCap.End;
                    }
                    else if (sideType == 2)
                    {
                        p1 = weldArcBottomCap.Start;
                        p2 = piece.IDODCenter.Project(radius, 90 - angle);
                    }
                }
            }
            else
            {
                // Without a weld, the weld stretch collapses to x = 0, at y = 0 on the outer wall
                // and at y = -thickness on the inner wall.
                if (wallType == 0)
                {
                    if (sideType == 0)
                    {
                        p2 = new esgPoint(0, 0, PointTypes.Undefined);
                        p1 = new esgPoint(0, 0, PointTypes.Undefined);
                    }
                    else if (sideType == 1)
                    {
                        p1 = piece.IDODCenter.Project(radius, 90 + angle);
                        p2 = new esgPoint(0, 0, PointTypes.Undefined);
                    }
                    else if (sideType == 2)
                    {
                        p1 = new esgPoint(0, 0, PointTypes.Undefined);
                        p2 = piece.IDODCenter.Project(radius, 90 - angle);
                    }
                }
                else
                {
                    if (sideType == 0)
                    {
                        p2 = new esgPoint(0, -thickness, PointTypes.Undefined);
                        p1 = new esgPoint(0, -thickness, PointTypes.Undefined);
                    }
                    else if (sideType == 1)
                    {
                        p1 = piece.IDODCenter.Project(radius, 90 + angle);
                        p2 = new esgPoint(0, -thickness, PointTypes.Undefined);
                    }
                    else if (sideType == 2)
                    {
                        p1 = new esgPoint(0, -thickness, PointTypes.Undefined);
                        p2 = piece.IDODCenter.Project(radius, 90 - angle);
                    }
                }
            }

            var line = new esgLine(p1, p2);
            // Arc height from the chord, r - ½√(4r² - c²), gives the minor arc, and sideType 0
            // takes the diameter minus that height. A zero chord, as in the no-weld case, gives a
            // height of 0, so sideType 0 yields a height equal to the diameter: a full circle
            // through the point.
            var theHeight = (float)(radius - 0.5 * Math.Sqrt(4 * Math.Pow(radius, 2) - Math.Pow(line.Length, 2)));
            if (sideType == 0) theHeight = diameter - theHeight;
            var arc = new esgArc3pt(p1, p2, theHeight);

            return arc;
        }

        /// <summary>
        /// Border of the piece for the non-Custom modes; Custom returns null.
        /// </summary>
        public esgCompositPolygon GetPolygonBorder()
        {
            if (PieceMode == PieceTypeEnum.Plate || PieceMode == PieceTypeEnum.Circumferential || PieceMode == PieceTypeEnum.T)
            {
                //Bounding rectangle from sideview render
                esgRectangle bounds = BoundingRectangle();

                // The corners are added top-right, top-left, bottom-left, bottom-right before the
                // polygon is closed.
                esgCompositPolygon theRect = new esgCompositPolygon();
                theRect.AddPoint(bounds.TopRight);
                theRect.AddPoint(bounds.TopLeft);
                theRect.AddPoint(bounds.BottomLeft);
                theRect.AddPoint(bounds.BottomRight);
                theRect.ClosePolygon();
                return theRect;
            }
            else if (PieceMode == PieceTypeEnum.Axial)
            {
                // A full ring with a weld is the OD wall's weld-crossing arc added clockwise, then
                // the ID's added counter-clockwise. Without a weld, a full ring has no border here
                // and NotSupportedException is thrown.
                if (Sweep >= 360)
                {
                    if (ShowWeld)
                    {
                        var arc1 = BuildIDODWall(this, 0, 0, false);
                        var arc2 = BuildIDODWall(this, 1, 0, false);

                        var polyCCW = new esgCompositPolygon();
                        polyCCW.AddArcCW(arc1);
                        polyCCW.AddArcCCW(arc2);
                        polyCCW.ClosePolygon();
                        return polyCCW;
                    }
                    else
                    {
                        esgCircle odCircle = new esgCircle(Color.Black, 1, new esgPoint(0, -OD / 2, PointTypes.Undefined), OD / 2);
                        esgCircle idCircle = new esgCircle(Color.Black, 1, new esgPoint(0, -OD / 2, PointTypes.Undefined), ID / 2);
                        throw new NotSupportedException();
                    }
                }
                else
                {
                    // A partial sweep is traced clockwise along both OD pieces, then
                    // counter-clockwise back along the ID pieces, right side (arc4) before left
                    // (arc3), so the outline goes round once before closing.
                    var arc1 = BuildIDODWall(this, 0, 1, false);
                    var arc2 = BuildIDODWall(this, 0, 2, false);
                    var arc3 = BuildIDODWall(this, 1, 1, false);
                    var arc4 = BuildIDODWall(this, 1, 2, false);

                    esgLine line1 = new esgLine(arc1.Start, arc3.Start);
                    esgLine line2 = new esgLine(arc2.End, arc4.End);

                    var polyCCW = new esgCompositPolygon();
                    polyCCW.AddArcCW(arc1);
                    polyCCW.AddArcCW(arc2);
                    polyCCW.AddArcCCW(arc4);
                    polyCCW.AddArcCCW(arc3);

                    polyCCW.ClosePolygon();
                    return polyCCW;
                }
            }

            return null;
        }

        /// <summary>
        /// Clip regions depend on the mode. Axial uses IDODClipPath's ring sector, Plate and
        /// Circumferential use the side-view bounds, and T uses a rectangle of the full Width from
        /// y = -Thickness to 0. Other modes clip to overrideGraphic's path when one is given, and
        /// otherwise get an empty list.
        /// </summary>
        public List<ClipObject> GetClipObjects(esgGraphic overrideGraphic = null)
        {
            if (PieceMode == PieceTypeEnum.Axial)
                return IDODClipPath();
            else if (PieceMode == PieceTypeEnum.Plate || PieceMode == PieceTypeEnum.Circumferential)
            {
                var list = new List<ClipObject>();
                list.Add(new ClipObject(BoundingRectangle(), CombineMode.Intersect));
                return list;
            }
            else if (PieceMode == PieceTypeEnum.T)
            {
                var list = new List<ClipObject>();
                var p1 = new esgPoint(-Width / 2, -Thickness, PointTypes.Undefined);
                var p2 = new esgPoint(Width / 2, 0, PointTypes.Undefined);
                var r = new esgRectangle(p1, p2);

                list.Add(new ClipObject(r, CombineMode.Intersect));                
                return list;
            }
            else if (overrideGraphic != null)
            {
                var list = new List<ClipObject>();
                list.Add(new ClipObject(overrideGraphic.GetGraphicsPath(), CombineMode.Intersect));
                return list;
            }
            else
                return new List<ClipObject>();
        }

        /// <summary>
        /// For Axial, the list is replaced with the full OD circle, dropping both the sweep limit
        /// and the ID hole; other modes keep the result of GetClipObjects.
        /// </summary>
        public List<ClipObject> GetClipObjectsNoHoles(esgGraphic grf = null)
        {
            var list = GetClipObjects(grf);
            if (PieceMode == PieceTypeEnum.Axial)
            {
                list.Clear();
                list.Add(new ClipObject(GetODCircle(), CombineMode.Intersect));
            }
            return list;
        }
        #region "Com-Callable wrappers"
        /// <summary>
        /// Loads a piece from XML, then pushes it out in order: the change is broadcast, the editor
        /// view is refreshed from the model and updated, the view mode is updated, and all views
        /// are redrawn.
        /// </summary>
        public void LoadEBPData(string xmlData)
        {
            LoadXML(xmlData);
            Controller.BroadcastPieceParameterChanged();
            var pieceForm = Controller.PieceEditor;
            pieceForm.CopyModelToView();
            pieceForm.TriggerUpdate(null, null);
            Controller.View.UpdatePieceMode();
            Controller.BroadcastUpdateAllViews();
        }

        /// <summary>
        /// Reads the whole file as text and loads it as XML data.
        /// </summary>
        public void LoadEBPFile(string filePath)
        {
            string fileData = File.ReadAllText(filePath);
            LoadEBPData(fileData);
        }
        
        /// <summary>
        /// Prompts for an .ebp file; cancelling leaves the piece unchanged.
        /// </summary>
        public void LoadEBPFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Contoso Beam Piece file (*.ebp)|*.ebp";
            dlg.Title = "Import Piece";

            if (dlg.ShowDialog() == DialogResult.OK)
                LoadEBPFile(dlg.FileName);
        }

        public void SaveEBPFile(string filePath) => XMLFileSave(filePath);

        /// <summary>
        /// Prompts for a save path filtered to .ebp; cancelling writes nothing.
        /// </summary>
        public void SaveEBPFile()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Contoso Beam Piece file (*.ebp)|*.ebp";
            dlg.Title = "Export Piece";
            if (dlg.ShowDialog() == DialogResult.OK)
                SaveEBPFile(dlg.FileName);
        }
        /// <summary>
        /// Returns the same XML that LoadEBPData accepts.
        /// </summary>
        public string GetEBPData() => XMLString;
        #endregion
    }
}
