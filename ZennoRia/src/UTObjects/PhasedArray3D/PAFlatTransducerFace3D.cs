/*
 * Models a flat phased-array transducer face in 3D. Element positions, beam rays, hit tests and
 * drawing entities all start in a local frame and are carried to world space by one chain of
 * transformations. In that local frame element (0,0) sits at the origin, axis 1 runs along X at
 * ElementPitch, axis 2 runs along Y at Axis2ElementPitch, and the face normal points along -Z. The
 * chain is the probe's world transform times a wedge transform; the wedge transform is built from
 * the placement delegate, its Left/Right alignment and, for a reversed transducer, a half-turn
 * about the face centre. Frozen() copies that chain into a new instance, so later moves of the
 * probe or delegate no longer affect it, and channel numbering for labels comes from the
 * transducer's channel mappings.
 */
using ZennoRia.PA;
using ZennoRia.UTObjects.Base3D;
using MiraRa;
using MiraRa._3D;
using SYTAREX.Services;
using SYTAREX.Services.Extensions;
using MathUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ZennoRia.UTObjects.PhasedArray3D
{
    public class PAFlatTransducerFace3D : IPATransducerFace3D
    {
        /// <summary>
        /// Default tolerance, in the same length units as the pitches, for on-face tests and for
        /// accepting a line hit. IsUVPointOnTransducerFace2D shrinks the face by it rather than
        /// growing it.
        /// </summary>
        public const double TOL = 0.01;

        /// <summary>
        /// Pairs a placement transformation with the alignment that decides how CalcWedgeTransform
        /// offsets the face along axis 2.
        /// </summary>
        public class TransducerTransform
        {
            public devDept.Geometry.Transformation Transform;
            public PAFlatTransducerFace3D.TransducerAlignment Alignment;

            /// <summary>
            /// Copies the Transformation through its own Clone, so a frozen snapshot does not share
            /// a matrix that the placement source might later change. The alignment is an enum and
            /// copies by value.
            /// </summary>
            public TransducerTransform Clone()
            {
                TransducerTransform result = new TransducerTransform();
                result.Alignment = Alignment;
                result.Transform = Transform.Clone() as devDept.Geometry.Transformation;
                return result;
            }
        }

        string _transducerFaceID;
        IPATransducer3D _transducer3D;
        /// <summary>
        /// Invoked on every unfrozen access to a transform, so the face follows its placement live.
        /// Frozen instances keep the delegate but read stored snapshots for the transform
        /// properties.
        /// </summary>
        Func<TransducerTransform> _getTransducerTransform;

        public enum TransducerAlignment
        {
            Left,
            Right,
            Center
        }

        IWedge3D _wedge;

        /// <summary>
        /// Set only inside Frozen() on a new instance. When true, every transform accessor below
        /// reads the matching _frozen* field instead of recomputing.
        /// </summary>
        bool _frozen;
        private TransducerTransform _frozenTransducerFaceTransform;
        private devDept.Geometry.Transformation _frozenWedgeToTransducerTransform;
        private devDept.Geometry.Transformation _frozenWorldToTransducerTransform;
        private devDept.Geometry.Transformation _frozenWorldToTransducerTransformInverse;
        private devDept.Geometry.Transformation _frozenCalcWedgeTransformTrue;
        private devDept.Geometry.Transformation _frozenCalcWedgeTransformFalse;

        public IProbe3D Probe3D => _transducer.Probe.Probe3D;
        /// <summary>
        /// Gates the element boxes and channel labels in GetEntities.
        /// </summary>
        bool _drawChannelNumbers = true;
        public PAFlatTransducerFace3D(IPATransducer3D transducer, Func<TransducerTransform> getTransducerTransform, string friendlyName, IWedge3D wedge)
        {
            _wedge = wedge;
            _transducer3D = transducer;
            _getTransducerTransform = getTransducerTransform;
            _transducerFaceID = friendlyName;
        }

        /// <summary>
        /// With a single row along axis 2 the pitch has no meaning, so the passive width becomes
        /// the face's size across axis 2.
        /// </summary>
        float LocalAxis2ElementSize => _transducer.Axis2TotalElements > 1 ? _transducer.Axis2ElementPitch : _transducer.ElementPassiveWidth;
        /// <summary>
        /// Midpoint of the face extents, used as the pivot for the reversal half-turn. Example: 16
        /// elements at pitch 0.6 give X extents -0.3..9.3 and a centre of 4.5, midway between
        /// element centres 0 and 9.0, so the half-turn maps element 0 onto element 15's spot.
        /// </summary>
        devDept.Geometry.Point3D CenterPointLocal => new devDept.Geometry.Point3D((xMaxLocal + xMinLocal) / 2, (yMaxLocal + yMinLocal) / 2, 0);
        /// <summary>
        /// Fractional index of the middle element: 16 elements give 7.5, and a single element gives
        /// 0.
        /// </summary>
        private double Axis1MiddleElementIndex => this.Axis1NumElements > 1 ? (this.Axis1NumElements - 1) / 2.0 : 0;
        private double Axis2MiddleElementIndex => this.Axis2NumElements > 1 ? (this.Axis2NumElements - 1) / 2.0 : 0;

        /// <summary>
        /// Extents reach half a pitch beyond the outer element centres, so with element 0 at the
        /// origin the face spans -pitch/2 to (N - 1/2)·pitch along X. The Y extents follow the same
        /// rule using LocalAxis2ElementSize.
        /// </summary>
        double xMinLocal => -_transducer.ElementPitch / 2f;
        double xMaxLocal => xMinLocal + LocalAxis1FaceLength;
        double yMinLocal => -LocalAxis2ElementSize / 2f;
        double yMaxLocal => yMinLocal + LocalAxis2FaceLength;

        /// <summary>
        /// Number of elements times pitch, so 16 elements at 0.6 give a face 9.6 long, one pitch
        /// more than the centre-to-centre span.
        /// </summary>
        float LocalAxis1FaceLength => _transducer.TotalElements * _transducer.ElementPitch;
        float LocalAxis2FaceLength => _transducer.Axis2TotalElements * LocalAxis2ElementSize;

        /// <summary>
        /// Distance from the first to the last element centre; fractional indices are scaled into
        /// this span. It is zero for a single element.
        /// </summary>
        float LocalAxis1LastElementDistance => (_transducer.TotalElements - 1) * _transducer.ElementPitch;
        float LocalAxis2LastElementDistance => (_transducer.Axis2TotalElements - 1) * _transducer.Axis2ElementPitch;

        devDept.Geometry.Point3D LocalFirstElementPoint => devDept.Geometry.Point3D.Origin;
        devDept.Geometry.Point3D LocalLastElementPointAxis1 => new devDept.Geometry.Point3D(LocalAxis1LastElementDistance, 0, 0);
        devDept.Geometry.Point3D LocalLastElementPointAxis2 => new devDept.Geometry.Point3D(0, LocalAxis2LastElementDistance, 0);
        /// <summary>
        /// The face radiates along local -Z; the drawing code builds labels and boxes along the
        /// reversed (+Z) ray.
        /// </summary>
        devDept.Geometry.Vector3D LocalTransducerFaceNormal => new devDept.Geometry.Vector3D(0, 0, -1);

        public string TransducerFaceIdentifier => _transducerFaceID;

        #region interface

        private ZennoRia.PA.PATransducer _transducer => _transducer3D.PATransducer;
        public IProbe3D Probe => _transducer.Probe.Probe3D;
        public TransducerBase SourceTransducer => _transducer;
        /// <summary>
        /// World directions of the local X and Y axes, each normalized after the face transform is
        /// applied.
        /// </summary>
        public devDept.Geometry.Vector3D TransducerAxis1 => MathUtils.DevDeptStuff.Normalized(MathUtils.DevDeptStuff.Transformed(devDept.Geometry.Vector3D.AxisX, WorldToTransducerTransform));
        public devDept.Geometry.Vector3D TransducerAxis2 => MathUtils.DevDeptStuff.Normalized(MathUtils.DevDeptStuff.Transformed(devDept.Geometry.Vector3D.AxisY, WorldToTransducerTransform));

        /// <summary>
        /// Builds a new instance sharing the transducer, delegate, name and wedge, then stores the
        /// current transforms and the inverse of the world transform. Both CalcWedgeTransform
        /// variants are kept because GetElementCoordinateFrame needs the one without the reversal.
        /// Freezing an already frozen face copies its snapshots through the clone-returning
        /// accessors.
        /// </summary>
        public ITransducerFace3D Frozen()
        {
            PAFlatTransducerFace3D frozen = new PAFlatTransducerFace3D(_transducer3D, _getTransducerTransform, _transducerFaceID, _wedge);
            frozen._frozen = true;
            frozen._frozenTransducerFaceTransform = TransducerFaceTransform();
            frozen._frozenWedgeToTransducerTransform = WedgeToTransducerTransform;
            frozen._frozenWorldToTransducerTransform = WorldToTransducerTransform;
            frozen._frozenWorldToTransducerTransformInverse = MathUtils.DevDeptStuff.Inverse(frozen._frozenWorldToTransducerTransform);
            frozen._frozenCalcWedgeTransformTrue = this.CalcWedgeTransform(true);
            frozen._frozenCalcWedgeTransformFalse = this.CalcWedgeTransform(false);
            return frozen;
        }
        /// <summary>
        /// Public accessors hand out clones when frozen, so a caller that modifies the result
        /// cannot alter the snapshot. Unfrozen, each call recomputes from the delegate and the
        /// probe.
        /// </summary>
        public PAFlatTransducerFace3D.TransducerTransform TransducerFaceTransform() => _frozen ? _frozenTransducerFaceTransform.Clone() : _getTransducerTransform();
        public devDept.Geometry.Transformation WedgeToTransducerTransform => _frozen ? _frozenWedgeToTransducerTransform.Clone() as devDept.Geometry.Transformation : CalcWedgeTransform(false);
        /// <summary>
        /// The rightmost factor acts first on a point, so local face coordinates pass through the
        /// wedge transform and then the probe world transform. The result maps local face points to
        /// world points, and the inverse maps world points back.
        /// </summary>
        public devDept.Geometry.Transformation WorldToTransducerTransform => _frozen ? _frozenWorldToTransducerTransform.Clone() as devDept.Geometry.Transformation : Probe3D.WorldTransform * WedgeToTransducerTransform;
        public devDept.Geometry.Transformation WorldToTransducerTransformInverse => _frozen ? _frozenWorldToTransducerTransformInverse.Clone() as devDept.Geometry.Transformation : MathUtils.DevDeptStuff.Inverse(WorldToTransducerTransform);

        /// <summary>
        /// Private variants return the stored snapshot itself without cloning. They serve internal
        /// reads that only use the matrix, so code in this class must not modify what they return.
        /// </summary>
        private PAFlatTransducerFace3D.TransducerTransform MyTransducerFaceTransform() => _frozen ? _frozenTransducerFaceTransform : _getTransducerTransform();
        private devDept.Geometry.Transformation MyWedgeToTransducerTransform => _frozen ? _frozenWedgeToTransducerTransform : CalcWedgeTransform(false);
        private devDept.Geometry.Transformation MyWorldToTransducerTransform => _frozen ? _frozenWorldToTransducerTransform : Probe3D.WorldTransform * WedgeToTransducerTransform;
        private devDept.Geometry.Transformation MyWorldToTransducerTransformInverse => _frozen ? _frozenWorldToTransducerTransformInverse : MathUtils.DevDeptStuff.Inverse(WorldToTransducerTransform);

        /// <summary>
        /// Builds the wedge-to-face transform; the rightmost factor acts first. First comes the
        /// optional half-turn about CenterPointLocal, then, for Left alignment, a shift of
        /// -(Axis2TotalElements-1)·Axis2ElementPitch along Y, then the delegate's transform.
        /// Example: 8 rows at pitch 0.5 shift the face by -3.5, so its last row lands where a
        /// Right-aligned face has row 0. Passing true skips the half-turn even for a reversed
        /// transducer. Center alignment raises NotImplementedException.
        /// </summary>
        private devDept.Geometry.Transformation CalcWedgeTransform(bool ignoreTransducerReversed)
        {
            // A frozen face returns a clone of the stored variant that matches the flag.
            if (_frozen)
            {
                return ignoreTransducerReversed ? _frozenCalcWedgeTransformTrue.Clone() as devDept.Geometry.Transformation : _frozenCalcWedgeTransformFalse.Clone() as devDept.Geometry.Transformation;
            }

            devDept.Geometry.Rotation augular0;
            if (_transducer.TransducerReversed && !ignoreTransducerReversed)
            {
                augular0 = new devDept.Geometry.Rotation(Math.PI, devDept.Geometry.Vector3D.AxisZ, CenterPointLocal);
            }else
            {
                // A zero-angle rotation acts as the identity, so both alignment branches below can
                // multiply by it unchanged.
                augular0 = new devDept.Geometry.Rotation(0, devDept.Geometry.Vector3D.AxisZ);
            }

            TransducerTransform mtrans = _getTransducerTransform();
            if (mtrans.Alignment == TransducerAlignment.Right)
            {
                return mtrans.Transform * augular0;
            }else if(mtrans.Alignment == TransducerAlignment.Left)
            {
                return mtrans.Transform
                    * new devDept.Geometry.Translation(0, -_transducer.Axis2ElementPitch * (_transducer.Axis2TotalElements - 1), 0)
                    * augular0;
            }else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Multiplies the fraction of the way from first to last element by that span, which equals
        /// index × pitch. Fractional indices are allowed and not clamped; for example, index 7.5 at
        /// pitch 0.6 gives 4.5. Fewer than two elements give 0.
        /// </summary>
        public double Axis1ElementIndexToU(double axis1ElementIndex) => Axis1NumElements <= 1 ? 0 : axis1ElementIndex / (Axis1NumElements - 1) * LocalAxis1LastElementDistance;
        public double Axis2ElementIndexToV(double axis2ElementIndex) => Axis2NumElements <= 1 ? 0 : axis2ElementIndex / (Axis2NumElements - 1) * LocalAxis2LastElementDistance;
        public UVPoint GetElementUVPoint(double axis1ElementIndex, double axis2ElementIndex) => new UVPoint(Axis1ElementIndexToU(axis1ElementIndex), Axis2ElementIndexToV(axis2ElementIndex));

        public ITransducer3D Transducer3D => _transducer3D;

        public int Axis1NumElements => _transducer.TotalElements;
        public int Axis2NumElements => _transducer.Axis2TotalElements;

        public IEnumerable<int> Axis1ElementIndices => Enumerable.Range(0, Axis1NumElements);
        public IEnumerable<int> Axis2ElementIndices => Enumerable.Range(0, Axis2NumElements);

        /// <summary>
        /// Reads this face's mapping values from the transducer's channel mappings. It then builds
        /// the element-to-channel mapping from the type string, the element counts, the two flip
        /// flags and the start channel. Only Right alignment gives FacePosition.Right; any other
        /// alignment is treated as Left. The alignment is read from the delegate directly, not from
        /// a frozen snapshot.
        /// </summary>
        public TransducerFaceElementMapping GetElementMapping()
        {
            TransducerMappingValues rt = (Transducer3D.Transducer as PATransducer).ChannelMappings.GetMapping(this);
            MinozaTransducerFaceElementMapping.FacePosition facePos = _getTransducerTransform().Alignment == TransducerAlignment.Right ?
                MinozaTransducerFaceElementMapping.FacePosition.Right : MinozaTransducerFaceElementMapping.FacePosition.Left;

            return MinozaTransducerFaceElementMapping.ByTypeString(rt.MappingType, this.Axis1NumElements, this.Axis2NumElements, rt.FlipAxis1, rt.FlipAxis2, facePos, rt.StartChannelIndex);
        }

        /// <summary>
        /// Yields the axis-1 index in the outer loop and the axis-2 index in the inner loop, so a
        /// 2×3 face gives (0,0),(0,1),(0,2),(1,0),(1,1),(1,2).
        /// </summary>
        public IEnumerable<TransducerPositionIndex> AllElementPositions
        {
            get
            {
                for (int axis1 = 0; axis1 < Axis1NumElements; axis1++)
                {
                    for (int axis2 = 0; axis2 < Axis2NumElements; axis2++)
                    {
                        yield return new TransducerPositionIndex(axis1, axis2);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the outline from the origin to (axis-1 length, axis-2 length), then shifts it by
        /// (xMinLocal, -size/2) so it matches the face extents used by the hit tests. The result
        /// stays in local coordinates.
        /// </summary>
        public devDept.Eyeshot.Entities.LinearPath TransducerFaceRectLocal()
        {
            float probeLength = LocalAxis2FaceLength;
            devDept.Eyeshot.Entities.LinearPath drawnSectorEntity = new devDept.Eyeshot.Entities.LinearPath(
                devDept.Geometry.Point3D.Origin,
                new devDept.Geometry.Point3D(0, probeLength, 0),
                new devDept.Geometry.Point3D(LocalAxis1FaceLength, probeLength, 0),
                new devDept.Geometry.Point3D(LocalAxis1FaceLength, 0, 0)
            );
            drawnSectorEntity.TransformBy(new devDept.Geometry.Translation(xMinLocal, -(LocalAxis2ElementSize * 0.5), 0));
            return drawnSectorEntity;
        }

        public devDept.Eyeshot.Entities.Mesh TransducerBoxLocal()
        {
            float probeHeight = _transducer.DrawElementHeight; //height in Z
            float probeLength = LocalAxis2FaceLength;
            // A zero axis-2 length would give a flat box, so a length of 1 is used for drawing.
            // This happens when there are no rows, or one row with zero passive width.
            if (probeLength == 0) probeLength = 1;
            devDept.Eyeshot.Entities.Mesh drawnSectorEntity = devDept.Eyeshot.Entities.Mesh.CreateBox(LocalAxis1FaceLength, probeLength, probeHeight);
            // Same shift as the outline rectangle, moving the box from the origin onto the face
            // extents.
            drawnSectorEntity.TransformBy(new devDept.Geometry.Translation(xMinLocal, -(LocalAxis2ElementSize * 0.5), 0));
            return drawnSectorEntity;
        }

        /// <summary>
        /// The same box as TransducerBoxLocal, returned as its twelve edges in world coordinates.
        /// Unlike TransducerBoxLocal, it keeps a zero axis-2 length as is.
        /// </summary>
        public IEnumerable<devDept.Geometry.Segment3D> SegmentOutline
        {
            get
            {
                float probeHeight = _transducer.DrawElementHeight;
                float probeLength = LocalAxis2FaceLength;

                // The translation acts first, placing the box on the face extents before the world
                // transform.
                devDept.Geometry.Transformation totalTransform = MyWorldToTransducerTransform * new devDept.Geometry.Translation(xMinLocal, -LocalAxis2ElementSize * 0.5, 0);

                return BoxEdges(devDept.Geometry.Point3D.Origin, new devDept.Geometry.Point3D(LocalAxis1FaceLength, probeLength, probeHeight))
                    .Select(s => s.Transformed(totalTransform));
            }
        }


        /// <summary>
        /// Builds a side outline in the local XZ plane (Y = 0): the face length along X by the
        /// drawing height along Z. The outline is shifted to start at xMinLocal, carried to world
        /// and projected to 2D through the subject piece's Project2D. It yields a single closed
        /// polygon.
        /// </summary>
        public IEnumerable<esgGraphic> SideviewXZ()
        {
            float transducerHeight = _transducer.DrawElementHeight;
            devDept.Geometry.Point3D p0 = new devDept.Geometry.Point3D(0, 0, 0);
            devDept.Geometry.Point3D p1 = new devDept.Geometry.Point3D(LocalAxis1FaceLength, 0, 0);
            devDept.Geometry.Point3D p2 = new devDept.Geometry.Point3D(LocalAxis1FaceLength, 0, transducerHeight);
            devDept.Geometry.Point3D p3 = new devDept.Geometry.Point3D(0, 0, transducerHeight);

            devDept.Geometry.Transformation wwTransform = MyWorldToTransducerTransform;
            devDept.Geometry.Transformation totalTransform = wwTransform * new devDept.Geometry.Translation(xMinLocal, 0, 0);

            Project2D project = Controller.Document.SubjectPiece.GetProject2D();
            var xzPoints = (new[]{ p0, p1, p2, p3}).Select(p => project.getesgPoint(MathUtils.DevDeptStuff.Transformed(p, totalTransform))).ToArray();
            esgPolygon pg = new esgPolygon(xzPoints);
            pg.ClosePolygon();
            yield return pg;
        }

        /// <summary>
        /// For each mapped channel, builds a 1-based channel-number label and, when both element
        /// widths are positive, a box for the element; every entry maps to a null graphic. The box
        /// height is the supplied height for that position (0.1 when absent) plus 0.1, so the
        /// default is 0.2. elementHeights may be null.
        /// </summary>
        public Dictionary<devDept.Eyeshot.Entities.Entity, esgGraphic> DrawElements(Color color, Dictionary<TransducerPositionIndex, double> elementHeights = null)
        {
            elementHeights = elementHeights ?? new Dictionary<TransducerPositionIndex, double>();
            Dictionary<devDept.Eyeshot.Entities.Entity, esgGraphic> outputEntities = new Dictionary<devDept.Eyeshot.Entities.Entity, esgGraphic>();
            devDept.Geometry.Transformation xform = MyWorldToTransducerTransform;
            TransducerFaceElementMapping mapping = GetElementMapping();
            // Centres the ElementWidth × ElementPassiveWidth footprint of the box on the origin,
            // so it sits centred on the element point once placed.
            devDept.Geometry.Translation elementCornerTransform = new devDept.Geometry.Translation(-_transducer.ElementWidth / 2, -_transducer.ElementPassiveWidth / 2, 0);

            foreach (int channelIndex in mapping.AllChannelIndices)
            {
                TransducerPositionIndex positionIndex = mapping.ChannelIndexToTransducerIndex(channelIndex);
                ImmutableRay3D ray = GetElementRayLocal(positionIndex.Axis1Index, positionIndex.Axis2Index);
                // The reversed ray points to +Z, away from the radiating side; both the label and
                // the box are built along it.
                ImmutableRay3D rayReversed = ray.Reversed();

                //Draw Text Label
                devDept.Eyeshot.Entities.Text elementLabelText = new devDept.Eyeshot.Entities.Text(
                    MathUtils.DevDeptStuff.ToPlane(rayReversed), ray.Point
                    , (channelIndex + 1).ToString(), _transducer.ElementWidth * 0.4
                    , devDept.Eyeshot.Entities.Text.alignmentType.MiddleCenter);
                // The label is 0.4 of the element width tall, and the quarter-turn about the
                // reversed ray orients it within its plane before the world transform.
                elementLabelText.Rotate(-Math.PI / 2, rayReversed.Direction, ray.Point);
                elementLabelText.TransformBy(xform);
                elementLabelText.Color = Color.White;

                outputEntities[elementLabelText] = null;
                //Draw Element
                if (_transducer.ElementWidth > 0 && _transducer.ElementPassiveWidth > 0)
                {
                    // Example: with no entry for this position the height is 0.1 + 0.1 = 0.2; an
                    // entry of 2.0 gives 2.1.
                    double element_height = elementHeights.GetValueOrDefault(positionIndex, 0.1) + 0.1;

                    devDept.Eyeshot.Entities.Mesh elementTriangles = devDept.Eyeshot.Entities.Mesh.CreateBox(
                        _transducer.ElementWidth,
                        _transducer.ElementPassiveWidth,
                        element_height
                    );

                    // The rightmost factor acts first. The footprint is centred, then aligned to
                    // the reversed ray at the element through AsZAxisTransformation, then carried
                    // to world.
                    devDept.Geometry.Transformation elementTransform = xform * MathUtils.DevDeptStuff.AsZAxisTransformation(rayReversed) * elementCornerTransform;
                    elementTriangles.TransformBy(elementTransform);

                    outputEntities[elementTriangles] = null;
                    elementTriangles.Color = color;
                    elementTriangles.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byLayer;
                }
            }


            return outputEntities;
        }
        /// <summary>
        /// Collects the face box coloured by the transducer. While _drawChannelNumbers is set, it
        /// also adds the blue element boxes and labels from DrawElements and a channel number near
        /// each corner element. Keys are entities and every value is null.
        /// </summary>
        public IDictionary<devDept.Eyeshot.Entities.Entity, esgGraphic> GetEntities(SceneBuilder3D builder)
        {
            Dictionary<devDept.Eyeshot.Entities.Entity, esgGraphic> outputEntities = new Dictionary<devDept.Eyeshot.Entities.Entity, esgGraphic>();

            devDept.Geometry.Transformation wWTransform = MyWorldToTransducerTransform;

            TransducerAlignment TransducerAlignment = _getTransducerTransform().Alignment;

            //Draw general transducer area box
            devDept.Eyeshot.Entities.Mesh drawnFaceBox = TransducerBoxLocal();
            drawnFaceBox.TransformBy(wWTransform);
            _transducer.ApplyColor(drawnFaceBox);
            outputEntities[drawnFaceBox] = null;

            if (_drawChannelNumbers)
            {

                //Draw element triangles
                foreach (var pr in DrawElements(Color.Blue))
                {
                    outputEntities[pr.Key] = pr.Value;
                }


                //Draw corner element numbers
                double labelHeight = 4;
                // Corner label anchors sit half a label height inside the X extents, at mid Y.
                devDept.Geometry.Point3D cornerPoint0 = new devDept.Geometry.Point3D(xMinLocal + labelHeight / 2, (yMaxLocal + yMinLocal) / 2, 0);
                devDept.Geometry.Point3D cornerPoint1 = new devDept.Geometry.Point3D(xMaxLocal - labelHeight / 2, (yMaxLocal + yMinLocal) / 2, 0);

                // Indexed as [axis-1 end, axis-2 end], where 0 is the first element and 1 the
                // last. Entries with axis-2 end 1 translate to the yMinLocal edge and then turn
                // half a turn about the mid-Y anchor. That moves the label to the yMaxLocal edge
                // and turns it around; for example, with yMin -0.25 and yMax 3.75 the mid is 1.75
                // and -0.25 maps to 3.75.
                devDept.Geometry.Transformation[,] cornerTransforms = new devDept.Geometry.Transformation[2, 2];
                cornerTransforms[0, 1] = new devDept.Geometry.Rotation(Math.PI, devDept.Geometry.Vector3D.AxisZ, cornerPoint0)
                        * new devDept.Geometry.Translation(cornerPoint0.X, (double)yMinLocal, labelHeight / 2);
                cornerTransforms[1, 0] = new devDept.Geometry.Translation(cornerPoint1.X, (double)yMinLocal, labelHeight / 2);
                cornerTransforms[0, 0] = new devDept.Geometry.Translation(cornerPoint0.X, (double)yMinLocal, labelHeight / 2);
                cornerTransforms[1, 1] = new devDept.Geometry.Rotation(Math.PI, devDept.Geometry.Vector3D.AxisZ, cornerPoint1)
                        * new devDept.Geometry.Translation(cornerPoint1.X, (double)yMinLocal, labelHeight / 2);

                TransducerFaceElementMapping mapping = GetElementMapping();
                foreach (TransducerPositionIndex index in mapping.CornerPositionIndices)
                {
                    int channelIndex = mapping.TransducerPositionIndexToChannelIndex(index);
                    string labelText = (channelIndex + 1).ToString();
                    // The text is created in the XZ frame at a quarter of labelHeight, then placed
                    // by the corner transform and carried to world.
                    devDept.Eyeshot.Entities.Text labelTextEntity = CoordinateFrame.XZFrame().CreateText_cfXY(labelText, labelHeight / 4, devDept.Eyeshot.Entities.Text.alignmentType.MiddleCenter);
                    // Rounding index/(N-1) maps the first element to 0 and the last to 1; for
                    // example, index 15 of 16 gives 1. An axis with fewer than two elements always
                    // uses 0.
                    int axis1ElementIndex = Axis1NumElements < 2 ? 0 : (int)Math.Round((float)index.Axis1Index / (Axis1NumElements - 1));
                    int axis2ElementIndex = Axis2NumElements < 2 ? 0 : (int)Math.Round((float)index.Axis2Index / (Axis2NumElements - 1));

                    labelTextEntity.TransformBy(cornerTransforms[axis1ElementIndex, axis2ElementIndex]);
                    labelTextEntity.TransformBy(wWTransform);
                    labelTextEntity.Color = Color.FromArgb(150, Color.Black);
                    outputEntities[labelTextEntity] = null;

                }
            }
            return outputEntities;
        }
        #endregion

        /// <summary>
        /// Frame at the middle element of both axes, fractional for even counts, not at element 0.
        /// </summary>
        public CoordinateFrame Element0CoordinateFrame => this.GetElementCoordinateFrame(Axis1MiddleElementIndex);

        public double Frequency => this.Probe.Probe.Transducer.Frequency;

        public double ElementWidth => (this.Probe.Probe as PAProbe).Transducer.ElementWidth;

        public double ElementWidthAxis2 => (this.Probe.Probe as PAProbe).Transducer.ElementPassiveWidth;

        public IWedge3D Wedge => _wedge;

        /// <summary>
        /// Uses the middle of axis 2.
        /// </summary>
        public CoordinateFrame GetElementCoordinateFrame(double axis1ElementIndex) => GetElementCoordinateFrame(axis1ElementIndex, Axis2MiddleElementIndex);

        /// <summary>
        /// Builds a frame with local X and Y axes at the element point. For a reversed transducer
        /// it is carried by the probe world transform times the non-reversed wedge transform, so
        /// the frame skips the half-turn. A frozen face recovers the probe world transform as
        /// stored world times inverse stored wedge, because the stored world transform is probe
        /// world times wedge.
        /// </summary>
        public CoordinateFrame GetElementCoordinateFrame(double axis1ElementIndex, double axis2ElementIndex)
        {
            ImmutableRay3D ray = GetElementRayLocal(axis1ElementIndex, axis2ElementIndex);
            CoordinateFrame unflipped = new CoordinateFrame(ray.Point, devDept.Geometry.Vector3D.AxisX, devDept.Geometry.Vector3D.AxisY);

            return _transducer.TransducerReversed ? unflipped.Transformed((_frozen ? _frozenWorldToTransducerTransform * MathUtils.DevDeptStuff.Inverse(_frozenWedgeToTransducerTransform) : Probe3D.WorldTransform) * CalcWedgeTransform(true))
                : unflipped.Transformed(MyWorldToTransducerTransform);
        }

        public ImmutableRay3D GetElementRayAngled(double elementIndex, double angle) => this.GetElementRayAngled(elementIndex, Axis2MiddleElementIndex, angle);
        /// <summary>
        /// Tilts the element's local ray about local Y through the element point, which swings it
        /// within the XZ plane toward axis 1. The angle passes through Angles.Radians before the
        /// rotation, and the ray is then carried to world.
        /// </summary>
        public ImmutableRay3D GetElementRayAngled(double axis1ElementIndex, double axis2ElementIndex, double angle)
        {
            ImmutableRay3D unrotated = GetElementRayLocal(axis1ElementIndex, axis2ElementIndex);
            devDept.Geometry.Rotation r = new devDept.Geometry.Rotation(MathUtils.Angles.Radians(angle), devDept.Geometry.Vector3D.AxisY, unrotated.Point);
            unrotated = unrotated.Transformed(r);
            unrotated = unrotated.Transformed(MyWorldToTransducerTransform);
            return unrotated;
        }

        /// <summary>
        /// The default element is the middle of both axes.
        /// </summary>
        public ImmutableRay3D GetElementRay() => this.GetElementRay(Axis1MiddleElementIndex, Axis2MiddleElementIndex);
        public ImmutableRay3D GetElementRay(double elementIndex) => this.GetElementRay(elementIndex, Axis2MiddleElementIndex);
        public ImmutableRay3D GetElementRay(double axis1ElementIndex, double axis2ElementIndex)
        {
            ImmutableRay3D unrotated = GetElementRayLocal(axis1ElementIndex, axis2ElementIndex);
            unrotated = unrotated.Transformed(MyWorldToTransducerTransform);
            return unrotated;
        }

        /// <summary>
        /// The element point is the fraction times the last-element distance on each axis, equal to
        /// index × pitch, with Z = 0. The ray points along the face normal (-Z). Indices may be
        /// fractional and are not clamped.
        /// </summary>
        public ImmutableRay3D GetElementRayLocal(double axis1ElementIndex, double axis2ElementIndex, double angle0 = 0)
        {
            var elementAxis1_fraction = ((Axis1NumElements < 2 ? 0 : (axis1ElementIndex / (Axis1NumElements - 1))));
            double localX = elementAxis1_fraction * LocalAxis1LastElementDistance;

            var elementAxis2_fraction = ((Axis2NumElements < 2 ? 0 : (axis2ElementIndex / (Axis2NumElements - 1))));
            double localY = elementAxis2_fraction * LocalAxis2LastElementDistance;

            devDept.Geometry.Point3D pointLocal = new devDept.Geometry.Point3D(localX, localY, 0);
            ImmutableRay3D unrotated = new ImmutableRay3D(pointLocal, LocalTransducerFaceNormal);
            return unrotated;
        }

        /// <summary>
        /// Snapshots the transforms and the face plane once and returns a closure, so many rays can
        /// be tested without recomputing. A face moved after this call is not seen by the closure.
        /// Each ray is taken into local coordinates and intersected with the face plane. The hit is
        /// rejected if outside the face extents at zero tolerance, otherwise carried back to world;
        /// misses return null.
        /// </summary>
        public Func<ImmutableRay3D, devDept.Geometry.Point3D> GetRayIntersectsTransducerFace()
        {
            devDept.Geometry.Transformation Xform = MyWorldToTransducerTransform;
            devDept.Geometry.Transformation invXform = MyWorldToTransducerTransformInverse;
            // Every element ray starts in Z = 0, so element (0,0) is enough to build the face
            // plane.
            devDept.Geometry.Plane transducerPlane = MathUtils.DevDeptStuff.ToPlane(GetElementRayLocal(0, 0));

            return ray =>
            {
                if (!MathUtils.DevDeptStuff.IntersectRay(transducerPlane, ray.Transformed(invXform), out devDept.Geometry.Point3D local, false))
                {
                    return null;
                }

                UVPoint uv = new UVPoint(local.X, local.Y);
                if (!IsUVPointOnTransducerFace2D(uv, 0))
                {
                    return null;
                }

                // TransformBy changes the point in place, turning the local hit into the world
                // hit.
                local.TransformBy(Xform);
                return local;
            };
        }

        /// <summary>
        /// Builds a fresh closure per call, so each single test recomputes the transforms.
        /// </summary>
        public bool RayIntersectsTransducerFace(ImmutableRay3D ray, out devDept.Geometry.Point3D point)
        {
            point = GetRayIntersectsTransducerFace().Invoke(ray);
            if (point == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The point is taken to local coordinates. It must lie within tol of Z = 0 and inside the
        /// face extents shrunk by tol on every side. Example with tol 0.01 and xMinLocal -0.3: x =
        /// -0.295 fails and x = -0.29 passes.
        /// </summary>
        public bool PointIsOnTransducerFace(devDept.Geometry.Point3D point, double tol = TOL)
        {
            devDept.Geometry.Transformation totalTransform = MyWorldToTransducerTransformInverse;
            devDept.Geometry.Point3D localPoint = MathUtils.DevDeptStuff.Transformed(point, totalTransform);
            if (Math.Abs(localPoint.Z) > tol)
            {
                return false;
            }

            UVPoint uvLocal = new UVPoint(localPoint.X, localPoint.Y);
            return IsUVPointOnTransducerFace2D(uvLocal, tol);
        }

        /// <summary>
        /// Bounds are inclusive. A positive tol shrinks the accepted rectangle and a negative one
        /// grows it.
        /// </summary>
        private bool IsUVPointOnTransducerFace2D(UVPoint point, double tol = TOL)
        {
            if (point.X < xMinLocal + tol || point.X > xMaxLocal - tol)
            {
                return false;
            }
            else if (point.Y < yMinLocal + tol || point.Y > yMaxLocal - tol)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The face is flat, so the point is not used; the result is the local -Z normal carried by
        /// the face transform.
        /// </summary>
        public devDept.Geometry.Vector3D GetNormal(devDept.Geometry.Point3D point)
        {
            devDept.Geometry.Vector3D result = MathUtils.DevDeptStuff.Transformed(LocalTransducerFaceNormal, MyWorldToTransducerTransform);
            return result;
        }

        /// <summary>
        /// Handles Line entities only; any other curve type raises NotImplementedException when the
        /// returned function is called, not when it is built. A line is turned into a ray with
        /// ToRay(false) and then ToRay(true). A face hit from either counts only if it lies within
        /// TOL of the line's closest point to it; the first accepted hit is returned, otherwise
        /// null.
        /// </summary>
        public Func<devDept.Eyeshot.Entities.ICurve, devDept.Geometry.Point3D> GetCurveIntersectsTransducerFace()
        {
            var checkIntersect = GetRayIntersectsTransducerFace();
            return curve =>
            {
                if (curve is devDept.Eyeshot.Entities.Line)
                {
                    devDept.Eyeshot.Entities.Line l = curve as devDept.Eyeshot.Entities.Line;
                    devDept.Geometry.Point3D hit = checkIntersect(l.ToRay(false));
                    if (hit != null)
                    {
                        devDept.Geometry.Point3D cip = l.ClosestPointTo(hit);
                        if (cip.DistanceTo(hit) < TOL)
                        {
                            return hit;
                        }
                    }

                    hit = checkIntersect(l.ToRay(true));
                    if (hit != null)
                    {
                        devDept.Geometry.Point3D cip2 = l.ClosestPointTo(hit);
                        if (cip2.DistanceTo(hit) < TOL)
                        {
                            return hit;
                        }
                    }
                    return null;
                }
                else { throw new NotImplementedException(); }
            };
        }

        /// <summary>
        /// Builds a new closure on every call, like RayIntersectsTransducerFace.
        /// </summary>
        public bool CurveIntersectsTransducerFace(devDept.Eyeshot.Entities.ICurve curve, out devDept.Geometry.Point3D point)
        {
            point = GetCurveIntersectsTransducerFace().Invoke(curve);
            if (point == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drops the local Z, so points off the face plane are projected onto it along the normal.
        /// No extents check is made.
        /// </summary>
        public UVPoint UVPointOnFace(devDept.Geometry.Point3D point)
        {
            devDept.Geometry.Point3D localPoint = MathUtils.DevDeptStuff.Transformed(point, MyWorldToTransducerTransformInverse);
            UVPoint result = new UVPoint(localPoint.X, localPoint.Y);
            return result;
        }

        public bool IsInTransducerFaceExtents(UVPoint uv, double tol = TOL)
        {
            return IsUVPointOnTransducerFace2D(uv, tol);
        }

        /// <summary>
        /// Divides local X by the pitch, giving a fractional, unclamped element index; for example,
        /// X = 4.5 at pitch 0.6 gives 7.5.
        /// </summary>
        public double GetElementIndexAxis1(devDept.Geometry.Point3D point)
        {
            devDept.Geometry.Point3D localPoint = MathUtils.DevDeptStuff.Transformed(point, MyWorldToTransducerTransformInverse);
            return localPoint.X / _transducer.ElementPitch;
        }

        /// <summary>
        /// Same as axis 1 but divides by Axis2ElementPitch. As a double division, a zero pitch
        /// yields infinity or NaN rather than an exception.
        /// </summary>
        public double GetElementIndexAxis2(devDept.Geometry.Point3D point)
        {
            devDept.Geometry.Point3D localPoint = MathUtils.DevDeptStuff.Transformed(point, MyWorldToTransducerTransformInverse);
            return localPoint.Y / _transducer.Axis2ElementPitch;
        }

        /// <summary>
        /// Inverse of UVPointOnFace for points on the face plane: the UV pair becomes a local point
        /// and is carried to world.
        /// </summary>
        public devDept.Geometry.Point3D UVPointToPoint(UVPoint point)
        {
            devDept.Geometry.Point3D localPoint = new devDept.Geometry.Point3D(point.X, point.Y);
            return MathUtils.DevDeptStuff.Transformed(localPoint, MyWorldToTransducerTransform);
        }

        public UVPointExtents GetUVPointFaceExtents()
        {
            throw new NotImplementedException();
        }

        public UVPointExtents GetUVPointFaceExtents(UVPoint point)
        {
            throw new NotImplementedException();
        }

        public TransducerPositionIndex ClosestElement(devDept.Geometry.Point3D point) => ClosestElement(UVPointOnFace(point));

        /// <summary>
        /// Scales each coordinate to an element index, equivalent to coordinate / pitch, and rounds
        /// with Math.Round's default to-even rule. Results are not clamped, so points beyond the
        /// face give indices outside the array. Example: X = 4.65 at pitch 0.6 with 16 elements
        /// gives 7.75, so element 8. An axis with one element gives 0.
        /// </summary>
        public TransducerPositionIndex ClosestElement(UVPoint point)
        {
            int axis1_ind = 0;
            int axis2_ind = 0;

            if (Axis1NumElements > 1)
            {
                double closestElementIndex_decimal = point.X / LocalAxis1LastElementDistance * (Axis1NumElements - 1);
                axis1_ind =(int)Math.Round(closestElementIndex_decimal);
            }

            if (Axis2NumElements > 1)
            {
                double closestElementIndex_decimal = point.Y / LocalAxis2LastElementDistance * (Axis2NumElements - 1);
                axis2_ind = (int)Math.Round(closestElementIndex_decimal);
            }

            return new TransducerPositionIndex(axis1_ind, axis2_ind);
        }

        /// <summary>
        /// Returns the edges of an axis-aligned box from boxMin to boxMax. For each of the four
        /// bottom corners in turn it yields the bottom edge to the next corner, the matching top
        /// edge and the vertical edge up from that corner, giving twelve segments. The modulo
        /// closes the bottom loop back to the first corner.
        /// </summary>
        public static IEnumerable<devDept.Geometry.Segment3D> BoxEdges(devDept.Geometry.Point3D boxMin, devDept.Geometry.Point3D boxMax)
        {
            devDept.Geometry.Point3D D = boxMax - boxMin;
            devDept.Geometry.Point3D dx = new devDept.Geometry.Point3D(D.X, 0, 0);
            devDept.Geometry.Point3D dy = new devDept.Geometry.Point3D(0, D.Y, 0);
            devDept.Geometry.Point3D dz = new devDept.Geometry.Point3D(0, 0, D.Z);

            devDept.Geometry.Point3D[] offsets = new[]
                {
                        devDept.Geometry.Point3D.Origin,
                        dx,
                        dx + dy,
                        dy,
                    };

            for (int i = 0; i < offsets.Length; i++)
            {
                devDept.Geometry.Point3D a = boxMin + offsets[i];
                devDept.Geometry.Point3D b = boxMin + offsets[(i + 1) % offsets.Length];
                yield return new devDept.Geometry.Segment3D(a, b);
                yield return new devDept.Geometry.Segment3D(a + dz, b + dz);
                yield return new devDept.Geometry.Segment3D(a, a + dz);
            }
        }
    }
}
