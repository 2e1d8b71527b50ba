/*
 * Holds one flaw's box extents, scan readings and notes, and turns them into drawable graphics, an
 * HTML summary and XML. The extents are kept in plate coordinates, with Y negated by
 * CenterForPlate. For axial pieces, GetOriginToDisplayPointTransform wraps plate X around a circle
 * of radius OD/2 about IDODCenter, and FromDisplayToPlate builds the matching reverse mapping.
 * RenderSideView and RenderTopView both start from MakeDefectGeometry, which also remembers its
 * last graphic so the selection survives rebuilding. When a user edits a drawn graphic,
 * HandleGrfChanged reads its bounds back into the extents for the current view and refreshes the
 * defect editor. The piece, view mode and options all come from the static Controller.
 */
using MiraRa;
using MathUtils;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Xml;
using System.Linq;
using SYTAREX.Services;
using System.Dynamic;

namespace ZennoRia.Defects
{
    //o This is the class that holds all of the data for and individual flaw in the piece
    public class Defect
    {
        private string _UUID;   // The GUID (previously equal to box number 1-> n)
        //o These are location inside the plate. 
        //o NOTE: Z2 and Z1 are always 3/8" apart unless they are the first/last boxes in the piece.
        private double _x1;     // Surface distance start (extreme left [automatically updates to the left])
        private double _x2;     // Surface distance end (extreme right [automatically updates to the right])
        private double _y1;     // Axial dimension end (deepest in the piece [automatically updates to the deep])
        private double _y2;     // Axial dimension start (shallowese in the piece [automatically updates to the right])
        private double _z1;     // Leading edge Z value (most forward [automatically updates to the right])
        private double _z2;     // Trailing edge Z value (most aft [automatically updates to the right])

        private double _angle;  // The angle of the scan
        private int _skipNum;   // The skip number
        private double _refGain;
        private double _scanGain;
        private double _transferValue;
        private double _indexFront;
        private double _indexCenter;
        private double _indexBack;
        private double _soundPathFront;
        private double _soundPathCenter;
        private double _soundPathBack;
        private string _type;
        private string _status;
        private bool _rescan;
        private string _comments;
        private string _welderId;
        private bool _visible;
        private bool _highlighted;

