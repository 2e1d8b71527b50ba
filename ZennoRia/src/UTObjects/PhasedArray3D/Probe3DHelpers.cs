/*
 * Places a probe (phased-array or conventional) in 3D over a pipe or plate, and builds the probe's
 * wedge outline, bottom face and cutting solid. CalcProbeTransform picks a placement from the
 * document's piece mode and the probe's pinning. It then composes that placement with the
 * wedge-local offset from CalcLocalProbeTransform3D. That offset comes from
 * CalcLocalProbeTransform and CalcLocalProbeTransformOD_FromFlatWedgePosition, which rest on the
 * sagitta helper WedgeAODCODCutoutHeight. WedgePoints turns a PAWedge into probe-local corner
 * points, and CalcBottomFace and GetBottomFaceChopGeometry build meshes and solids from those
 * points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using ZennoRia.PA;
using ZennoRia.UTObjects.PhasedArray3D;
using ZennoRia.UTObjects;
using static devDept.Geometry.MathExtensions;
using static MathUtils.DevDeptStuff;
using MathUtils;
using ZennoRia.UTObjects.Base3D;
using Rectangle = System.Drawing.Rectangle;

namespace ZennoRia.UTObjects.PhasedArray3D
{
    public class Probe3DHelpers
    {
        /// <summary>
        /// Returns a single transform that takes probe-local geometry to world space. Products of
        /// Transformation apply the rightmost factor first, so the wedge-local offset always
        /// applies before any placement step. The branch is chosen from
        /// Controller.Document.SubjectPiece rather than the piece argument. The piece argument only
        /// supplies OD for the pivot center3D. forcePlate skips both pipe branches and uses the
        /// flat placement.
        /// </summary>
        public static Transformation CalcProbeTransform(ProbeBase _probe, double wedgeLength, double centerPointXOffset, SubjectPiece piece, bool noTransverseHack = false, bool forcePlate = false, bool flipAroundYZ = false)
        {
            // Pivot on the pipe axis, half the OD below the surface at z = 0, used by both axial
            // branches.
            var center3D = new Point3D(0, 0, -piece.OD / 2f);

            // A mirrored probe (Flip = -1) negates the offset, so an offset of 5 becomes -5.
            centerPointXOffset *= _probe.Flip;

            // Equality binds tighter than ^, so this turns 180 degrees about Z when exactly one of
            // "Flip is -1" and flipAroundYZ holds; when both hold they cancel to 0.
            var flip3D =
                new Rotation(_probe.Flip == -1 ^ flipAroundYZ ? Math.PI : 0, Vector3D.AxisZ);

            var wedgeLocalTransform3D =
                CalcLocalProbeTransform3D(_probe, Controller.Document.SubjectPiece);

            // Circumferential scan: the front position moves the probe along the pipe axis (X),
            // and the side position is an arc length around the pipe.
            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Circumferential && !forcePlate)
            {
                var offsetTransform3D =
                    new Rotation(MathUtils.Angles.Radians(_probe.OffsetAngle), Vector3D.AxisY);

                var sideOffset3D =
                    new Translation(_probe.FrontPositionWithOffset + centerPointXOffset, 0, _probe.FrontY);

                // Despite its name, this holds the outer radius.
                var OD = Controller.Document.SubjectPiece.OD / 2f;
                var circumference = 2 * Math.PI * OD;

                // Arc length to degrees: with OD 200, the radius is 100 and the circumference
                // about 628.3, so a side position of 157.08 gives 90 degrees.
                var rotation = _probe.SidePosition / circumference * 360;

                var rotateTransform3D =
                    new Rotation(MathUtils.Angles.Radians(-rotation), Vector3D.AxisX, new Point3D(0, 0, -OD));

                // Order of steps: wedge offset, then the offset angle about Y, then the flip, then
                // the front/side translation, then wrapping around the pipe about the X axis
                // through the pipe centre.
                var finalTransformation =
                (Transformation)rotateTransform3D *
                (Transformation)sideOffset3D *
                (Transformation)flip3D *
                (Transformation)offsetTransform3D *
                (Transformation)wedgeLocalTransform3D;

                return finalTransformation;
            }
            else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && _probe.IsODPinned && !forcePlate)
            {
                var OD = Controller.Document.SubjectPiece.OD / 2f;

                // With no wedge, the flat transducer face would cut into the curve. It is shifted
                // back by half its length and raised by the sagitta so both ends touch. For R 100
                // and half-length 30, depth = 100 - sqrt(10000 - 900), which is about 4.61.
                if (!_probe.HasWedge)
                {
                    var frontLeft = _probe.TransducerBaseLine().Length / 2;
                    // The same half-length is added to the arc below, so the shift just made is
                    // carried around the pipe.
                    centerPointXOffset += frontLeft;

                    //There is no wedge and we need to skim
                    wedgeLocalTransform3D = (Transformation)new Translation(-frontLeft, 0, _probe.FrontY) * wedgeLocalTransform3D;
                    var depth = OD - Math.Sqrt(OD * OD - frontLeft * frontLeft);
                    wedgeLocalTransform3D =
                        (Transformation)new Translation(0, 0, -depth) * wedgeLocalTransform3D;
                }

                var circumference = 2 * Math.PI * OD;

                var backRight = wedgeLength / 2;

                // Equal to asin(backRight / OD), the tilt that seats the wedge's back end on the
                // curve. For wedgeLength 40 and radius 100 this is asin(0.2), about 11.5 degrees.
                // Math.Acos gives NaN once half the wedge length exceeds the radius.
                var angle = (Math.PI / 2) - Math.Acos(backRight / OD);

                var baseOffsetTransform3D = new Rotation(-angle, Vector3D.AxisY, Point3D.Origin);

                // Arc length to degrees about the pipe axis through center3D, as in the
                // circumferential branch but about Y.
                var rotation = (_probe.FrontPositionWithOffset + centerPointXOffset) / circumference * 360;

                var rotateTransform3D =
                    new Rotation(MathUtils.Angles.Radians(rotation), Vector3D.AxisY, center3D);

                var sideOffset =
                    new Translation(0, _probe.SidePosition, 0);

                // Wedge offset first, then the base tilt, the flip, the rotation around the pipe
                // and, last, the move along the axis.
                var finalTransformation =
                    (Transformation)sideOffset *
                    (Transformation)rotateTransform3D *
                    (Transformation)flip3D *
                    (Transformation)baseOffsetTransform3D *
                    wedgeLocalTransform3D;

                return finalTransformation;
            }
            else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && _probe.IsIDPinned && !forcePlate)
            {
                var ID = Controller.Document.SubjectPiece.ID / 2f;

                if (!_probe.HasWedge)
                {
                    //There is no wedge and we need to skim
                    var frontLeft = _probe.TransducerBaseLine().Length / 2;
                    // Subtracted here because the arc below is measured with the opposite sign
                    // from the outer-surface branch.
                    centerPointXOffset -= frontLeft;
                    wedgeLocalTransform3D = (Transformation)new Translation(-frontLeft, 0, _probe.FrontY) * wedgeLocalTransform3D;
                    // Same sagitta as the outer case, using the inner radius. The offset is
                    // applied upward because the probe is flipped afterwards.
                    var depth = ID - Math.Sqrt(ID * ID - frontLeft * frontLeft);
                    wedgeLocalTransform3D =
                        (Transformation)new Translation(0, 0, depth) * wedgeLocalTransform3D;
                }

                var circumference = 2 * Math.PI * ID;

                // A half-turn about Y points the probe's face the other way, so it sits against
                // the bore.
                var flip = new Rotation(Math.PI, Vector3D.AxisY);
                var thickness = new Translation(0, 0, -Controller.Document.SubjectPiece.Thickness);
                // Equals -asin(wedgeLength / 2 / ID), the opposite sign of the outer-surface tilt,
                // because the wedge sits on a concave surface.
                var wedgeBaseAngle = -(Math.PI / 2) + Math.Acos(wedgeLength / 2 / ID);

                var baseOffsetTransform3D = new Rotation(-wedgeBaseAngle, Vector3D.AxisY, Point3D.Origin);

                var sideOffset =
                    new Translation(0, _probe.SidePosition, 0);

                // The offset is subtracted instead of added, to match the mirrored orientation
                // inside the bore.
                var rotation = (_probe.FrontPositionWithOffset - centerPointXOffset) / circumference * 360;

                var rotateTransform3D =
                    new Rotation(MathUtils.Angles.Radians(rotation), Vector3D.AxisY, center3D);

                var finalTransformation =
                    (Transformation)sideOffset *
                    (Transformation)rotateTransform3D *
                    (Transformation)flip3D *
                    (Transformation)thickness *
                    (Transformation)baseOffsetTransform3D *
                    (Transformation)flip *
                    wedgeLocalTransform3D;

                return finalTransformation;
            }
            else
            {
                // Plate placement, also used for axial pieces with neither pin, and for any piece
                // when forcePlate is set.
                var offsetTransform3D =
                    new Rotation(MathUtils.Angles.Radians(_probe.OffsetAngle), Vector3D.AxisY);

                var indexPoint3D =
                    new Translation(_probe.FrontPositionWithOffset + centerPointXOffset, 0, 0);

                var sideOffset3D =
                    new Translation(0, _probe.SidePosition, _probe.FrontY);

                var wedgeOffsetTransform3D = new Rotation(MathUtils.Angles.Radians(_probe.WedgeFrontAngle), Vector3D.AxisZ);
                // Rotates the whole probe about a vertical axis through (IndexOffset, 0, 0)
                // instead of through the probe origin.
                var transverseWedgeRotation3D = new Rotation(MathUtils.Angles.Radians(_probe.TransverseAngle), Vector3D.AxisZ,
                    new Point3D(Controller.Document.SubjectPiece.IndexOffset, 0, 0));
                // Zeroing both Z rotations leaves a probe aligned with the scan axes, still
                // carrying its offset angle and flip.
                if (noTransverseHack)
                {
                    wedgeOffsetTransform3D = new Rotation(0, Vector3D.AxisZ);
                    transverseWedgeRotation3D = new Rotation(0, Vector3D.AxisZ);
                }

                var finalTransformation =
                    (Transformation)sideOffset3D *
                    (Transformation)transverseWedgeRotation3D *
                    (Transformation)indexPoint3D *
                    (Transformation)wedgeOffsetTransform3D *
                    (Transformation)flip3D *
                    (Transformation)offsetTransform3D *
                    wedgeLocalTransform3D;

                return finalTransformation;
            }
        }

        /// <summary>
        /// Public mutable statics shared by every caller.
        /// </summary>
        public static ProbeAODCODModes DefaultAODProbeMode = ProbeAODCODModes.Extend;
        public static ProbeAODCODModes DefaultCODProbeMode = ProbeAODCODModes.Extend;

        /// <summary>
        /// Full angle that the wedge base subtends on its own curvature circle: 2·asin(half chord /
        /// R). The chord is the width for AOD and the length for COD. For width 30 and radius 50
        /// this gives 2·asin(0.3), about 0.609 rad. A zero radius is replaced by 1e6, giving an
        /// almost zero angle. A half chord larger than the radius gives NaN.
        /// </summary>
        private static double WedgeBaseRadians(PAWedge wedge)
        {
            if (wedge.BottomFaceShape == "AOD")
            {
                double radius = wedge.Radius > 0 ? wedge.Radius : LargeRadiusWhenRadiusIsZero;
                float wedgeChord = wedge.Width / 2;
                return (Math.Asin(wedgeChord / (double)radius)) * 2;
            }
            else if (wedge.BottomFaceShape == "COD")
            {
                double radius = wedge.Radius > 0 ? wedge.Radius : LargeRadiusWhenRadiusIsZero;
                float wedgeChord = wedge.Length / 2;
                return (Math.Asin(wedgeChord / (double)radius)) * 2;
            }
            // Flat bottoms and any other shape have no curvature angle.
            return 0;
        }

        /// <summary>
        /// Sagitta of a circle of radius R over a chord of the given full length. For length 40 and
        /// R 100: 100 - sqrt(10000 - 400), about 2.02. A half chord of R or more is clamped to R,
        /// the depth of a half circle. R = 0 therefore returns 0.
        /// </summary>
        public static double WedgeAODCODCutoutHeight(double lengthOrWidth, double R)
        {
            double chord = lengthOrWidth / 2;
            if (chord >= R)
            {
                return R;
            }
            double x = Math.Sqrt(R * R - chord * chord);
            double cutout = R - x;

            return cutout;
        }

        public static double WedgeAODCODCutoutHeight(PAWedge wedge, double? overrideWedgeRadius = null)
        {
            // An override radius, when given, replaces the wedge's own radius, for example to
            // measure the pipe's sagitta over the same wedge.
            double R = overrideWedgeRadius ?? wedge.Radius;
            if (wedge.BottomFaceShape == "AOD")
                return WedgeAODCODCutoutHeight(wedge.Width, R);
            else if (wedge.BottomFaceShape == "COD")
                return WedgeAODCODCutoutHeight(wedge.Length, R);
            // Shapes other than AOD and COD have no cutout.
            return 0;
        }

        /// <summary>
        /// Radius used when a wedge radius is zero, so the curvature formulas give a nearly flat
        /// base instead of dividing by zero.
        /// </summary>
        public static readonly double LargeRadiusWhenRadiusIsZero = 1e+6;

        /// <summary>
        /// 2D offset that moves a curved wedge base from its flat position so it sits on a pipe of
        /// pipeRadius. The Y of this matrix is later used as height. Flat mode needs no offset.
        /// </summary>
        public static Matrix2 CalcLocalProbeTransformOD_FromFlatWedgePosition(double pipeRadius, double wedgeRadius, double wedgeLen, ProbeAODCODModes mode)
        {
            if (mode == ProbeAODCODModes.Flat)
                return Matrix2.Identity();
            else if (wedgeRadius < wedgeLen / 2)
            {
                // A wedge radius below half the length is treated as a full diameter chord. The
                // recursion then stops, because half of wedgeRadius * 2 is no longer below
                // wedgeRadius.
                return CalcLocalProbeTransformOD_FromFlatWedgePosition(pipeRadius, wedgeRadius, wedgeRadius * 2, mode);
            }
            else
            {
                // Example with length 40, wedge radius 50 and pipe radius 100: the wedge sagitta
                // is about 4.17 and the pipe sagitta about 2.02.
                double wedgeHzCutoutHeight = WedgeAODCODCutoutHeight(wedgeLen, wedgeRadius);
                double pipeHzCutoutHeight = WedgeAODCODCutoutHeight(wedgeLen, pipeRadius);
                var matrix = new Matrix2();
                // Chop lowers the base by the wedge's own sagitta, about -4.17 in the example.
                if (mode == ProbeAODCODModes.Chop)
                    matrix.Translate(0, -wedgeHzCutoutHeight, System.Drawing.Drawing2D.MatrixOrder.Append);
                // A wedge curved tighter than the pipe only touches at its edges, so it is lifted
                // by the difference of the two sagittas (+2.15 in the example). In Chop mode the
                // total shift is -2.02, exactly minus the pipe's sagitta.
                if (wedgeRadius < pipeRadius)
                    matrix.Translate(0, -pipeHzCutoutHeight + wedgeHzCutoutHeight, System.Drawing.Drawing2D.MatrixOrder.Append);
                return matrix;
            }
        }

        /// <summary>
        /// 2D local offset of a phased-array wedge. COD wedges are first raised by the pipe's
        /// sagitta over their length, and then the mode-specific offset is appended. AOD wedges use
        /// only the mode offset measured over the width. Flat-bottomed wedges get identity.
        /// </summary>
        public static Matrix2 CalcLocalProbeTransform(PAProbe probe, SubjectPiece piece)
        {
            var wedge = probe.Wedge;
            Matrix2 wedgeLocalTransform;
            if (wedge.BottomFaceShape == "COD")
            {
                //The wedge placed relative to the pipe
                var wedgeHzCutoutHeight = WedgeAODCODCutoutHeight(wedge.Length, piece.OD / 2);
                wedgeLocalTransform = Matrix2.CreateTranslate(0, wedgeHzCutoutHeight);

                var wedgeMoveTransform = CalcLocalProbeTransformOD_FromFlatWedgePosition(piece.OD / 2, wedge.Radius, wedge.Length, wedge.ProbeCODMode);
                wedgeLocalTransform.Multiply(wedgeMoveTransform, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            else if (wedge.BottomFaceShape == "AOD")
            {
                wedgeLocalTransform = CalcLocalProbeTransformOD_FromFlatWedgePosition(piece.OD / 2, wedge.Radius, wedge.Width, wedge.ProbeAODMode);
            }
            else
            {
                wedgeLocalTransform = Matrix2.Identity();
            }
            return wedgeLocalTransform;
        }

        /// <summary>
        /// 3D version of the local wedge offset. Probes without a wedge, conventional UT wedges and
        /// unknown wedge types all get identity. A PAWedge's 2D matrix is lifted through
        /// Make3DTransformFromXZ.
        /// </summary>
        public static Transformation CalcLocalProbeTransform3D(ProbeBase probe, SubjectPiece piece)
        {
            var wedge = probe.Wedge;
            if (!probe.HasWedge)
            {
                return new Identity();
            }
            if (wedge is PAWedge)
            {
                return CalcLocalProbeTransform(probe as PAProbe, piece).Make3DTransformFromXZ();
            }
            else if (wedge is ZennoRia.UTObjects.Traditional.UTWedge)
            {
                return new Identity();
            }

            return new Identity();
        }

        /// <summary>
        /// How far the wedge bottom sits up from its flat position. It is the cutout height only in
        /// Chop mode for AOD or COD, and 0 in every other case.
        /// </summary>
        public static float GetWedgeBottomUpDown(PAWedge wedge)
        {
            float cutoutHeight = (float)WedgeAODCODCutoutHeight(wedge);
            if (wedge.BottomFaceShape == "COD")
            {
                if (wedge.ProbeCODMode == ProbeAODCODModes.Extend)
                    return 0;
                if (wedge.ProbeCODMode == ProbeAODCODModes.Chop)
                    return cutoutHeight;
            }
            else if (wedge.BottomFaceShape == "AOD")
            {
                if (wedge.ProbeAODMode == ProbeAODCODModes.Chop)
                    return cutoutHeight;
            }
            return 0;
        }

        /// <summary>
        /// Corner points of one half of a wedge in probe-local coordinates, from the far side (Y =
        /// -Width/2, prefix sf_) to the centre plane (Y = 0, prefix ct_). The other half is the
        /// mirror image across the ZX plane. The front is at X = 0 and the back at X = -Length.
        /// Suffixes name front/back and top/bottom. Every getter recomputes from the current wedge
        /// values.
        /// </summary>
        public class WedgePoints
        {
            public double sf_Y { get { return -wedge.Width / 2; } } //Side Far Y Position
            public double tan_WA { get { return Math.Tan(MathUtils.Angles.Radians(wedge.Angle)); } }
            public double tan_RA { get { return Math.Tan(MathUtils.Angles.Radians(wedge.RoofAngle)); } }

            /// <summary>
            /// The first element's height on the far side is lowered by the roof slope over Yt. The
            /// top edge then rises toward the front, at the wedge angle's tangent, over the
            /// distance X.
            /// </summary>
            public Point3D sf_firstElem { get { return new Point3D(-wedge.X, sf_Y, wedge.Z - tan_RA * wedge.Yt); } }
            public Point3D sf_fb { get { return new Point3D(0, sf_Y, sideZ); } }
            public Point3D sf_ft { get { return new Point3D(0, sf_Y, sf_firstElem.Z + tan_WA * wedge.X); } } //Side Far Front Top
            public Point3D sf_bt { get { return new Point3D(-wedge.Length, sf_Y, sf_firstElem.Z - tan_WA * wedge.Xt); } }
            public Point3D sf_bb { get { return new Point3D(-wedge.Length, sf_Y, sideZ); } }

            public double ct_Y { get { return 0; } } //Side Close Y Position


            /// <summary>
            /// The centre version raises the height by the roof slope over YPos instead.
            /// </summary>
            public Point3D ct_firstElem { get { return new Point3D(-wedge.X, ct_Y, wedge.Z + tan_RA * wedge.YPos); } } //This is the same but it uses YPos instead of Yt
            public Point3D ct_fb { get { return new Point3D(0, ct_Y, centerZ); } }
            public Point3D ct_ft { get { return new Point3D(0, ct_Y, ct_firstElem.Z + tan_WA * wedge.X); } }
            public Point3D ct_bt { get { return new Point3D(-wedge.Length, ct_Y, ct_firstElem.Z - tan_WA * wedge.Xt); } }
            public Point3D ct_bb { get { return new Point3D(-wedge.Length, ct_Y, centerZ); } }

            public PAWedge wedge;
            /// <summary>
            /// sideZ and centerZ are set only in the constructor, so later changes to the wedge's
            /// mode or radius are not reflected.
            /// </summary>
            public double sideZ = 0;
            public double centerZ = 0;

            public WedgePoints(PAWedge wedge)
            {
                this.wedge = wedge;
                // Only ProbeAODMode is read, whatever the bottom shape. Extend drops the side
                // bottoms below by the sagitta and keeps the centre at 0. Chop raises the centre
                // by the sagitta and keeps the sides at 0.
                if (wedge.ProbeAODMode == ProbeAODCODModes.Extend)
                {
                    sideZ = -WedgeAODCODCutoutHeight(wedge);
                    centerZ = 0;
                }
                else if (wedge.ProbeAODMode == ProbeAODCODModes.Chop)
                {
                    sideZ = 0;
                    centerZ = WedgeAODCODCutoutHeight(wedge);
                }
                else
                {
                    sideZ = 0;
                    centerZ = 0;
                }
            }

            /// <summary>
            /// Each face is a closed loop of corners. Consecutive points are edges, and the last
            /// point joins the first.
            /// </summary>
            public Point3D[] RightSide =>
                new[] {
                    sf_bb,
                    sf_fb,
                    sf_ft,
                    sf_bt,
                };
            public Point3D[] RightTop =>
                new[] {
                    sf_bt,
                    sf_ft,
                    ct_ft,
                    ct_bt,
                };
            public Point3D[] RightBottom =>
                new[] {
                    sf_bb,
                    sf_fb,
                    ct_fb,
                    ct_bb,
                };
            public Point3D[] RightFront =>
                new[] {
                    sf_fb,
                    sf_ft,
                    ct_ft,
                    ct_fb,
                };
            public Point3D[] RightBack =>
                new[] {
                    sf_bb,
                    sf_bt,
                    ct_bt,
                    ct_bb,
                };

            /// <summary>
            /// Mirror across the ZX plane, negating Y. Every Left* face is produced through it
            /// instead of being built separately.
            /// </summary>
            public Transformation flip = new Mirror(Plane.ZX);
            public Point3D[] LeftSide =>
                RightSide.Transformed(flip);
            public Point3D[] LeftTop =>
                RightTop.Transformed(flip);
            public Point3D[] LeftBottom =>
                RightBottom.Transformed(flip);
            public Point3D[] LeftFront =>
                RightFront.Transformed(flip);
            public Point3D[] LeftBack =>
                RightBack.Transformed(flip);
            /// <summary>
            /// Pentagon across both halves: the two far-side edges plus the ridge point on the
            /// centre plane.
            /// </summary>
            public Point3D[] Front =>
                new[] {
                    sf_fb,
                    sf_ft,
                    ct_ft,
                    sf_ft.Transformed(flip),
                    sf_fb.Transformed(flip)
                };
            public Point3D[] Back =>
                new[] {
                    sf_bb,
                    sf_bt,
                    ct_bt,
                    sf_bt.Transformed(flip),
                    sf_bb.Transformed(flip)
                };
            /// <summary>
            /// Rectangle across the full width at the side bottom height sideZ.
            /// </summary>
            public Point3D[] Bottom =>
                new[] {
                    sf_bb,
                    sf_fb,
                    sf_fb.Transformed(flip),
                    sf_bb.Transformed(flip),
                };
            public Point3D[] Center =>
                new[] {
                    ct_bb,
                    ct_fb,
                    ct_ft,
                    ct_bt,
                };

            /// <summary>
            /// One segment per point, closing the loop through the modulo. Four points give the
            /// segments 0-1, 1-2, 2-3 and 3-0; an empty array gives none.
            /// </summary>
            private IEnumerable<Segment3D> GetFrom(Point3D[] points)
            {
                return (Enumerable.Range(0, points.Length).Select(i => new Segment3D(points[i], points[(i + 1) % points.Length])));
            }

            /// <summary>
            /// Nine faces, including LeftBottom but not RightBottom. An edge shared by two listed
            /// faces appears once per face.
            /// </summary>
            public IEnumerable<Segment3D> AllLines =>
                new[] { RightSide, RightTop, RightFront, RightBack, LeftSide, LeftTop, LeftBottom, LeftFront, LeftBack }.SelectMany(a => GetFrom(a));

            /// <summary>
            /// Drops only segments whose both ends lie in the centre plane. The exact comparison
            /// holds because mirroring a Y of 0 still compares equal to 0.
            /// </summary>
            public IEnumerable<Segment3D> AllLinesNoCenter => AllLines.Where(l => l.P0.Y != ct_Y || l.P1.Y != ct_Y);

            /// <summary>
            /// Front face projected onto the YZ plane. The far-side points are shifted by twice the
            /// half width instead of mirrored. For width 30, sf_Y is -15 and the shift is 30,
            /// giving Y = 15.
            /// </summary>
            public esgPolygon FrontFaceFrontView()
            {
                var polygon = new esgPolygon();
                var backYOffset = ct_Y - sf_Y;
                polygon.AddPoint(sf_fb.ToEsgPointYZ());
                polygon.AddPoint(sf_ft.ToEsgPointYZ());
                polygon.AddPoint(ct_ft.ToEsgPointYZ());
                polygon.AddPoint(sf_ft.ToEsgPointYZ().Offset(backYOffset * 2, 0));
                polygon.AddPoint(sf_fb.ToEsgPointYZ().Offset(backYOffset * 2, 0));
                polygon.ClosePolygon();
                return polygon;
            }

            /// <summary>
            /// Same outline without the ridge point, returned as a bounding rectangle plus the
            /// ridge point on its own.
            /// </summary>
            public (esgRectangle rect, esgPoint topRight) FrontFaceFrontHouseShapeView()
            {
                var polygon = new esgPolygon();
                var backYOffset = ct_Y - sf_Y;
                polygon.AddPoint(sf_fb.ToEsgPointYZ());
                polygon.AddPoint(sf_ft.ToEsgPointYZ());
                polygon.AddPoint(sf_ft.ToEsgPointYZ().Offset(backYOffset * 2, 0));
                polygon.AddPoint(sf_fb.ToEsgPointYZ().Offset(backYOffset * 2, 0));
                polygon.ClosePolygon();
                var point = ct_ft.ToEsgPointYZ();
                return (polygon.BoundingRectangle(), point);
            }

            public (esgRectangle rect, esgPoint topRight) FrontFaceFrontHouseShapeView(esgPoint desiredBottomLeft)
            {
                // The rectangle's bottom left is moved onto desiredBottomLeft, and the ridge point
                // gets the same translation so it stays in place relative to the rectangle.
                var polygonRect = FrontFaceFrontHouseShapeView();
                var polygonBottomLeft = polygonRect.rect.BottomLeft;

                Matrix2 matrix = new Matrix2();
                matrix.Translate((desiredBottomLeft.X) - polygonBottomLeft.X,
                    desiredBottomLeft.Y - polygonBottomLeft.Y, System.Drawing.Drawing2D.MatrixOrder.Append);

                polygonRect.rect.Transform(matrix);
                polygonRect.topRight.Transform(matrix);

                return polygonRect;
            }

            /// <summary>
            /// Same pentagon as the parameterless overload, translated so its bounding box's bottom
            /// left lands on desiredBottomLeft.
            /// </summary>
            public esgPolygon FrontFaceFrontView(esgPoint desiredBottomLeft)
            {
                var polygon = FrontFaceFrontView();
                var polygonBottomLeft = polygon.BoundingRectangle().BottomLeft;

                Matrix2 matrix = new Matrix2();
                matrix.Translate((desiredBottomLeft.X) - polygonBottomLeft.X,
                    desiredBottomLeft.Y - polygonBottomLeft.Y, System.Drawing.Drawing2D.MatrixOrder.Append);

                polygon.Transform(matrix);

                return polygon;
            }

            /// <summary>
            /// The top line of back face, transformed to front view.
            /// </summary>
            /// <param name="desiredBottomLeft"></param>
            /// <returns></returns>
            public esgPolyline BackFaceTopLine(esgPoint desiredBottomLeft)
            {
                // Three-point ridge line along the back top, built the same way as the front view.
                var line = new esgPolyline();
                var backYOffset = ct_Y - sf_Y;
                line.AddPoint(sf_bt.ToEsgPointYZ());
                line.AddPoint(ct_bt.ToEsgPointYZ());
                line.AddPoint(sf_bt.ToEsgPointYZ().Offset(backYOffset * 2, 0));

                // The translation is taken from the front face's bounds, not the back line's, so
                // the line lands on the same drawing as FrontFaceFrontView(desiredBottomLeft).
                var polygonBottomLeft = FrontFaceFrontView().BoundingRectangle().BottomLeft;

                Matrix2 matrix = new Matrix2();
                matrix.Translate((desiredBottomLeft.X) - polygonBottomLeft.X,
                    desiredBottomLeft.Y - polygonBottomLeft.Y, System.Drawing.Drawing2D.MatrixOrder.Append);

                line.Transform(matrix);

                return line;
            }
        }

        /// <summary>
        /// Builds the wedge's bottom face in world coordinates through the probe's current
        /// WorldTransform, so the wedge must belong to a probe with a 3D object. forceFlat replaces
        /// a curved base with the flat rectangle.
        /// </summary>
        public static IRayTraceableFace CalcBottomFace(PAWedge wedge, bool forceFlat = false)
        {
            var wp = new WedgePoints(wedge);
            var wedgeCutoutHeight = WedgeAODCODCutoutHeight(wedge);
            var wedgeBaseAngle = WedgeBaseRadians(wedge);
            var probe3D = wedge.Probe.Probe3D;

            var probeLocalTransform = probe3D.WorldTransform;

            var material = new esgGraphic() { Name = "WedgeBottomFace" };

            if (wedge.BottomFaceShape == "AOD" && !forceFlat)
            {
                double radius = wedge.Radius > 0 ? wedge.Radius : LargeRadiusWhenRadiusIsZero;
                // Circle of the given radius whose top point lies on the centre line's bottom
                // height, mapped into world space for the face's cylinder tests.
                var circleTransform = probeLocalTransform * CylindricalMeshFace.CircleTransformByTopPoint(radius, Vector3D.AxisY, Vector3D.AxisZ,
                    new Point3D(0, 0, wp.ct_fb.Z));

                var line = new Line(wp.ct_fb, wp.ct_bb);
                var circlePoint3D = new Point3D(0, 0, wp.ct_fb.Z - radius);
                // The centre line along X is swept about an X axis one radius below it, through
                // the full base angle split evenly on both sides, in 50 steps.
                var mesh = line.RevolveAsMesh(-wedgeBaseAngle / 2, wedgeBaseAngle, Vector3D.AxisX, circlePoint3D,
                    50, MiraRaExtensions3D.DEFAULT_TOLERANCE, Mesh.natureType.RichPlain);

                mesh.TransformBy(probeLocalTransform);

                var maxDegreeOverhang = Angles.Degrees(wedgeBaseAngle);
                // The allowed arc is 90 plus or minus half the base angle, in degrees. A base
                // angle of 0.609 rad (about 34.9 degrees) gives 72.5 to 107.5.
                var face = new CylindricalMeshFace(mesh, material, circleTransform, new[] { new Tuple<double, double>(90 - maxDegreeOverhang / 2, 90 + Angles.Degrees(wedgeBaseAngle / 2)) });
                return face;
            }
            else if (wedge.BottomFaceShape == "COD" && !forceFlat)
            {
                double radius = wedge.Radius > 0 ? wedge.Radius : LargeRadiusWhenRadiusIsZero;

                // The COD circle's top sits at mid-length and at the cutout height.
                var offsetTranslate = new Translation(-wedge.Length / 2, 0, wedgeCutoutHeight);

                var circleTransform = probeLocalTransform * offsetTranslate * CylindricalMeshFace.CircleTransformByTopPoint(radius, Vector3D.AxisX, Vector3D.AxisZ,
                    Point3D.Origin);

                // A line across the full width at mid-length is swept about a Y axis one radius
                // below it, so the curve runs along the wedge's length.
                var line = new Line(-wedge.Length / 2, -wedge.Width / 2, wedgeCutoutHeight, -wedge.Length / 2, wedge.Width / 2, wedgeCutoutHeight);
                var circlePoint3D = new Point3D(-wedge.Length / 2, 0, wedgeCutoutHeight - radius);
                var mesh = line.RevolveAsMesh(-wedgeBaseAngle / 2, wedgeBaseAngle, Vector3D.AxisY, circlePoint3D,
                    50, MiraRaExtensions3D.DEFAULT_TOLERANCE, Mesh.natureType.RichPlain);

                mesh.TransformBy(probeLocalTransform);

                var face = new CylindricalMeshFace(mesh, material, circleTransform);
                return face;
            }
            else
            {
                var mesh = new Mesh(Mesh.natureType.RichPlain);
                // Flat rectangle at sideZ spanning both halves, paired with the plane z = 0
                // carried into world space.
                mesh.FromPlanarPolygon(
                    new[] { wp.sf_fb, wp.sf_bb, wp.sf_bb.Transformed(wp.flip), wp.sf_fb.Transformed(wp.flip) }, true);
                mesh.TransformBy(probeLocalTransform);

                var faceSect = new Plane(Point3D.Origin, Vector3D.AxisZ);
                faceSect.TransformBy(probeLocalTransform);
                var face = new FastFlatMeshWrapperFace(faceSect, mesh, material);
                return face;
            }
        }

        /// <summary>
        /// Cylinder of the wedge radius that shapes a curved bottom. Returns null for Flat mode,
        /// for a zero radius and for shapes other than AOD or COD.
        /// </summary>
        public static Solid GetBottomFaceChopGeometry(PAWedge wedge, Probe3DHelpers.WedgePoints wp)
        {
            if (wedge.BottomFaceShape == "AOD")
            {
                if (wedge.ProbeAODMode == ProbeAODCODModes.Flat || wedge.Radius == 0)
                    return null;
                if (wedge.ProbeAODMode == ProbeAODCODModes.Extend ||
                    wedge.ProbeAODMode == ProbeAODCODModes.Chop)
                {
                    // The axis runs along the centre bottom line and extends one wedge length past
                    // each end, from -dist to 2·dist along the back-to-front ray, with 200 slices.
                    var ray = new ImmutableRay3D(wp.ct_bb, wp.ct_fb);
                    double dist = wp.ct_fb.DistanceTo(wp.ct_bb);
                    Solid solid = Solid.CreateCylinder(wedge.Radius,
                        ray.PointAtDistance(-dist),
                        ray.PointAtDistance(dist * 2), 200);
                    // Dropping the axis by one radius puts the cylinder's top on the centre bottom
                    // line.
                    solid.Translate(0, 0, -wedge.Radius);

                    return solid;
                }
            }
            else if (wedge.BottomFaceShape == "COD")
            {
                if (wedge.ProbeCODMode == ProbeAODCODModes.Flat || wedge.Radius == 0)
                    return null;
                if (wedge.ProbeCODMode == ProbeAODCODModes.Extend ||
                    wedge.ProbeCODMode == ProbeAODCODModes.Chop)
                {
                    // Chop lifts the cylinder by the sagitta, matching the raised centre of the
                    // chopped base.
                    double moveDown = wedge.ProbeCODMode == ProbeAODCODModes.Chop ? Probe3DHelpers.WedgeAODCODCutoutHeight(wedge) : 0;

                    var endPoint = new Point3D(-wedge.Length / 2, wp.sf_Y, 0);
                    var startPoint = new Point3D(-wedge.Length / 2, -wp.sf_Y, 0);
                    // The axis crosses the full width at mid-length. Scaling Y by 4 stretches the
                    // solid along its axis about the origin, and since the axis is centred on Y =
                    // 0 it then overhangs both sides.
                    Solid solid = Solid.CreateCylinder(wedge.Radius, endPoint, startPoint, 200);
                    solid.Scale(1, 4, 1);
                    solid.Translate(0, 0, -wedge.Radius + moveDown);

                    return solid;
                }
            }

            return null;
        }
    }
}
