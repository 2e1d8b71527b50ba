/*
 * Adds the transmitting transducer face to a ray-traced ultrasonic beam and finds where beam
 * segments refract into catching transducer faces. The static methods first trace the whole beam
 * tree with RayTracer3D.TraceRay. They then test nodes against faces with
 * BeamSegmentRefractsToFace. That method clones the node's trace parameters, swaps the scene's
 * ambient volume for the catching probe's wedge, refracts one more step and trims the path where
 * it meets the face. When no face list is given, the catch methods take every ITransducerFace3D
 * from Controller.TransducerFaces3D. Results come back as CatchResult objects, and
 * ExtendedPACatchResult adds the nearest element and the arrival angle.
 */
using Arr = Accord.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using System.Windows;
using System.Drawing;
using MiraRa._3D;
using MathUtils;
using MiraRa;
using static System.Math;
using MiraRa._3D.RayTracing;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;
using System.Collections.Immutable;
using MathNet.Numerics.Providers.LinearAlgebra.Mkl;

namespace ZennoRia.UTObjects
{
    public static class UTBeam3DExtension
    {
        /// <summary>
        /// Returns null instead of throwing when the beam is not a UTBeam3D.
        /// </summary>
        public static ITransducerFace3D GetTXTransducerFace(this UTBeam3DBase beam)
        {
            UTBeam3D UTBeam3DCast = beam as UTBeam3D;
            if (UTBeam3DCast == null) return null;

            return UTBeam3DCast.TXTransducerFace;
        }
        /// <summary>
        /// Also returns null when the face is not a phased-array face.
        /// </summary>
        public static IPATransducerFace3D GetPATXTransducerFace(this UTBeam3DBase beam)
        {
            UTBeam3D UTBeam3DCast = beam as UTBeam3D;
            if (UTBeam3DCast == null) return null;

            return UTBeam3DCast.TXTransducerFace as IPATransducerFace3D;
        }



    }

    public class UTBeam3D : UTBeam3DBase
    {
        /// <summary>
        /// Set only by the constructor, so a different face needs a new instance made through With.
        /// </summary>
        public ITransducerFace3D TXTransducerFace { get; private set; }

        public UTBeam3D(
            ImmutableRay3D Ray,			// location and direction from pt of origin
            VVector3D SourceNormal,
            int Skips,                       // Top => 0 Bottom => 1
            SoundModes SoundMode,   // 1 => compressional, 2 => Shear
            BeamCorrection Correction,

            RayTraceScene3D Scene,
            RayTraceOptions Options,

            IRayTraceable InitialTravelGeometry,
            ITransducerFace3D TXTransducerFace = null)

            : base(Ray, SourceNormal, Skips, 
                   SoundMode, Correction, 
                   Scene, Options, 
                   InitialTravelGeometry)
        {
            this.TXTransducerFace = TXTransducerFace;
        }

        /// <summary>
        /// Every null argument keeps the current value. For example, With(Scene: s) copies all
        /// other fields. As a result, With cannot clear TXTransducerFace back to null.
        /// </summary>
        public UTBeam3D With(
            ImmutableRay3D Ray = null,
            VVector3D? SourceNormal = null,
            int? Skips = null,
            SoundModes? SoundMode = null,
            BeamCorrection Correction = null,

            RayTraceScene3D Scene = null,
            RayTraceOptions Options = null,

            IRayTraceable InitialTravelGeometry = null,
            ITransducerFace3D TXTransducerFace = null)
        {
            return new UTBeam3D(
                                 Ray ?? base.Ray,
                                 SourceNormal ?? base.SourceNormal,
                                 Skips ?? base.Skips,
                                 SoundMode ?? base.SoundMode,
                                 Correction ?? base.Correction,

                                 Scene ?? base.Scene,
                                 Options ?? base.Options,

                                 InitialTravelGeometry ?? base.InitialTravelGeometry, TXTransducerFace ?? this.TXTransducerFace
                                 );
        }