        /// <summary>
        /// Copies the bounds of a graphic the user has moved or resized back into the plate
        /// extents. Non-axial pieces use the display bounds directly. Axial pieces map the graphic
        /// back through FromDisplayToPlate to measure its size unrotated, and turn its angle about
        /// IDODCenter into a surface arc length. Only the axes shown in the current view change:
        /// Side sets X and Y, Top sets X and Z. In an axial piece any other view mode changes
        /// nothing. The values go straight into the fields, so the setters' start/end reordering is
        /// not applied here.
        /// </summary>
        public void HandleGrfChanged(esgGraphic grf) {
            var piece = Controller.Document.SubjectPiece;

            if (piece.PieceMode == PieceTypeEnum.Axial) {
                // Display position of the currently stored center, used as the anchor for the
                // inverse mapping below.
                var displayFromOrigin = GetOriginToDisplayPointTransform(CenterForPlate);
                var originLocation = esgPoint.Origin00;
                displayFromOrigin.Transform(ref originLocation);

                if (Controller.ViewMode == ViewModes.Side) {
                    var plateFromDisplay = FromDisplayToPlate(originLocation);
                    // Prepending the offset moves the graphic's center onto the anchor before the
                    // inverse mapping runs, so the transformed clone's bounds measure its width
                    // and height in the plate frame rather than the rotated display frame.
                    plateFromDisplay.Translate(originLocation - grf.Center, MatrixOrder.Prepend);
                    plateFromDisplay.Transform(ref originLocation);
                    var boundsBeforeTransform = grf.BoundingRectangle();

                    var tempGrf = grf.CloneAndTransform(plateFromDisplay);
                    var boundsAfterTransform = tempGrf.BoundingRectangle();

                    var grfCenter = grf.Center;
                    var centerDistance = grfCenter.Distance(piece.IDODCenter);
                    // The angle about IDODCenter, less 90 degrees, taken as a fraction of a turn
                    // and multiplied by the circumference π·OD, gives the surface arc. Example: OD
                    // 20 and an angle of 180 give deg 90, fraction 0.25 and an arc of about 15.71,
                    // so X runs from -15.71 minus half the width to -15.71 plus half the width.
                    var deg = piece.IDODCenter.Angle(ref grfCenter) - 90d;
                    var angleDegreesFraction = deg / 360d;
                    var arcLength = 2 * Math.PI * angleDegreesFraction * piece.OD / 2d;

                    _x1 = -arcLength - boundsAfterTransform.Width / 2;
                    _x2 = -arcLength + boundsAfterTransform.Width / 2;

                    // Depth is the center's Y plus its distance from IDODCenter. Y is stored
                    // negated to match CenterForPlate: newY1 4 with height 2 gives _y1 -5 and _y2
                    // -3.
                    var newY1 = piece.IDODCenter.Y + centerDistance;
                    _y1 = -(newY1 + boundsAfterTransform.Height / 2);
                    _y2 = -(newY1 - boundsAfterTransform.Height / 2);
                }
                else if (Controller.ViewMode == ViewModes.Top) {
                    var plateFromDisplay = FromDisplayToPlate(originLocation);
                    plateFromDisplay.Translate(originLocation - grf.Center, MatrixOrder.Prepend);
                    plateFromDisplay.Transform(ref originLocation);
                    var boundsBeforeTransform = grf.BoundingRectangle();

                    var tempGrf = grf.CloneAndTransform(plateFromDisplay);
                    var boundsAfterTransform = tempGrf.BoundingRectangle();

                    var grfCenter = grf.Center;
                    var centerDistance = grfCenter.Distance(piece.IDODCenter);
                    var deg = piece.IDODCenter.Angle(ref grfCenter) - 90d;
                    var angleDegreesFraction = deg / 360d;
                    var arcLength = 2 * Math.PI * angleDegreesFraction * piece.OD / 2d;

                    _x1 = -arcLength - boundsAfterTransform.Width / 2;
                    _x2 = -arcLength + boundsAfterTransform.Width / 2;

                    // Z is taken from the untransformed display bounds, because the arc mapping
                    // only affects X and Y.
                    _z1 = boundsBeforeTransform.Bottom;
                    _z2 = boundsBeforeTransform.Top;
                }
            }
            else {
                // Non-axial pieces are drawn with a plain translation, so the display bounds are
                // already the plate extents.
                var bounds = grf.BoundingRectangle();
                _x1 = bounds.Left;
                _x2 = bounds.Right;

                if (Controller.ViewMode == ViewModes.Side) {
                    // Y is negated on the way back, undoing the negation in CenterForPlate; bounds
                    // Top 3 and Bottom 1 store _y1 -3 and _y2 -1.
                    _y1 = -bounds.Top;
                    _y2 = -bounds.Bottom;
                }
                else if (Controller.ViewMode == ViewModes.Top) {
                    _z1 = bounds.Bottom;
                    _z2 = bounds.Top;
                }
            }

            // Runs on every path, including an axial piece in a view mode that changed nothing.
            Controller.DefectEditor.UpdateAll();
        }

        private string _name = "";       // The name (serial number) of the flaw
        private double _maxAmplitude = 50;  // What color to make it on the screen (0 - 100)
        /// <summary>
        /// Optional custom outline; when it is set, MakeDefectGeometry scales a clone of it instead
        /// of drawing an ellipse, and XmlSave writes it as a child element.
        /// </summary>
        public esgGraphic DefectGeometry = null;
        /// <summary>
        /// The last graphic MakeDefectGeometry returned, read only to carry its Selected flag into
        /// the next build.
        /// </summary>
        private esgGraphic lastSideViewGeom = null;

        /// <summary>
        /// An empty UUID gets a fresh GUID. Extents are stored as passed, without the start/end
        /// swap the setters perform, so a start greater than its end stays that way until a setter
        /// or SetPosition reorders it.
        /// </summary>
        public Defect(string Name = "", double X1 = 0, double X2 = 0, double Y1 = 0, double Y2 = 0, double Z1 = 0, double Z2 = 0, double MaxAmplitude = 50, string UUID = "")
        {
            if (UUID.Length == 0)
                _UUID = Guid.NewGuid().ToString();
            else
                _UUID = UUID;

            _name = Name;
            _x1 = X1;
            _x2 = X2;
            _y1 = Y1;
            _y2 = Y2;
            _z1 = Z1;
            _z2 = Z2;
            _maxAmplitude = MaxAmplitude;
        }

        /// <summary>
        /// Sizes derived from the start/end pairs. The getters use Math.Abs, so the order of the
        /// pair does not matter. Each setter keeps the start and moves the end, also through
        /// Math.Abs, so the end lands at or past the start. Example: with _x1 2, setting Width to
        /// -4 gives _x2 6, and Width then reads 4.
        /// </summary>
        public double Width {
            get { return Math.Abs(_x2 - _x1); }
            set { _x2 = _x1 + Math.Abs(value); }
        }
        public double Height {
            get { return Math.Abs(_y2 - _y1); }
            set { _y2 = _y1 + Math.Abs(value); }
        }
        public double Length {
            get { return Math.Abs(_z2 - _z1); }
            set { _z2 = _z1 + Math.Abs(value); }
        }

