/*
 * Plain data holders with no methods. UTProbeConfig gathers a probe's base, display, wedge and
 * transducer settings, along with its velocities, weld and skip options and gate window.
 * UTProbeRenderResult pairs such a config and its subject piece config with coordinate frames,
 * transform matrices, a beam tree and a transducer face.
 */
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.Traditional;
using MiraRa;
using MiraRa._3D;
using System.Collections.Generic;
using static MiraRa.BeamTree;

namespace ZennoRia.UTObjects
{
    public class UTProbeConfig
    {
        public ProbeBaseConfig ProbeBase;
        public ProbeBaseDisplayConfig ProbeBaseDisplay;
        public UTWedgeConfig Wedge;
        public UTTransducerConfig TransducerConfig;
        /// <summary>
        /// HasWedge is a separate flag, and Wedge has no initializer, so it starts null until
        /// assigned.
        /// </summary>
        public bool HasWedge;

        public double PieceVelocity;
        public double ProbeVelocity;

        public bool IgnoreWeld;
        public int NumSkips;

        public VelocityModes VelocityMode;

        /// <summary>
        /// The gate window already defaults to start 5 and length 5 while the gate type defaults to
        /// None.
        /// </summary>
        public GateTypes GateType = GateTypes.None;
        public float GateStart = 5;
        public float GateLength = 5;
    }
    public class UTProbeRenderResult
    {
        public CoordinateFrame DefaultFrontCenterCoordinateFrame;
        public Dictionary<string, CoordinateFrame> AllFrontCenterCoordinateFrames;
        /// <summary>
        /// The matrix and its inverse are two independent fields, so nothing here keeps them
        /// consistent.
        /// </summary>
        public Matrix2 FrontBottomTransformMatrix, FrontBottomTransformMatrixInverse;
        public BeamTree BeamTree;
        public ITransducerFace3D DefaultTXFace;
        public int ID;
        public SubjectPieceConfig SubjectPieceConfig;
        public UTProbeConfig UTProbeConfig;
        public SceneBuilder3D SubjectPieceSceneBuilder;
    }
}
