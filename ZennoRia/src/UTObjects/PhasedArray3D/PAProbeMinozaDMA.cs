/*
 * Builds the 3D model of a dual-mode phased-array probe from one PAProbe: a Minoza wedge plus a
 * single transducer with two flat faces, right and left. Each face gets its wedge-to-element
 * placement by calling back into GetWedgeToTransducer, which reads the two transforms the wedge
 * computes. Scene placement uses CalcProbeTransform on the subject piece, and the top-view
 * outlines chain that transform with a face's placement before projecting onto XY. GetEntities
 * gathers the transducer's scene entities and the wedge's into one dictionary.
 */
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using System;
using System.Collections.Generic;
using System.Linq;
using ZennoRia.PA;
using ZennoRia.UTObjects.Base3D;
using static MiraRa.MiraRaExtensions3D;
using MathUtils.Geometry;
using static MathUtils.DevDeptStuff;
using static ZennoRia.UTObjects.PhasedArray3D.Probe3DHelpers;

using DDG = devDept.Geometry;
using DDE = devDept.Eyeshot.Entities;

namespace ZennoRia.UTObjects.PhasedArray3D
{
    public class PAProbeMinozaDMA : IProbe3D
    {
        /// <summary>
        /// Every derived value (wedge size, FrontY, transforms) is read from this probe on demand,
        /// so changes to it show up on the next call.
        /// </summary>
        private readonly PAProbe _probe;
        private readonly SimplePATransducer3D Transducer3D;
        public readonly PAWedgeMinozaDMA MinozaWedge;
        public PAFlatTransducerFace3D TransducerFace3DRight;
        public PAFlatTransducerFace3D TransducerFace3DLeft;

        public PAProbeMinozaDMA(PAProbe probe)
        {
            // Only dual-mode wedges are accepted; any other wedge throws before any geometry is
            // built.
            if (!probe.Wedge.DualModeWedge)
                throw new ArgumentException();

           _probe = probe;
            MinozaWedge = new PAWedgeMinozaDMA(_probe);
            Transducer3D = new SimplePATransducer3D(probe, "Transducer");
            // A delegate is passed rather than a transform, so the face asks for its placement
            // whenever it needs it instead of keeping a copy made at construction.
            TransducerFace3DRight = new PAFlatTransducerFace3D(Transducer3D,
                                                               () => GetWedgeToTransducer(0),
                                                               "Right",
                                                               MinozaWedge);
            TransducerFace3DLeft = new PAFlatTransducerFace3D(Transducer3D,
                                                              () => GetWedgeToTransducer(1),
                                                              "Left",
                                                              MinozaWedge);
            
            // Both faces belong to the one transducer, in the same order as the
            // GetWedgeToTransducer indices: right is 0, left is 1.
            Transducer3D.SetFaces(new[] {TransducerFace3DRight, TransducerFace3DLeft});
        }
        
        public esgGraphic LeftTransducerTopView()
        {
            // The flag arguments differ from those used by WorldTransform, so the top view uses
            // its own variant of the probe placement.
            var probeTransform = Probe3DHelpers.CalcProbeTransform(_probe,
                                                                   _probe.Wedge.Length,
                                                                   0,
                                                                   Controller.Document.SubjectPiece,
                                                                   true,
                                                                   true,
                                                                   false);
            // The face rectangle is in transducer-local coordinates: it is first placed on the
            // wedge, then the whole probe is placed on the piece.
            var xducerTransform = probeTransform * TransducerFace3DLeft.WedgeToTransducerTransform;
            var face = TransducerFace3DLeft.TransducerFaceRectLocal();
            face.TransformBy(xducerTransform);
            
            // Converting each vertex with ToEsgPointXY keeps X and Y only, which gives the outline
            // as seen from above.
            var pts = face.Vertices
                          .Select(v => v.ToEsgPointXY())
                          .ToArray();

            var poly = new esgPolygon(pts);
            // Closing the polygon joins the last vertex back to the first, so the outline is drawn
            // as a closed shape.
            poly.ClosePolygon();

            return poly;
        }
        
        /// <summary>
        /// Same steps as LeftTransducerTopView, using the right face's rectangle and placement.
        /// </summary>
        public esgGraphic RightTransducerTopView()
        {
            var probeTransform = Probe3DHelpers.CalcProbeTransform(_probe,
                                                                   _probe.Wedge.Length,
                                                                   0,
                                                                   Controller.Document.SubjectPiece,
                                                                   true,
                                                                   true,
                                                                   false);
            var xducerTransform = probeTransform * TransducerFace3DRight.WedgeToTransducerTransform;
            var face = TransducerFace3DRight.TransducerFaceRectLocal();
            face.TransformBy(xducerTransform);
            
            var pts = face.Vertices
                          .Select(v => v.ToEsgPointXY())
                          .ToArray();

            var poly = new esgPolygon(pts);
            poly.ClosePolygon();

            return poly;
        }
        
