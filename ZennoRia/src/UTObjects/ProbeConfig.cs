using ZennoRia.UTObjects.PhasedArray3D;
using System.Drawing;

namespace ZennoRia.UTObjects
{
    /// <summary>
    /// Probe placement settings: position, angles, mirroring, pin and wedge modes, and which
    /// transducer face transmits by default.
    /// </summary>
    public class ProbeBaseConfig
    {
        public float _offsetAngle;
        public float _frontY;
        public string _name;
        //public
        public float _wedgeFrontAngle = 0;
        public float _transverseAngle = 0; //angle of transducer relative to the probe
        public TransverseAngleOrigins _transverseAngleUIOrigin = TransverseAngleOrigins.Weld;
        public float _frontPosition = -20;
        public float SidePosition = 0;
        public bool Mirrored = false;
        public ProbePinModes _pinMode = ProbePinModes.PinNone;
        public ProbeWedgeModes _wedgeMode = ProbeWedgeModes.Wedge;
        public bool RenderHighTemp = false;
        /// <summary>
        /// Matched against transducer face names when picking the transmitting face, so it has to
        /// agree with those names.
        /// </summary>
        public string DefaultTXTransducerFace = "Left";
    }

    public class ProbeBaseDisplayConfig
    {
        public bool ShowDimsWedge;
        public bool ShowTransducerPartNumber;
        public bool ShowWedgePartNumber;

        public bool _displayOnDrawing = true;
        public bool ShowDimPosition = true;
        public bool ShowProbeLabel = true;
        public bool OverrideDimDisplay = false;
        public bool IsSelected = false;
    }

    /// <summary>
    /// Groups the four parts of one phased-array probe setup. Every member is a reference left null
    /// by default, so callers must fill each one before using it.
    /// </summary>
    public class PAProbeConfig
    {
        public ProbeBaseConfig Probe;
        public ProbeBaseDisplayConfig ProbeDisplay;
        public PAWedgeConfig Wedge;
        public PATransducerConfig TransducerConfig;
    }

    /// <summary>
    /// Element layout of the transducer. Total active length along the main axis is TotalElements
    /// times ElementPitch, e.g. 64 x 0.6 = 38.4.
    /// </summary>
    public class PATransducerConfig
    {
        public ZennoRia.PA.TransducerAndFaceChannelMappings ChannelMappings;
        public float ElementPitch = 0.6f;
        public float ElementPassiveWidth = 10;
        public int TotalElements = 64;
        public bool TransducerReversed = false;
        /// <summary>
        /// A value of 1 means a single row, so the array is linear along the main axis.
        /// </summary>
        public int Axis2TotalElements = 1;
        public float Axis2ElementPitch = 0.6f;
        public float _fltElementWidth = 0.5f; //x direction width

        public float Frequency = 5;
        public string PartNumber = "";

        /// <summary>
        /// StartChannel defaults to 1 while EndChannel and ThirdChannel default to 0, so a fresh
        /// config names only a start channel.
        /// </summary>
        public int StartChannel = 1; //points to the transducer face channel mappings
        public int EndChannel = 0; //points to the transducer face channel mappings
        public int ThirdChannel = 0; //points to the transducer face channel mappings
        public Color FillColor = Color.WhiteSmoke;
        public Color LineColor = Color.Black;
    }

    public class WedgeBaseDisplayConfig
    {
        public Color FillColor = Color.FromArgb(50, Color.Blue);

        public bool CarbideShow { get; set; } = false;
    }

    /// <summary>
    /// Wedge geometry and material. The fields under "Computed" are outputs and are overwritten
    /// whenever the wedge is derived again, so values set there by hand do not last.
    /// </summary>
    public class PAWedgeConfig
    {
        public float Angle = 36f;
        public float Height = 43f;
        public float X = 58.6f;
        public float Xt = 10f;
        public float Z = 11f; //Z Dimension on drawings
        public float InsetBuffer = 1f;
        public float Radius = 0;
        public WedgeTypes WedgeType = WedgeTypes.Standard;
        public string BottomFaceShape = "";
        /// <summary>
        /// AOD and COD defaults come from Probe3DHelpers so new wedges follow the shared default
        /// modes.
        /// </summary>
        public ProbeAODCODModes ProbeAODMode = Probe3DHelpers.DefaultAODProbeMode;
        public ProbeAODCODModes ProbeCODMode = Probe3DHelpers.DefaultCODProbeMode;
        public WedgeInsetBufferSides InsetBufferSide = WedgeInsetBufferSides.Both;
        /// <summary>
        /// Sound velocity in the wedge material, used when refracting beams out of the wedge.
        /// </summary>
        public float ActualVelocity = 2.4f;
        public float Width = 20; //Width of the wedge, this is the actual size of the wedge regardless of how many Transducer elements and element passive.  In previous versions of Zeta, the probe width was always 20 and the element passive was from calculated from 0 - (20 - ElementPassive)  which limited the number of elements that fit on a wedge to what would fit in the element passive calculation.
        public float DampingGrooveDepth = 2;
        public string MaterialName = "";
//new carbide settings
        public float CarbideInsetSide { get; set; } = 4; //inset of the transducer, used for carbide wedges when the tranducer has an inset from the wedge edge
        public float CarbideInsetFront { get; set; } = 4; //inset of the transducer, used for carbide wedges when the tranducer has an inset from the wedge edge
        public float CarbideInsetBack { get; set; } = 4; //inset of the transducer, used for carbide wedges when the tranducer has an inset from the wedge edge

        // Computed
        public float RoofAngle;
        public float Yt;
        public float YPos;
        public float SquintAngle;
        public float FrontSlope;
        public float TransducerInset;
    }
}
