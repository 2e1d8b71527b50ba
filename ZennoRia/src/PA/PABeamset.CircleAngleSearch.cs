/*
 * Holds helpers of `PABeamset` for placing a beam against a circle, plus the boundary line styling
 * of a beam tree. Each angle method defines a local scoring function that rotates a 1000-long line
 * from the origin, finds where it meets the circle, and computes the refraction angle there from
 * the probe and piece velocities. The score is the absolute angular gap between that refraction
 * angle, measured from a reference direction, and the wanted angle. Misses, NaN angles and
 * refraction on the wrong side all score 181.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using MiraRa;
using MiraRa.Utilities;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using MoreLinq;
using Newtonsoft.Json;
using OneOf;
using OneOf.Types;

namespace ZennoRia.PA
{
    public abstract partial class PABeamset : IBeamTreeProviderContext
    {
        private static Angle FindTopAngle(esgPoint esgOrigin, esgCircle esgCirc, MathUtils.Angle desiredRefracted,
            PABeamset __)
        {
            MathUtils.Angle bestRotation = Angle.Degrees0;
            {
                double Func(double deltaFromCenterAngle)
                {

                    // The rotation is measured from 180°, so a delta of 10 gives a line at 190°.
                    Angle rotation = Angle.Degrees180 + Angle.FromDegrees(deltaFromCenterAngle);
                    var esgLine = new esgLine(esgOrigin, esgOrigin.Project(1000, rotation.Degrees, PointTypes.ECI), GeometryCategories.Mechanical);
                    if (esgRayTrace.FindIntersection(esgLine, esgCirc, out var p1, out var reflectedRayLine))
                    {
                        var (refracted, reflected) = esgRayTrace.RefractionAngle2(esgLine, p1, reflectedRayLine, __.Probe.Velocity, __.PieceVelocity);
                        // 181 is above the largest possible absolute deviation of 180 in the ±180
                        // range, so failed rays always score worse than any real hit.
                        if (double.IsNaN(refracted)) return 181;

                        Angle refracted2 = MathUtils.Angle.FromDegrees(refracted);

                        VRay2D ray = new VRay2D(p1.ToVPoint2D(), reflectedRayLine.Start.ToVPoint2D());

                        // The refraction angle is measured from a reference built from the
                        // right-hand normal of the reflected ray, reversed relative to +X.
                        var center = ray.Direction.Right;
                        VVector2D rightTowardCenter = center.ReversedRelativeTo(VVector2D.XHat);
                        var angleFromRightTowardCenter = (refracted2 - rightTowardCenter.Angle);

                        var wantedSign = Math.Sign(desiredRefracted.DegreesPlusMinus180);
                        var newRaySign = Math.Sign(angleFromRightTowardCenter.DegreesPlusMinus180);
                        // A ray bending to the opposite side from the wanted angle is treated as a
                        // failure, even if its magnitude is close.
                        if (wantedSign != newRaySign) return 181;

                        var deviation = angleFromRightTowardCenter - desiredRefracted;
                        // Wrapping to ±180 before taking the absolute value keeps angles near the
                        // wrap point close; e.g. 35° against a wanted 30° scores 5.
                        var result = deviation.DegreesPlusMinus180;
                        var resulta = Math.Abs(result);
                        return resulta;
                    }
                    else
                    {
                        return 181;
                    }
                }
            }

            return bestRotation;
        }

        private static ProgressResult<Angle> FindBottomAngle(esgPoint esgOrigin, esgCircle esgCirc,
            MathUtils.Angle desiredRefracted, PABeamset __)
        {
            MathUtils.Angle bestRotation = Angle.Degrees0;
            {
                double Func(double deltaFromCenterAngle)
                {

                    // Unlike the top search, the delta is used as the rotation directly and the
                    // reference is taken relative to −X.
                    Angle rotation = Angle.FromDegrees(deltaFromCenterAngle);
                    var esgLine = new esgLine(esgOrigin, esgOrigin.Project(1000, rotation.Degrees, PointTypes.ECI), GeometryCategories.Mechanical);
                    if (esgRayTrace.FindIntersection(esgLine, esgCirc, out var p1, out var reflectedRayLine))
                    {
                        var (refracted, reflected) = esgRayTrace.RefractionAngle2(esgLine, p1, reflectedRayLine, __.Probe.Velocity, __.PieceVelocity);
                        if (double.IsNaN(refracted)) return 181;

                        Angle refracted2 = MathUtils.Angle.FromDegrees(refracted);

                        VRay2D ray = new VRay2D(p1.ToVPoint2D(), reflectedRayLine.Start.ToVPoint2D());

                        var center = ray.Direction.Right;
                        VVector2D rightTowardCenter = center.ReversedRelativeTo(-VVector2D.XHat);

                        var angleFromRightTowardCenter = (refracted2 - rightTowardCenter.Angle);

                        var wantedSign = Math.Sign(desiredRefracted.DegreesPlusMinus180);
                        var newRaySign = Math.Sign(angleFromRightTowardCenter.DegreesPlusMinus180);
                        if (wantedSign != newRaySign) return 181;

                        var deviation = angleFromRightTowardCenter - desiredRefracted;
                        var result = deviation.DegreesPlusMinus180;
                        var resulta = Math.Abs(result);
                        return resulta;
                    }
                    else
                    {
                        return 181;
                    }
                }
            }

            return default(ProgressResult<Angle>);
        }

        /// <summary>
        /// Both beam-tree line styles get the same 5-wide round-joined boundary colour; the second
        /// style is also set solid so it draws like the first.
        /// </summary>
        private static void SetUpBoundaryLineStyles(BeamTree bt, Color boundaryColour)
        {
            bt.LineStyle.Width = 5f; bt.LineStyle.LineJoin = LineJoin.Round; bt.LineStyle.Color = boundaryColour;
            bt.LineStyle2.Width = 5f; bt.LineStyle2.LineJoin = LineJoin.Round; bt.LineStyle2.Color = boundaryColour; bt.LineStyle2.DashStyle = DashStyle.Solid;
        }
    }
}
