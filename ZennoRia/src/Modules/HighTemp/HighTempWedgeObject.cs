/*
 * Models a probe wedge whose sound velocities (shear and compression grids, handed to the base
 * class) and temperatures vary over its area. The constructor turns the temperature grid into a
 * 300 by 300 greyscale bitmap and an overlay graphic parented to the probe; HeatImageObj wraps
 * that graphic in the probe's back-bottom transform each time it is read. Outline and transducer
 * geometry come from the probe and are mapped with the inverse of that transform. The validity
 * checks and BeamSegmentFindsProbeHighTemp use them to decide whether a traced beam ends on the
 * transducer or the wedge bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using TelmeTra;
using MiraRa;
using static MiraRa.esgMath;

namespace ZennoRia.Modules.HighTemp
{
    public class HighTempWedgeObject : ZennoRia.Modules.HighTemp.HighTempObject
    {
        /// <summary>
        /// Clone is a memberwise copy, which stands apart from the original here because the fields
        /// are a string and doubles.
        /// </summary>
        public class HighTempWedgeObjectProperties
        {
            public string WedgePartNo;
            public double AirTemperature;
            public double PieceTemperature;

            public HighTempWedgeObjectProperties Clone()
            {
                var res = base.MemberwiseClone();
                return (HighTempWedgeObjectProperties)res;
            }
        }

        HighTempWedgeObjectProperties _highTempProperties;
        Bitmap _heatImage;
        /// <summary>
        /// Source of the wedge geometry, transducer line and transform matrices used throughout,
        /// and the parent of the overlay graphic.
        /// </summary>
        protected PA.PAProbe _probe;
        MiraRa.Utilities.InterpolationGrid _temperatures;

        public MiraRa.Utilities.InterpolationGrid Temperatures
        {
            get => _temperatures;
        }

        public HighTempWedgeObjectProperties HighTempProperties { get => _highTempProperties; }
        public Bitmap HeatImage { get => _heatImage; }
        Matrix2 _heatImageTrans;

        public MiraRa.esgGraphic HeatImageObj
        {
            get
            {
                // If the palette's changed flag is set, the stored grid graphic is told its image
                // changed before a new wrapper is built, and the flag is then cleared, so a
                // palette change is applied once rather than on every read.
                if (TemperaturePaletteService.changed)
                    _gridImg.ImageChanged();
                var newObj = new InterpolationGridGraphic(_gridImg);
                TemperaturePaletteService.changed = false;
                // A new graphic is returned on every read, placed with the probe's current
                // back-bottom transform.
                newObj.SetBackBottomTransform(_probe.GetBackBottomTransformMatrix());
                return newObj;
            }
        }
        InterpolationGridGraphic _gridImg;
        esgPoint _gridImgStartPoint;

        public bool useForBackTrace = false;
        public HighTempWedgeObject(
            PA.PAProbe probe, 
            MiraRa.Utilities.InterpolationGrid shearVelocities, 
            MiraRa.Utilities.InterpolationGrid compressVelocities, 
            MiraRa.Utilities.InterpolationGrid temperatures, 
            HighTempWedgeObjectProperties highTempProperties
            ) : base(shearVelocities, compressVelocities)
        {
            _probe = probe;
            _highTempProperties = highTempProperties;
            _temperatures = temperatures;
            // Values in 0..1 become opaque grey; e.g. 0.5 gives lum (int)127.5 = 127.
            _heatImage = _temperatures.BuildImage0To1Range(300, 300, x =>
            {
                var lum = (int)(255.0 * x);
                return Color.FromArgb(255, lum, lum, lum);
            }, out _heatImageTrans);
            
            // e.g. x = 1 gives lum 255, alpha 127 and 85 for each colour channel.
            Func<double, Color> getColor = x =>
            {
                var lum = (int)(x * 255);
                return Color.FromArgb(lum / 2, lum / 3, lum / 3, lum / 3);
            };
            _gridImg = new InterpolationGridGraphic(_temperatures,
                valueToColor: x => TemperaturePaletteService.ValueColorAlpha(30, (float)x),
                backWidth: 300, backHeight: 300, includeBackside: false, saturating: false);
            // The saturating getColor version is only built when no graphic was built just above.
            _gridImg = _gridImg ?? new InterpolationGridGraphic(_temperatures, 
                getColor, backWidth: 300, backHeight: 300, saturating: true, includeBackside: false);
            // Parented to the probe; its bottom-left corner is recorded and its height is set to
            // the temperature grid's bounds height.
            _gridImg.Parent = probe;
            _gridImgStartPoint = _gridImg.BottomLeft;
            _gridImg._Height = temperatures.Bounds.Height;
        }

        public override esgPolygon GetOutline()
        {
            return GetOutline(null);
        }

        /// <summary>
        /// A caller that already holds the inverse matrix can pass it to skip recomputing it; null
        /// takes TransMatrixInverse. The outline is the wedge side view without the backside.
        /// </summary>
        public esgPolygon GetOutline(Matrix2 transInverseCache)
        {
            transInverseCache = transInverseCache ?? TransMatrixInverse;
            var res = _probe.Wedge.SideViewOutline(includeBackside: false);
            res.Transform(transInverseCache);
            return res;
        }

        public override Matrix2 TransMatrix
        {
            get
            {
                return _probe.GetBackBottomTransformMatrix();
            }
        }

        public override Matrix2 TransMatrixInverse
        {
            get
            {
                return _probe.GetBackBottomTransformMatrixInverse();
            }
        }

        /// <summary>
        /// Returns true only when the ray from the segment start hits geometry, the probe is this
        /// object's own probe, the refracted exit line crosses the transducer face and the exit
        /// point lies on the transducer. On any false return node is null and the ref outputs keep
        /// the caller's values, while ptIntersect holds whatever the last check wrote.
        /// </summary>
        public bool BeamSegmentFindsProbeHighTemp(
            esgRayTrace rayTracer,
            double incomingVelocity,
            UTObjects.ProbeBase probe,
            esgLine segment,
            esgLine wedgeBottom,
            esgPolygon wedgeDamper,
            ref double catchAngle,
            ref esgPoint catchTransducerPoint,
            ref esgPoint pieceExitPoint,
            out esgPoint ptIntersect,
            out MiraRa.BeamNode node,
            esgLine overrideTransducerFace = null,
            IEnumerable<esgGraphic> graphicsToIgnore = null)
        {
            node = null;
            graphicsToIgnore = graphicsToIgnore ?? new List<esgGraphic>();
            if (!rayTracer.LocateClosestIntersectGeometry(
                segment.Start, segment.Angle, out esgLine lineSeg, out esgGraphic reflector, out ptIntersect,
                out esgLine intersectRefLine, out bool touchesEdge, out MiraRa._3D.RayTracing.ISceneSolidObject2D geometryHit, currentGeometry: null))
                    return false;

            // Reference comparison: a different probe instance is rejected even if its geometry
            // matches.
            if (probe != _probe)
                return false;

            // The base line is lengthened by LONG_LINE_LENGTH before use; an override face
            // replaces it without that extension.
            var transducerBaseLine = probe.TransducerBaseLine();
            transducerBaseLine.Extend(LONG_LINE_LENGTH);
            var transducerFaceLine = overrideTransducerFace ?? transducerBaseLine;

            var refract = Refract(segment, incomingVelocity, MiraRa.SoundModes.Compression);
            if (!refract.Success) return false;
            // The exit line is lengthened by 100 before intersecting, and the crossing found
            // replaces the ray tracer's ptIntersect.
            var exitLine = refract.ExitLine;
            exitLine.Extend(100.0);
            if (!exitLine.Intersect(transducerFaceLine, out ptIntersect, OnSegmentExclusive: true)) // the intersection with the line's infinity will NOT be choosen
                return false;
            // Checks the exit point against the transducer baseline as stored, not
            // inverse-transformed, with a 0.5 tolerance.
            if (!IsOnTransducerWorldCoords(refract.ExitPoint))
                return false;

            node = new MiraRa.BeamNode(null, MiraRa._3D.BeamNodeDescriptor.RefractComp, refract.ExitPoint);
            node.Geometry = _probe.Wedge;
            node.Reflector = reflector;
            node.IntersectRefLine = intersectRefLine;
            node.AngleIntersect = intersectRefLine.RelativeAngle(refract.ExitLine);
            node.StartPoint = refract.StartPoint;
            node.Length = refract.PathLength;
            node.TravelTimeIfNotStraightLine = (float)refract.TravelTime;
            // Mean velocity over the curved path; e.g. length 20 over time 4 gives 5.
            node.Velocity = (float)(node.Length / node.TravelTimeIfNotStraightLine);
            node.IncomingBeamEndWorldAngle = refract.ExitAngle;
            node.IncomingBeamEndVelocity = refract.ExitVelocity;
            node.IncomingBeamStartWorldAngle = refract.StartAngle;
            node.IncomingBeamStartVelocity = refract.StartVelocity;
            node.IncomingBeamIsStraightLine = false;
            node.NonStraightTravelPath = refract.ToTravelPath(rayTracer.options.Z);


            // Outputs are written only after every check has passed; pieceExitPoint is the start
            // of the geometry line the ray tracer hit.
            catchTransducerPoint = ptIntersect;
            pieceExitPoint = lineSeg.Start;
            catchAngle = segment.Angle;
            // Angles above 90 drop by 90 until they are at most 90, e.g. 200 gives 110 then 20;
            // angles up to 90 are mirrored as 90 minus the angle, e.g. 30 gives 60.
            if (catchAngle > 90.0)
            {
                while (catchAngle > 90.0)
                    catchAngle = catchAngle - 90.0;
            }
            else
            {
                catchAngle = 90.0 - catchAngle;
            }

            return true;
        }

        /// <summary>
        /// Transducer baseline mapped by the inverse transform, the frame used by
        /// IsOnTransducerOrBase, unlike IsOnTransducerWorldCoords, which uses the baseline as
        /// stored.
        /// </summary>
        private esgLine TransducerBaseline(Matrix2 transInverseCache = null)
        {
            transInverseCache = transInverseCache ?? TransMatrixInverse;
            var res = _probe.Transducer.TransducerBaseline();
            res.Transform(transInverseCache);
            return res;
        }

        /// <summary>
        /// Line from the wedge's back-bottom centre point to its front-bottom centre point, mapped
        /// by the inverse transform.
        /// </summary>
        private esgLine WedgeBottom(Matrix2 transInverseCache = null)
        {
            transInverseCache = transInverseCache ?? TransMatrixInverse;
            var res = new esgLine(_probe.Wedge.CenterPointBackBottom, _probe.Wedge.CenterPointFrontBottom);
            res.Transform(transInverseCache);
            return res;
        }
        

        public bool IsOnTransducerWorldCoords(esgPoint point)
        {
            var transducerLine = _probe.Transducer.TransducerBaseline();
            if (transducerLine.OnLine(ref point, 0.5))
                return true;

            return false;
        }

        /// <summary>
        /// A point passes if it is within 0.10 of the wedge bottom segment or within 0.5 of the
        /// transducer line; both are built with the same inverse matrix, computed once here when
        /// none is passed.
        /// </summary>
        public bool IsOnTransducerOrBase(esgPoint point, Matrix2 transInverseCache = null)
        {
            transInverseCache = transInverseCache ?? TransMatrixInverse;

            var wedBottom = WedgeBottom(transInverseCache);
            if (wedBottom.OnSegment(ref point, 0.10f))
                return true;

            var tdcrline = TransducerBaseline(transInverseCache);
            if (tdcrline.OnLine(ref point, 0.5f))
                return true;

            return false;
        }

        /// <summary>
        /// A refraction point is accepted by position alone, using the wedge bottom and transducer
        /// test.
        /// </summary>
        public override bool IsValidRefractPoint(esgLine incomingBeam, esgPoint point)
        {
            return IsOnTransducerOrBase(point);
        }

        public override bool IsValidResult(HighTempTraceResult result)
        {
            if (!result.Success)
                return false;

            // The inverse is computed once and shared by the outline and the transducer test. A
            // result must have succeeded, end within 0.10 of the wedge outline and end on the
            // transducer or wedge bottom.
            var transInv = TransMatrixInverse;
            var wedgeOutline = GetOutline(transInv);

            if (!wedgeOutline.IsPointOnPolygonOutline(result.ExitPoint, 0.10))
                return false;

            if (!IsOnTransducerOrBase(result.ExitPoint, transInv))
                return false;

            return true;
        }

        protected override esgGraphic myGraphic()
        {
            return _probe.Wedge;
        }

        /// <summary>
        /// Passes the same velocity and temperature grid instances to the new object, whose
        /// constructor rebuilds the images for the new probe; the properties are cloned and
        /// useForBackTrace is carried over.
        /// </summary>
        public HighTempWedgeObject CloneForNewProbe(PA.PAProbe probe)
        {
            var newObj = new HighTempWedgeObject(probe, this.VelocitiesShear, this.VelocitiesComp, this.Temperatures, this.HighTempProperties.Clone());
            newObj.useForBackTrace = this.useForBackTrace;
            return newObj;
        }

    }

}