        #region Path specific methods

        /// <summary>
        /// Traces the full tree, then matches the descriptor's path with counts enforced. A match
        /// needs one node fewer than the descriptor has entries, so a 3-entry descriptor needs a
        /// 2-node path. Returns the tree in every case, with a null node when the path or the catch
        /// fails.
        /// </summary>
        public static (BeamTree3D, BeamNode3D) TXAndCatchSpecificPath(BeamPathDescriptor pathDesc, UTBeam3D beam, ITransducerFace3D catchTransducerFace)
        {
            BeamTree3D beamTree = RayTracer3D.TraceRay(beam);
            BeamNodePath3D actualPath = beamTree.GetBeamNodePath(pathDesc, matchCount: true);
            if (!(actualPath.Count == pathDesc.Count-1))
            {
                return (beamTree, null);
            }

            //check catch
            var lastBeamSoundMode = pathDesc.Last().SoundMode;
            var found = BeamSegmentRefractsToFace(actualPath.Last(), catchTransducerFace, lastBeamSoundMode, out var _, out BeamNode3D catchingHitNode, beam.Correction);

            if (!found) return (beamTree, null);
            return (beamTree, catchingHitNode);
        }

        public static (BeamTree3D, List<CatchResult>) TXAndCatchAll(
            UTBeam3D beam, 
            SoundModes soundMode, 
            IEnumerable<ITransducerFace3D> catchTransducerFaces = null, 
            bool leavesOnly = false)
        {
            catchTransducerFaces = catchTransducerFaces ?? Controller.TransducerFaces3D.OfType<ITransducerFace3D>();

            BeamTree3D beamTree = RayTracer3D.TraceRay(beam);
            // ToList forces the lazy CatchAll enumeration, so all catch tracing finishes before
            // the method returns.
            var results = CatchAll(beamTree, soundMode, beam.Correction, catchTransducerFaces, leavesOnly).ToList();
            return (beamTree, results);
        }

        /// <summary>
        /// An iterator, so nothing runs, not even reading the default face list, until the caller
        /// enumerates. With leavesOnly set, only nodes without children are tested.
        /// </summary>
        public static IEnumerable<CatchResult> CatchAll(BeamTree3D beamTree, SoundModes soundMode, BeamCorrection correction = null, IEnumerable<ITransducerFace3D> catchTransducerFaces = null, bool leavesOnly = false)
        {
            catchTransducerFaces = catchTransducerFaces ?? Controller.TransducerFaces3D.OfType<ITransducerFace3D>();

            IEnumerable<BeamNode3D> nodes = leavesOnly ? beamTree.RootNode.AllChildren.Where(n=> !n.ChildNodes.Any()) : beamTree.RootNode.AllChildren;
            foreach (var nd in nodes)
            {
                foreach (var res in CatchAll(nd, soundMode, correction, catchTransducerFaces)) yield return res;
            }
        }

        /// <summary>
        /// Yields one result per face that catches the segment. Each face gets a new CatchResult,
        /// and the out arguments write straight into its fields.
        /// </summary>
        public static IEnumerable<CatchResult> CatchAll(BeamNode3D startNode, SoundModes soundMode, BeamCorrection correction = null, IEnumerable<ITransducerFace3D> catchTransducerFaces = null)
        {
            catchTransducerFaces = catchTransducerFaces ?? Controller.TransducerFaces3D.OfType<ITransducerFace3D>();
            foreach (var face in catchTransducerFaces)
            {
                CatchResult result = new CatchResult() { TransducerFace = face, StartNode = startNode };
                if(BeamSegmentRefractsToFace(startNode, face, soundMode, out result.TransducerHitNormalRay, out result.NewNode, correction))
                {
                        yield return result;
                }
            }
        }

