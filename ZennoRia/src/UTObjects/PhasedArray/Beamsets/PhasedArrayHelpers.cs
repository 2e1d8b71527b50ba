/*
 * Bundles the inputs for generating one beam and what generation produced: GenerateBeamOptions
 * holds the beamset, beam, ray trace, correction, colour, skips and Z, and GenerateBeamResult
 * pairs those options with the 2D and 3D beam trees and extra graphics.
 */
using System.Collections.Generic;
using MiraRa;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using System.Drawing;

namespace ZennoRia.UTObjects.PhasedArray.Beamsets
{
    public class GenerateBeamOptions
    {
        public PA.PABeamset Beamset;
        public PA.PABeam Beam;
        public esgRayTrace RayTrace;
        public BeamCorrection Correction;
        public Color Color;
        public int Skips;
        public double Z;

        /// <summary>
        /// The constructor does not take these three 3D inputs, so they stay null unless the caller
        /// assigns them afterwards.
        /// </summary>
        public PABeamsetSolver3D.SceneProperties Solver3DScene = null;
        public RayTraceScene3D RayTraceScene3D = null;
        public IPATransducerFace3D TXTransducerFace = null;

        public GenerateBeamOptions(PA.PABeamset beamset, PA.PABeam beam, esgRayTrace rayTrace, int skips, double z, BeamCorrection correction, Color color)
        {
            Beamset = beamset;
            Beam = beam;
            RayTrace = rayTrace;
            Correction = correction;
            Color = color;
            Skips = skips;
            Z = z;
        }

        /// <summary>
        /// This is a shallow copy: the clone shares the Beamset, Beam, RayTrace and other
        /// referenced objects with the original, so only reassigning a field on the clone keeps the
        /// two apart.
        /// </summary>
        public GenerateBeamOptions Clone() => MemberwiseClone() as GenerateBeamOptions;
    }

    public class GenerateBeamResult
    {
        public GenerateBeamOptions Options;
        public BeamTree BeamTree2D;
        public BeamTree3D BeamTree3D;
        public BeamTree3D DLADMARXBeam;

        public List<esgGraphic> ExtraGraphics = new List<esgGraphic>();

        /// <summary>
        /// Only BeamTree3D is checked, so a result with just DLADMARXBeam set reports false here
        /// and in HasAnyResult.
        /// </summary>
        public bool Has3DResult => !(BeamTree3D is null);
        public bool HasAnyResult => !(BeamTree2D is null) || !(BeamTree3D is null);
    }
}