        /// <summary>
        /// Builds a matrix that takes display coordinates near displayPoint back to plate
        /// coordinates. For an axial piece it converts displayPoint to a plate location: an arc
        /// length along the OD taken from its angle about IDODCenter, and a depth taken from its
        /// distance to that center. It then inverts the forward transform for that location and
        /// appends a translation to the location. Non-axial pieces get the identity matrix.
        /// </summary>
        static public Matrix2 FromDisplayToPlate(esgPoint displayPoint) {
            var piece = Controller.Document.SubjectPiece;
            if (piece.PieceMode == PieceTypeEnum.Axial) {
                var centerDistance = displayPoint.Distance(piece.IDODCenter);
                var deg = piece.IDODCenter.Angle(ref displayPoint) - 90d;
                var angleDegreesFraction = deg / 360d;
                // OD halved gives the radius. Example: OD 20 with Angle 180 gives deg 90, fraction
                // 0.25 and plateArcLength -2π·10·0.25 ≈ -15.71.
                var odInches = (float)piece.OD / 2f;
                var plateArcLength = -2 * Math.PI * odInches * angleDegreesFraction; // the negative sign is placed here to orient the angle as the true direction we want it to go. Diameter always negative -arcLength
                var newY1 = piece.IDODCenter.Y + centerDistance;

                Matrix2 forward = GetOriginToDisplayPointTransform(new esgPoint(plateArcLength, newY1)); // get the static method to transfrom points as a matrix
                // The inverse undoes the lift and rotation for this location, bringing nearby
                // display points back around the origin; the appended translation then places them
                // at the plate location.
                var solution = forward.CloneInverse();
                solution.Translate(plateArcLength, newY1, MatrixOrder.Append);
                return solution;
            }
            else {
                return Matrix2.Identity();
            }
        }