        /// <summary>
        /// Not safe to call from main thread!!!
        /// </summary>
        public static bool BeamSegmentRefractsToFace(BeamNode3D startNode, ITransducerFace3D face, SoundModes soundMode, out ImmutableRay3D transducerHitNormalRay, out BeamNode3D newNode, BeamCorrection correction = null)
        {
            // Both outputs get defaults first, so every false return leaves an empty ray and a
            // null node.
            transducerHitNormalRay = new ImmutableRay3D();
            newNode = null;
            //we figure out the refraction that would happen at the new point
            RayTraceParameters parameters = startNode.Parameters.Clone(); //this beam goes through the same piece, from the same:
                                                                         //1) velocity
                                                                         //2) material
                                                                         //3) geometry
                                                                         //4) surfaces
                                                                         //but we need to give it an ambientVolume that is the catch transducer face.
            var scene = parameters.Beam.Scene.With(new AmbientVolume(face.Transducer3D.Probe3D.Probe.Wedge));
            // The beam in the cloned parameters must be a UTBeam3D, because With is called on the
            // cast result.
            parameters.Beam = (parameters.Beam as UTBeam3D).With(Scene: scene);
            // These options force refraction into the ambient volume and allow the beam to leave
            // the piece and to run unbounded.
            RayTraceOptions options = new RayTraceOptions() { ForceRefractTravelGeometry = scene.AmbientVolume, AllowInfiniteBeams = true, AllowRefractOutOfPiece = true };
            var paramsBuilder = RayTracer3D.GetNextTraceParamsBuilder(startNode, parameters, options);
            // The builder is asked for a refraction in the requested sound mode.
            var fullTraceParams = paramsBuilder(ReflectRefract.Refract, soundMode);

            // The flags ask for the node not to be attached as a child and for skip limits to be
            // ignored.
            newNode = RayTracer3D.TraceRayInternal(fullTraceParams, setChild: false, ignoreSkips: true);
            if (newNode == null) return false;
            //before we decide we want hit normal, why not just choose the point exclusively based on a useful face method
            var point = newNode.Point;
            // When the traced end point misses the face, the path is searched for a crossing with
            // the face. With no crossing the method returns false. Otherwise the incoming segment
            // is cut at that crossing.
            if (!face.PointIsOnTransducerFace(newNode.Point))
            {
                //lets cut the path at the intersection with the transducer, whatever the element property is.
                if (!face.CurveIntersectsTransducerFace(newNode.Incoming.TravelPath.PathCurve, out point)) return false;
                newNode.Incoming = newNode.Incoming.CutAtPointAlongPath(point);
            }

            var normal = face.GetNormal(point);
            // The returned ray starts at the hit point and points along the face normal there.
            transducerHitNormalRay = new ImmutableRay3D(point, normal);
            return true;
        }

        public class CatchResult
        {
            public ITransducerFace3D TransducerFace;
            public ImmutableRay3D TransducerHitNormalRay;
            public BeamNode3D NewNode;
            /// <summary>
            /// StartNode is the node the refraction began from. NewNode is the refracted node that
            /// reaches the face.
            /// </summary>
            public BeamNode3D StartNode;
        }

        public class ExtendedPACatchResult
        {
            public readonly CatchResult Result;
            public readonly TransducerPositionIndex Element;
            public readonly double Angle;
            /// <summary>
            /// Throws ArgumentException unless the face is a phased-array face. The incoming end
            /// direction is reversed before it is compared with the face normal, so a beam arriving
            /// exactly against the normal gives an angle of zero. Element is the element closest to
            /// the hit point.
            /// </summary>
            public ExtendedPACatchResult(CatchResult result)
            {
                var castNonNull = result.TransducerFace as IPATransducerFace3D;
                if (castNonNull == null) throw new ArgumentException("not IPATransducerFace3D");
                Angle = Vector3D.AngleBetween(result.TransducerHitNormalRay.Direction, result.NewNode.Incoming.EndVector.Reversed());
                Element = castNonNull.ClosestElement(result.TransducerHitNormalRay.Point);
                this.Result = result;
            }
        }


        #endregion

    }
}
