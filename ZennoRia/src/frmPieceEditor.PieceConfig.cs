using System;
using System.Windows.Forms;
using PictureBox = System.Windows.Forms.PictureBox;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using SYTAREX.UI;
using MiraRa._3D;

namespace ZennoRia
{
    public partial class frmPieceEditor : TransparentMoveForm
    {

        /// <summary>
        /// One mode for each corner. Each mode matches one Offset/Width/Height group of the Slope
        /// fields in SubjectPieceConfig.
        /// </summary>
        enum SlopeEditModes { TopLeft, TopRight, BottomLeft, BottomRight};







    }
    public class SubjectPieceDisplayProperties

    {



        /// <summary>
        /// Flag to Show Dimensions at Typical Weld Cap Location on Preview

        /// </summary>
        public bool ShowCapDimensions = false;
        /// <summary>
        /// Flag to determine if Slope/lip  dimensions are to be displayed
        /// </summary>
        public bool ShowSlopeDims = false;
        /// <summary>
        /// Flag to determine if Backing Bar Dimensions are to be Shown on the Preview

        /// </summary>
        public bool ShowBackingDims = false;

        /// <summary>
        /// Local Memeber to Store Index Ofset Display State

        /// </summary>
        public bool _showIndexOffset = true;


        /// <summary>
        /// Flag to Show the Piece Thickness on the Preview
        /// </summary>
        public bool ShowPieceThickness = true;


        /// <summary>
        /// Flag to determine if Weld dimensions (Offsets, Tophat Height etc) are to be Displayed On the Preview
        /// </summary>
        public bool ShowWeldDimsOnPreview = true;

        /// <summary>
        /// Flag to determine if the Weld Zones are Highlighted on the Preview
        /// </summary>
        public bool ShowWeldZones = false;


        public bool ShowWeld = true;

    }

    public class WeldGeometryConfig
    {


    }

    public class SubjectPieceConfig
    {
        public float IndexOffset;

        public float PieceWidth;
        public bool ReflectCap = false;

        public object WeldGeometry;

        public float _VelocityLongClad;
        public float _VelocityShearClad;
        float _DensityClad;
        public float ThicknessClad;

        internal float _thickness = 20.0f;
        public float Width = 200.0f;
        public float Length = 100.0f;
        public float TemperaturePiece = 50.0f;
        public float TemperatureAir = 25f;

        /// <summary>
        /// Starts false, so the piece and air temperatures have not yet been applied to the
        /// velocities.
        /// </summary>
        public bool TemperatureVelocitiesSet = false;

        public PieceTypeEnum PieceMode = PieceTypeEnum.Plate;
        public float Sweep = 100.0f;


        public float _HAZWidth = 5.0f;
        /// <summary>
        /// With the defaults the pipe wall is (250 - 210) / 2 = 20, the same as the default plate
        /// _thickness. Keep ID below OD.
        /// </summary>
        public float ID = 210.0f;
        public float OD = 250.0f;

        /// <summary>
        /// Dimension 
        /// </summary>
        public float SlopeTopLeftOffset = 20.0f;
        /// <summary>
        /// Slope Width
        /// </summary>
        public float SlopeTopLeftWidth = 10.0f;
        /// <summary>
        /// Slope Height
        /// </summary>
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

        /// <summary>
        /// These flags link pairs of corners by side (top, bottom, left, right). They all start
        /// false, so each corner is edited on its own.
        /// </summary>
        public bool SlopeLinkTop = false;
        public bool SlopeLinkBottom = false;
        public bool SlopeLinkLeft = false;
        public bool SlopeLinkRight = false;




        /// <summary>
        /// Dimension
        /// </summary>
        public float TThickness = 20.0f;
        public float THeight = 50.0f;
        public float TAngle = 90.0f;


        /// <summary>
        /// Dimension
        /// </summary>
        public float TBevelLeftHeight = 10.0f;
        public float TBevelLeftAngle = 35.0f;
        public float TBevelLeftCap = 2.0f;


        public float TBevelRightHeight = 10.0f;
        public float TBevelRightAngle = 35.0f;
        public float TBevelRightCap = 2.0f;
        /// <summary>
        /// Starts true, so the left and right bevels begin locked together. Both sides have the
        /// same default height, angle and cap.
        /// </summary>
        public bool TBevelLock = true;
        /// <summary>
        /// A gap of 0 means the T-joint parts meet with no clearance.
        /// </summary>
        public float TGap = 0;



        public float BackerBarWidth = 50.0f;
        public float BackerBarThickness = 5.0f;
        /// <summary>
        /// The backing bar and cladding are hidden by default. Their dimensions are kept even while
        /// hidden.
        /// </summary>
        public bool BackerBarShow = false;

        public bool SlopesShow;

        public string _MaterialNameClad = "";
        public bool CladShow = false;




    }

    public class SubjectPieceCalculatedProperties
    {


        /// <summary>
        /// SceneBuilder (Contains all Models in Piece Model Within a Technique) Used for Ray Racing
        /// </summary>
        public SceneBuilder3D SceneBuilderForRaytrace;
    }
    /// <summary>
    /// Lower layers use more negative values. Order from highest to lowest: Weld (-20), Clad (-50),
    /// Piece (-100), Wedge (-1000), Ambient (-100000). Piece and Ambient are separate constants, so
    /// changing one value can reorder the layers.
    /// </summary>
    public class RayTracePriorities
    {
        public const int Clad = -50;
        public const int Piece = -100;
        public const int Weld = -20;
        /// <summary>
        /// Ambient sits far below every other layer, so it stays last even if the others are
        /// widened.
        /// </summary>
        public const int Ambient = -100_000;
        public const int Wedge = -1000;
    }
}