        /// <summary>
        /// The rotation GetOriginToDisplayPointTransform applies to this defect's center, built
        /// with the same formula from CenterForPlate's X. Non-axial pieces return 0. RenderSideView
        /// uses this value as the far end of the position arc.
        /// </summary>
        public double AxialAngle {
            get {
                var plateLocation = CenterForPlate;
                var plateX = plateLocation.X;
                var plateY = plateLocation.Y;
                if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial) {
                    Matrix2 matrix = Matrix2.Identity();
                    float odInches = (float)Controller.Document.SubjectPiece.OD / 2f;
                    var idODCenter = Controller.Document.SubjectPiece.IDODCenter;

                    double centerDistance = plateY - idODCenter.Y;
                    double angleDegreesFraction = -plateX / odInches; // solve for degrees fraction using radians

                    return Angles.Degrees(angleDegreesFraction);
                }
                else {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Maps a shape drawn around the origin to its place on the display. In an axial piece the
        /// shape is translated up by plate Y and then rotated about IDODCenter, so a surface
        /// distance wraps around the circle. In a non-axial piece it is a plain translation by
        /// plate X and Y. The Z of platePoint is not used.
        /// </summary>
        static public Matrix2 GetOriginToDisplayPointTransform(esgPoint platePoint) {
            var plateX = platePoint.X;
            var plateY = platePoint.Y;
            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial) {
                Matrix2 matrix = Matrix2.Identity();
                float odInches = (float)Controller.Document.SubjectPiece.OD / 2f;
                var idODCenter = Controller.Document.SubjectPiece.IDODCenter;

                double centerDistance = plateY - idODCenter.Y;
                // Arc length over radius gives the angle in radians. Example: OD 20 (radius 10)
                // and plate X -5 give 0.5, which is passed to Angles.Degrees.
                double angleDegreesFraction = -plateX / odInches; // solve for degrees fraction using radians

                matrix.Translate(0, plateY, MatrixOrder.Append);
                // The rotation is appended after the translation, so the shape is lifted to its
                // depth first and then swung around the center.
                matrix.Rotate(Angles.Degrees(angleDegreesFraction), idODCenter, MatrixOrder.Append);
                return matrix;
            }
            else {
                Matrix2 matrix = Matrix2.Identity();
                matrix.Translate(plateX, plateY, MatrixOrder.Append);
                return matrix;
            }
        }

        /// <summary>
        /// Center of the box, with Y negated. Example: X 2..6, Y -1..-3 and Z 0..0.375 give (4, 2,
        /// 0.1875).
        /// </summary>
        public esgPoint CenterForPlate => new esgPoint((_x1 + _x2) / 2, (-_y1 - _y2) / 2, (_z1 + _z2) / 2);


        public string UUID {
            get { return _UUID; }
            set { _UUID = value; }
        }

        public string Name {
            // Name is written into the callout as given and HTML-encoded into the HTML table; an
            // empty string yields an unlabeled flaw.
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Swaps the pair when start exceeds end, leaving start ≤ end; equal values are left alone.
        /// The arguments are passed by ref, so the swap acts on the fields themselves.
        /// </summary>
        private void checkFlipStartEnd(ref double start, ref double end) {
            if (start > end) {
                var temp = start;
                start = end;
                end = temp;
            }
        }

        /// <summary>
        /// Assigns all six values first and only then orders each pair. This avoids the
        /// intermediate swap that separate setter calls can cause: starting from X 0..1, setting X1
        /// to 5 and then X2 to 2 ends at 1..2, while SetPosition(5, 2, …) gives 2..5.
        /// </summary>
        public void SetPosition(double x1, double x2, double y1, double y2, double z1, double z2) {
            _x1 = x1;
            _y1 = y1;
            _z1 = z1;
            _x2 = x2;
            _y2 = y2;
            _z2 = z2;

            checkFlipStartEnd(ref _x1, ref _x2);
            checkFlipStartEnd(ref _y1, ref _y2);
            checkFlipStartEnd(ref _z1, ref _z2);

        }

        /// <summary>
        /// Each setter reorders its pair after assigning, so the value may end up in the other
        /// field: with _x1 0 and _x2 1, setting X1 to 5 leaves X1 at 1 and X2 at 5.
        /// </summary>
        public double X1 {
            get { return _x1; }
            set {
                _x1 = value;
                checkFlipStartEnd(ref _x1, ref _x2);
            }
        }
        public double X2 {
            get { return _x2; }
            set {
                _x2 = value;
                checkFlipStartEnd(ref _x1, ref _x2);
            }
        }
        public double Y1 {
            get { return _y1; }
            set {
                _y1 = value;
                checkFlipStartEnd(ref _y1, ref _y2);
            }
        }
        public double Y2 {
            get { return _y2; }
            set {
                _y2 = value;
                checkFlipStartEnd(ref _y1, ref _y2);
            }
        }
        public double Z1 {
            get { return _z1; }
            set {
                _z1 = value;
                checkFlipStartEnd(ref _z1, ref _z2);
            }
        }
        public double Z2 {
            get { return _z2; }
            set {
                _z2 = value;
                checkFlipStartEnd(ref _z1, ref _z2);
            }
        }
        public double MaxAmplitude {
            get { return _maxAmplitude; }
            set { _maxAmplitude = value; }
        }
        /// <summary>
        /// The stored scan angle, which is unrelated to the computed AxialAngle.
        /// </summary>
        public double Angle {
            get { return _angle; }
            set { _angle = value; }
        }
        public int SkipNum {
            get { return _skipNum; }
            set { _skipNum = value; }
        }
        public double RefGain {
            get { return _refGain; }
            set { _refGain = value; }
        }
        public double ScanGain {
            get { return _scanGain; }
            set { _scanGain = value; }
        }
        public double IndexFront {
            get { return _indexFront; }
            set { _indexFront = value; }
        }
        public double IndexCenter {
            get { return _indexCenter; }
            set { _indexCenter = value; }
        }
        public double IndexBack {
            get { return _indexBack; }
            set { _indexBack = value; }
        }
        public double SoundPathFront {
            get { return _soundPathFront; }
            set { _soundPathFront = value; }
        }
        public double SoundPathCenter {
            get { return _soundPathCenter; }
            set { _soundPathCenter = value; }
        }
        public double SoundPathBack {
            get { return _soundPathBack; }
            set { _soundPathBack = value; }
        }
        public double TransferValue {
            get { return _transferValue; }
            set { _transferValue = value; }
        }
        public string Type {
            get { return _type; }
            set { _type = value; }
        }
        public string Status {
            get { return _status; }
            set { _status = value; }
        }
        public bool Rescan {
            get { return _rescan; }
            set { _rescan = value; }
        }
        public string Comments {
            get { return _comments; }
            set { _comments = value; }
        }
        public string WelderId {
            get { return _welderId; }
            set { _welderId = value; }
        }
        public bool Visible {
            get { return _visible; }
            set { _visible = value; }
        }
        /// <summary>
        /// Copied onto each graphic built by MakeDefectGeometry, RenderTopView and BuildTopView;
        /// XmlSave does not write it.
        /// </summary>
        public bool Highlighted {
            get { return _highlighted; }
            set { _highlighted = value; }
        }
        /// <summary>
        /// Builds an HTML table with an ID row and an Amplitude row, then one row for each shown
        /// column of the document's defect collection, followed by a line break. Amplitude is
        /// written in MaxAmplitude's default text form, and column labels go in as given.
        /// </summary>
        public string FullHTMLTable {
            get {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("<table>");
                sb.AppendFormat("<tr>");
                sb.AppendFormat("<td class='bold'>ID: </td>");
                sb.AppendFormat("<td>{0}</td>", System.Net.WebUtility.HtmlEncode(Name));
                sb.AppendFormat("</tr>");
                sb.AppendFormat("<tr>");
                sb.AppendFormat("<td class='bold'>Amplitude: </td>");
                sb.AppendFormat("<td>{0}</td>", MaxAmplitude);
                sb.AppendFormat("</tr>");
                // Only columns marked Show are listed, in collection order, after the fixed ID and
                // Amplitude rows. Values are HTML-encoded.
                foreach (var columns in Controller.Document.Defects.Columns.Where(column => column.Show == true)) {
                    sb.AppendFormat("<tr>");
                    sb.AppendFormat("<td class='bold'>{0}</td>", columns.Label);
                    sb.AppendFormat("<td>{0}</td>", System.Net.WebUtility.HtmlEncode(DefectCollection.GetFormattedValue(columns, this)));
                    sb.AppendFormat("</tr>");
                }
                sb.AppendFormat("</table>");
                sb.AppendFormat("<br />");

                string ret = sb.ToString();
                return ret;
            }
        }

        /// <summary>
        /// Gives a 2D graphic its Z extent for 3D display: the depth is Z2 - Z1, centered on the
        /// midpoint and extruded both ways. Example: Z 1..1.375 gives a depth of 0.375 at 1.1875.
        /// </summary>
        private void SetZ(esgGraphic grf) {
            grf.ExtrudeDepth = Z2 - Z1;
            grf.ExtrudeZ = Z1 + grf.ExtrudeDepth / 2;
            grf.ExtrudeFrom = ExtrudeFromModes.center;
            grf.ExtrudeTransformMode = ExtrudeTransformMode.Axial;
        }

        /// <summary>
        /// Returns the side-view graphic. Without a custom outline it builds an ellipse of Width by
        /// Height around the origin carrying the amplitude. With DefectGeometry set, it clones that
        /// outline, centers and scales it to Width and Height, and wraps it in a group. In both
        /// cases the result is moved by GetOriginToDisplayPointTransform, tagged back to this
        /// defect, and stored in lastSideViewGeom.
        /// </summary>
        public esgGraphic MakeDefectGeometry(bool forceReflective) {
            if (DefectGeometry == null) {
                var grf = new esgIndication2((float)_maxAmplitude, new esgEllipse2(new esgRectangle(esgPoint.Origin00, Width, Height)));
                grf.Transform(GetOriginToDisplayPointTransform(CenterForPlate));
                grf.TagObject = this;
                grf.Tag = "DefectGeometryTag";
                if (forceReflective) grf.Reflective = true;
                grf.Hilighted = Highlighted;
                SetZ(grf);
                // Copies the previous graphic's selection so a rebuild keeps the defect selected;
                // on the first call it is false.
                grf.Selected = lastSideViewGeom?.Selected ?? false;
                lastSideViewGeom = grf;
                return grf;
            }
            else {
                var grf = DefectGeometry.Clone();
                grf.TagObject = this;
                grf.Tag = "DefectGeometryTag";
                grf.Hilighted = Highlighted;
                SetZ(grf);

                Matrix2 backToOrigin = new Matrix2();
                // Moves the clone's center to the origin, then scales it so its bounds match Width
                // and Height. Example: a 4 by 2 outline with Width 2 and Height 3 is scaled by 0.5
                // and 1.5.
                backToOrigin.Translate(-grf.Center.X, -grf.Center.Y, MatrixOrder.Append);
                var rect = grf.BoundingRectangle();
                backToOrigin.Scale(Width / rect.Width, Height / rect.Height, MatrixOrder.Append);
                grf.Transform(backToOrigin);
                var gtr = GetOriginToDisplayPointTransform(CenterForPlate);
                grf.Transform(gtr);
                if (forceReflective) grf.Reflective = true;

                // The group gets TagObject, Selected and Hilighted as well, so either branch
                // returns a graphic with the same state.
                var group = new esgGroup("");
                group.TagObject = this;
                group.Add(grf);
                group.Selected = lastSideViewGeom?.Selected ?? false;
                group.Hilighted = Highlighted;
                lastSideViewGeom = group;
                return group;
            }
        }

        /// <summary>
        /// Adds the defect graphic to geometryLayer, and the size dimensions, position dimensions
        /// and name callout to systemLayer; each of these extras can be switched off.
        /// </summary>
        public void RenderSideView(esgLayer geometryLayer, esgLayer systemLayer, bool ShowDimPosition = true, bool ShowDimSize = true, bool ShowAnnotation = true, bool forceReflective = false) {
            // Zero in any axis skips drawing, as happens for a defect built with the default
            // extents.
            if (!(Length > 0 && Width > 0 && Height > 0)) return;

            var defectGrf = MakeDefectGeometry(forceReflective);
            defectGrf.LineColor = defectGrf.Color = esgIndication2.CalculateColor(_maxAmplitude);
            defectGrf.LineWidth = 1;
            defectGrf.TagObject = this;
            defectGrf.Tag = "DefectGeometryTag";
            geometryLayer.Add(defectGrf);

            double halfHeight = Height / 2;
            double halfWidth = Width / 2;
            // m is the same forward transform used for the defect graphic, so dimensions and the
            // callout built around the origin land on the defect and, in an axial piece, rotate
            // with it.
            Matrix2 m = Matrix2.Identity();
            m.Multiply(GetOriginToDisplayPointTransform(CenterForPlate), MatrixOrder.Append);

            if (ShowDimSize) {
                // The width dimension runs across the center with its bar raised to half the
                // height plus 2; the next dimension does the same for the height using half the
                // width.
                var dim = new esgDimension(-halfWidth, 0, halfWidth, 0, 0.8f, "");
                dim.BarHeight = halfHeight + 2;
                dim.Transform(m);
                systemLayer.Add(dim);

                dim = new esgDimension(0, halfHeight, 0, -halfHeight, 0.8f, "");
                dim.BarHeight = halfWidth + 2;
                dim.TextPosition = esgDimension.TextPositions.Left;
                dim.Transform(m);
                systemLayer.Add(dim);
            }

            if (ShowDimPosition) {
                var piece = Controller.Document.SubjectPiece;
                if (piece.PieceMode == PieceTypeEnum.Axial) {
                    var startAngle = AxialAngle;
                    // Arc on the OD circle about IDODCenter from 90 degrees to AxialAngle + 90.
                    // Example: AxialAngle -30 puts the ends at 90 and 60. When Sweep exceeds 180
                    // the direction is reversed.
                    var dim = new esgArcDimension(piece.IDODCenter, (double)((float)piece.OD / (double)2), 90, startAngle + 90, ArcDirections.CounterClockwise);
                    if (dim.Sweep > 180) dim.ReverseArcDirection();
                    dim.Color = Controller.Options.DimensionLineColor;
                    systemLayer.Add(dim);
                }
                else {
                    // Position dimensions from the origin to half the width and half the height,
                    // added without m.
                    var dim = new esgDimension(0, 0, halfWidth, 0, 0.8f, "");
                    dim.BarHeight = 0;
                    systemLayer.Add(dim);

                    dim = new esgDimension(0, 0, 0, halfHeight, 0.8f, "");
                    dim.BarHeight = 0;
                    dim.TextPosition = esgDimension.TextPositions.Left;
                    systemLayer.Add(dim);
                }
            }

            if (ShowAnnotation) {
                // The leader runs from the center to (halfWidth + 3, -halfHeight - 3) before m is
                // applied; Name is its text.
                var c = new esgCallOut(esgPoint.Origin00, new esgPoint(halfWidth + 3, -halfHeight - 3), Name);
                c.LineColor = Controller.Options.DimensionLineColor;
                c.ShowDivider = false;
                c.Transform(m);
                systemLayer.Add(c);
            }
        }

        /// <summary>
        /// Draws the top view, with the side-view graphic's X span across and Z up the page. The X
        /// span is read from the bounds of a fresh side-view graphic, so in an axial piece it is
        /// the rotated graphic's display width. Without a custom outline the defect is an ellipse
        /// over that span and the Z extent, added to geometryLayer. With a custom outline,
        /// BuildTopView draws lines into systemLayer instead.
        /// </summary>
        public void RenderTopView(esgLayer geometryLayer, esgLayer systemLayer, bool ShowDimPosition = true, bool ShowDimSize = true, bool ShowAnnotation = true, bool forceReflective = false) {
            if (Length * Width * Height < 0) return;

            // This call also replaces lastSideViewGeom, so the selection carried into the next
            // side-view build comes from this graphic.
            var defectGrf = MakeDefectGeometry(false);

            var outerFlawBounds = defectGrf.BoundingRectangle();
            var outerFlawCenter = defectGrf.Center;
            var flawCenter = CenterForPlate;
            // y1 here is the Z center, the vertical coordinate of the top view, not the Y extent.
            var y1 = flawCenter.Z;
            var length = Length;

            var d2 = length / 2;
            // Example: bounds Left 2 and Right 6 with Z 1..1.375 give a rectangle spanning 2..6 by
            // 1..1.375, with center 1.1875 and d2 0.1875.
            var rect = new esgRectangle(outerFlawBounds.Left, y1 - d2, outerFlawBounds.Right, y1 + d2);
            var col = esgIndication2.CalculateColor(MaxAmplitude);
            var grf = new esgIndication2((float)MaxAmplitude, new esgEllipse2(rect))
            {
                Hilighted = defectGrf.Hilighted,
                LineColor = col,
                LineWidth = 1,
                TagObject = this,
                Tag = "DefectGeometryTag"
            };
            // grf is built in both cases but only added when there is no custom outline.
            if (DefectGeometry == null) {
                geometryLayer.Add(grf);
            }
            else
                BuildTopView(systemLayer, defectGrf, _z1, _z2, new Pen(col));

            if (ShowDimSize) {
                // Width dimension along the Z center and length dimension at the X center. Unlike
                // the side view, these are built directly in display coordinates with no
                // transform.
                var dim = new esgDimension(outerFlawBounds.Left, y1, outerFlawBounds.Right, y1, 0.8f, "");
                dim.BarHeight = d2 + 2;
                systemLayer.Add(dim);

                dim = new esgDimension(outerFlawBounds.Center.X, y1 + d2, outerFlawBounds.Center.X, y1 - d2, 0.8f, "");
                dim.BarHeight = d2 + 2;
                dim.TextPosition = esgDimension.TextPositions.Left;
                systemLayer.Add(dim);
            }

            if (ShowDimPosition) {
                // Position runs from X 0 to the left edge at the Z center, and from Z 0 to the
                // near edge at y1 - d2.
                var dim = new esgDimension(0, y1, outerFlawBounds.Left, y1, 0.8f, "");
                dim.BarHeight = 0;
                systemLayer.Add(dim);

                dim = new esgDimension(outerFlawBounds.Center.X, 0, outerFlawBounds.Center.X, y1 - d2, 0.8f, "");
                dim.BarHeight = 0;
                dim.TextPosition = esgDimension.TextPositions.Left;
                systemLayer.Add(dim);
            }

            if (ShowAnnotation) {
                // The callout points at the center and its leader ends 3 units past the right edge
                // and below y1 - d2.
                var c = new esgCallOut(new esgPoint(outerFlawBounds.Center.X, y1), new esgPoint(outerFlawBounds.Right + 3, y1 - d2 - 3), Name);
                c.LineColor = Controller.Options.DimensionLineColor;
                c.ShowDivider = false;
                systemLayer.Add(c);
            }
        }

        /// <summary>
        /// Appends one Defect element with each stored value as an attribute and, when set, the
        /// custom outline as a child DefectGeometry element. UUID and Highlighted are not written.
        /// </summary>
        public void XmlSave(XmlElement nodeRoot) {
            var nd = nodeRoot.OwnerDocument.CreateElement("Defect");
            nodeRoot.AppendChild(nd);
            nd.AddAttribute("Name", _name);
            nd.AddAttribute("MaxAmplitude", _maxAmplitude);
            nd.AddAttribute("X1", _x1);
            nd.AddAttribute("X2", _x2);
            nd.AddAttribute("Y1", _y1);
            nd.AddAttribute("Y2", _y2);
            nd.AddAttribute("Z1", _z1);
            nd.AddAttribute("Z2", _z2);
            nd.AddAttribute("TransferValue", _transferValue);
            nd.AddAttribute("Angle", _angle);
            nd.AddAttribute("SkipNum", _skipNum);
            nd.AddAttribute("RefGain", _refGain);
            nd.AddAttribute("ScanGain", _scanGain);
            nd.AddAttribute("IndexFront", _indexFront);
            nd.AddAttribute("IndexCenter", _indexCenter);
            nd.AddAttribute("IndexBack", _indexBack);
            nd.AddAttribute("SoundPathFront", _soundPathFront);
            nd.AddAttribute("SoundPathCenter", _soundPathCenter);
            nd.AddAttribute("SoundPathBack", _soundPathBack);
            nd.AddAttribute("Type", _type);
            nd.AddAttribute("Status", _status);
            nd.AddAttribute("Rescan", _rescan);
            nd.AddAttribute("Comments", _comments);
            nd.AddAttribute("WelderId", _welderId);
            nd.AddAttribute("Visible", _visible);
            if (DefectGeometry != null)
                DefectGeometry.XMLNodeSave(nd.AddElement("DefectGeometry"));

        }

        /// <summary>
        /// Reads an element written by XmlSave. The constructor is given an empty UUID, so each
        /// load assigns a new GUID. Extents go through the constructor and are not reordered, while
        /// the other values go through their setters. A DefectGeometry child that is an element
        /// becomes the custom outline.
        /// </summary>
        public static Defect XMLLoad(XmlElement nodeDefect) {
            var ret = new Defect(nodeDefect.GetAttribute("Name"),
                                    nodeDefect.GetAttributeDouble("X1"),
                                    nodeDefect.GetAttributeDouble("X2"),
                                    nodeDefect.GetAttributeDouble("Y1"),
                                    nodeDefect.GetAttributeDouble("Y2"),
                                    nodeDefect.GetAttributeDouble("Z1"),
                                    nodeDefect.GetAttributeDouble("Z2"),
                                    nodeDefect.GetAttributeDouble("MaxAmplitude"),
                                    ""
                                    );
            ret.Angle = nodeDefect.GetAttributeDouble("Angle");
            ret.SkipNum = nodeDefect.GetAttributeInt("SkipNum");
            ret.RefGain = nodeDefect.GetAttributeDouble("RefGain");
            ret.ScanGain = nodeDefect.GetAttributeDouble("ScanGain");
            ret.TransferValue = nodeDefect.GetAttributeDouble("TransferValue");

            ret.IndexFront = nodeDefect.GetAttributeDouble("IndexFront");
            ret.IndexCenter = nodeDefect.GetAttributeDouble("IndexCenter");
            ret.IndexBack = nodeDefect.GetAttributeDouble("IndexBack");
            ret.SoundPathFront = nodeDefect.GetAttributeDouble("SoundPathFront");
            ret.SoundPathCenter = nodeDefect.GetAttributeDouble("SoundPathCenter");
            ret.SoundPathBack = nodeDefect.GetAttributeDouble("SoundPathBack");
            ret.Type = nodeDefect.GetAttribute("Type");
            ret.Status = nodeDefect.GetAttribute("Status");
            ret.Rescan = nodeDefect.GetAttributeBool("Rescan");
            ret.Comments = nodeDefect.GetAttribute("Comments");
            ret.WelderId = nodeDefect.GetAttribute("WelderId");
            ret.Visible = nodeDefect.GetAttributeBool("Visible");
            var grf = nodeDefect.SelectSingleNode("DefectGeometry");
            if (grf is XmlElement)
                ret.DefectGeometry = esgGraphic.LoadFromXML(grf as XmlElement);
            return ret;
        }

        /// <summary>
        /// Draws a custom outline in the top view as lines. It adds a vertical line from y1 to y2
        /// at the X of each bounding point of geom, then horizontal lines at y1 and y2 from the
        /// leftmost to the rightmost X. Example: points at X 1, 3 and 2 give three verticals and
        /// edges from 1 to 3.
        /// </summary>
        public void BuildTopView(esgLayer layer, esgGraphic geom, double y1, double y2, Pen pen) {
            var l = geom.BoundingPoints().Select(p => p.X);

            // NaN means no value yet, so the first X sets both. With no bounding points, no
            // verticals are added and both edges are drawn with NaN ends.
            double Left = double.NaN;
            double Right = double.NaN;
            foreach (var x in l) {
                layer.Add(new esgLine(pen, x, y1, x, y2) { Hilighted = Highlighted });
                if (double.IsNaN(Left) || x < Left) Left = x;
                if (double.IsNaN(Right) || x > Right) Right = x;
            }
            layer.Add(new esgLine(pen, Left, y1, Right, y1) { Hilighted = Highlighted });
            layer.Add(new esgLine(pen, Left, y2, Right, y2) { Hilighted = Highlighted });
        }

    }
}