        // Returns the Position of the Pipe's Center in 3D space
        private DDG.Point3D PipeCenter => new DDG.Point3D(0, 0, -Controller.Document.SubjectPiece.OD / 2);

        #region IProbe3D Implementation

        public bool HasWedge => true;

        public WedgeBase Wedge => _probe.Wedge;
        public IEnumerable<IWedge3D> Wedges3D => new[] { MinozaWedge };

        public IEnumerable<ITransducer3D> Transducers => new[] { Transducer3D };

        // The Transformation to Place anything related to the Probe in World Coordinates
        public DDG.Transformation WorldTransform =>
            Probe3DHelpers.CalcProbeTransform(_probe, _probe.Wedge.Length, 0, Controller.Document.SubjectPiece, false, false, false);

        public ProbeBase Probe => _probe;
        
        // Returns the 3D Centerline Plane for Things attached to the Probe (Wedges, other Tools, etc.)
        public DDG.Plane CenterPlane => new DDG.Plane(DDG.Point3D.Origin, DDG.Vector3D.AxisY).Transformed(WorldTransform);

        // Returns the Center of the Probe in 3D Space in Center Line Coordinates
        // DefaultFrontCenterCoordinates needed for Transmit/Receive Separation element
        // Normal = The Normal to the Contact Surface
        // RayAxis = The Vector in the plane that represents the radius, Positive in the direction of the Y-Axis,
        // AxisY = The angle we throw/deflect in.

        public CoordinateFrame DefaultFrontCenterCoordinates => new CoordinateFrame(DDG.Point3D.Origin,
                                                                                    DDG.Vector3D.AxisX,
                                                                                    DDG.Vector3D.AxisY)
                                                                .Transformed(WorldTransform);

        /// <summary>
        /// The face argument is ignored, so both faces share the probe's front-centre frame.
        /// </summary>
        public CoordinateFrame GetFrontCenterCoordinates(ITransducerFace3D face) => DefaultFrontCenterCoordinates;
        /// <summary>
        /// The shift of -FrontY along Z is applied after the frame is already in world coordinates.
        /// </summary>
        public CoordinateFrame GetFrontCenterCoordinatesNoY(ITransducerFace3D face) =>
            DefaultFrontCenterCoordinates.Transformed(new DDG.Translation(0, 0, -_probe.FrontY));


        /// <summary>
        /// Enumerates the single transducer's faces, which gives the right face and then the left.
        /// </summary>
        public IEnumerable<ITransducerFace3D> AllFaces => Transducers.SelectMany(tr => tr.Faces);

        /// <summary>
        /// The probe adds no ray-traceable surfaces of its own; the wedge bottom is reached through
        /// the wedge object.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IRayTraceable> RayTracable => Enumerable.Empty<IRayTraceable>();

        #endregion IProbe3D Implementation

        /// <summary>
        /// Maps a face index to its wedge transform and side: 0 gives right, 1 gives left, and any
        /// other index throws.
        /// </summary>
        public PAFlatTransducerFace3D.TransducerTransform GetWedgeToTransducer(int transducerIndex)
        {
            if (transducerIndex == 0)
                return new PAFlatTransducerFace3D.TransducerTransform()
                {
                    Transform = MinozaWedge.WedgeToRightTransducerTransform,
                    Alignment = PAFlatTransducerFace3D.TransducerAlignment.Right
                };
            else if (transducerIndex == 1)
                return new PAFlatTransducerFace3D.TransducerTransform()
                {
                    Transform = MinozaWedge.WedgeToLeftTransducerTransform,
                    Alignment = PAFlatTransducerFace3D.TransducerAlignment.Left
                };
            else
                throw new ArgumentException();
        }

        // Returns the Scene3D Items for this Render as a Dictionary.
        // Mostly for Export and Bitmap generation.
        public IDictionary<DDE.Entity, esgGraphic> GetEntities(SceneBuilder3D builder)
        {
            // Transducer entities are added first and wedge entities after, so if both use the
            // same entity key, the wedge's value overwrites.
            var ents = new System.Collections.Generic.Dictionary<DDE.Entity, esgGraphic>();

            foreach (var tr in this.Transducers)
                foreach (var kvp in tr.GetEntities(builder))
                    ents[kvp.Key] = kvp.Value;

            // The wedge stores null as the graphic for each of its entities.
            foreach (var kvp in MinozaWedge.GetDrawEntities(builder))
                ents[kvp.Key] = kvp.Value;

            return ents;
        }
    }
}
