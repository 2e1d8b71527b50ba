/*
 * Models a weld bevel as a closed polygon that is symmetric about x = 0. The left profile runs
 * from the top-left point down to the bottom-left point, MirrorPoints appends its mirror image in
 * reverse order, and a final closing point repeats the first. With a four-point left profile and
 * the closing point, Count is 9, so the named indexes are top-left 0, bottom-left 3, bottom-right
 * 4 and top-right 7. Dimension properties read and write these slots directly, so they all depend
 * on that point order. The snapping methods cut the left and right profiles out, project their
 * ends onto the piece's outer and inner circles, and rebuild a clone with arc midpoints.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using MiraRa;
using MathUtils;
using System.Xml;
using SYTAREX.Services;
using ZennoRia.UTObjects.Weld.Regions;

namespace ZennoRia
{
    public class esgWeldBevel : esgCompositPolygon
    {

        /// <summary>
        /// Index of the upper root point on the left side. The other three root indexes are derived
        /// from it, mirrored across the point list.
        /// </summary>
        int _intRootLeftTopIndex = 1;
        /// <summary>
        /// Written to and read from XML as the Mirror attribute. When the attribute is missing on
        /// load, it becomes true.
        /// </summary>
        public bool Mirror = true;
        /// <summary>
        /// Replaced by ScaleHeight with the new height.
        /// </summary>
        public double PieceThickness = 18d;

#region constructors

        /// <summary>
        /// Sets up the drawing defaults, including a very faint gray fill (alpha 20 of 255) with a
        /// dim gray outline.
        /// </summary>
        public esgWeldBevel()
            : base()
        {
            Name="esgWeldBevel";
            _Tag = "WeldBevel";
            Reflective = true;
            Snappable = false;
            _Category = GeometryCategories.Miscellaneous;
            FillStyle = new SolidBrush(Color.FromArgb(20, Color.Gray));
            LineColor = Color.DimGray;
        }

        /// <summary>
        /// Makes a new instance and has Copy carry over the state of this one, so the result is a
        /// copy of the same concrete type.
        /// </summary>
        public override esgGraphic Clone()
        {
            esgWeldBevel C = new esgWeldBevel();
            C.Copy(this);
            return C;
        }

#endregion

#region properties

        public int RootLeftTopIndex
        {
            get { return _intRootLeftTopIndex; }
            set { _intRootLeftTopIndex = value; }
        }

        public int RootLeftBottomIndex
        {
            get { return _intRootLeftTopIndex + 1; }
        }

        public int RootRightTopIndex
        {
            // Mirror of the left root index, counted back from TopRightIndex. With Count 9 and the
            // left index 1, this gives 7 - 1 = 6.
            get { return TopRightIndex - _intRootLeftTopIndex; }
        }

        public int RootRightBottomIndex
        {
            get { return RootRightTopIndex - 1; }
        }

        public esgPoint RootLeftTopPoint
        {
            get { return Points[RootLeftTopIndex]; }
        }

        public esgPoint RootLeftBottomPoint
        {
            get { return Points[RootLeftBottomIndex]; }
        }

        public esgPoint RootRightTopPoint
        {
            get { return Points[RootRightTopIndex]; }
        }

        public esgPoint RootRightBottomPoint
        {
            get { return Points[RootRightBottomIndex]; }
        }

        /// <summary>
        /// The left and right root points sit at -value/2 and +value/2, centred on x = 0.
        /// </summary>
        public float RootGapWidth
        {
            get{ return (float)Math.Abs(RootLeftTopPoint.X-RootRightTopPoint.X);}
            set 
            {
                // With 7 points or fewer (a three-point half), the lower root index equals the
                // bottom corner, so only the upper root points are moved.
                if(Points.Count > 7)
                {
                    Points[RootRightBottomIndex]=new esgPoint(value / 2, RootRightBottomPoint.Y, PointTypes.vertex);
                    Points[RootLeftBottomIndex]=new esgPoint(-value / 2, RootLeftBottomPoint.Y, PointTypes.vertex);
                }
                Points[RootRightTopIndex]=new esgPoint(value / 2,RootRightTopPoint.Y, PointTypes.vertex);
                Points[RootLeftTopIndex]=new esgPoint(-value / 2,RootLeftTopPoint.Y, PointTypes.vertex);
            }
        }

        /// <summary>
        /// Returns 0 when the profile has no separate lower root points (Count of 7 or less).
        /// </summary>
        public float RootGapHeight
        {
            get 
            {
                if (Points.Count > 7)
                    return (float)Math.Abs(RootLeftTopPoint.Y - RootLeftBottomPoint.Y);
                else return 0;
            }
            set
            {
                if (Points.Count > 7)
                {
                    // Moves each lower root point to lie straight below its upper point, value
                    // units lower.
                    Points[RootLeftBottomIndex] = new esgPoint(RootLeftTopPoint.X, RootLeftTopPoint.Y - value, PointTypes.vertex);
                    Points[RootRightBottomIndex] = new esgPoint(RootRightTopPoint.X, RootRightTopPoint.Y - value, PointTypes.vertex);
                }
            }
        }

        /// <summary>
        /// Horizontal distance between the two top corners (index 0 and Count-2).
        /// </summary>
        public float CapWidth
        {
            get 
            {
                return (float)Math.Abs(TopRightPoint.X - TopLeftPoint.X);
            }
        }

        /// <summary>
        /// Horizontal distance between the two bottom corners (the middle pair of the list).
        /// </summary>
        public float TopWidth
        {
            get
            {
                return (float)Math.Abs(BottomRightPoint.X - BottomLeftPoint.X);
            }
        }

        public esgPoint TopLeftPoint
        {
            get { return Points[TopLeftIndex]; }
            // While the polygon is closed, the last point duplicates the first, so both are
            // written to keep the outline shut.
            set { if (Closed) LastPoint = value; FirstPoint = value; }
        }

        public esgPoint TopRightPoint
        {
            get { return Points[TopRightIndex]; }
            set { Points[TopRightIndex] = value; }
        }

        public esgPoint GapLeftPoint
        {
            get { return Points[TopLeftIndex + 1]; }
        }

        public esgPoint GapRightPoint
        {
            get { return Points[TopRightIndex - 1]; }
        }

        public esgPoint BottomRightPoint
        {
            get { return Points[BottomRightIndex]; }
            set { Points[BottomRightIndex] = value; }
        }

        public esgPoint BottomLeftPoint
        {
            get { return Points[BottomLeftIndex]; }
            set { Points[BottomLeftIndex] = value; }
        }

        /// <summary>
        /// Point count of one side, excluding the closing point. With Count 9 this is 4.
        /// </summary>
        public int HalfPointsCount
        {
            get { return (Points.Count-1) / 2;  }
        }

        protected virtual int TopLeftIndex
        {
            get { return 0; }
        }

        /// <summary>
        /// The last point is the closing duplicate, so the right top corner is second from the end.
        /// </summary>
        protected virtual int TopRightIndex
        {
            get { return Points.Count - 2; }
        }

        /// <summary>
        /// Last point of the left half. With Count 9 this is (9-1)/2 - 1 = 3.
        /// </summary>
        protected virtual int BottomLeftIndex
        {
            get { return ((Points.Count - 1) / 2) - 1; }
        }

        protected virtual int BottomRightIndex
        {
            get { return (Points.Count - 1) / 2; }
        }

        /// <summary>
        /// The left side lies at negative X, so the width is the negated X of the top-left point.
        /// The setter goes through TopLeftPoint so that the closing point follows it.
        /// </summary>
        public float LeftCapWidth
        {
            get { return (float)(-(Points[TopLeftIndex].X)); }
            set { TopLeftPoint = new esgPoint(-value, Points[TopLeftIndex].Y, PointTypes.vertex); }
        }

        /// <summary>
        /// The profile hangs below y = 0, so heights are negated Y values.
        /// </summary>
        public float LeftCapHeight
        {
            get { return (float)(-(Points[TopLeftIndex + 1].Y)); }
            set { esgPoint P = Points[TopLeftIndex + 1]; P.Y = -value; Points[TopLeftIndex + 1] = P; }
        }

        public float LeftRootWidth
        {
            get { return (float)(-(Points[BottomLeftIndex].X)); }
            set { esgPoint P = Points[BottomLeftIndex]; P.X = -value; Points[BottomLeftIndex] = P; }
        }

        public float LeftRootHeight
        {
            get { return (float)Math.Abs(Points[BottomLeftIndex].Y - Points[BottomLeftIndex - 1].Y); }
            // Keeps the bottom corner fixed and moves the point above it to sit value units
            // higher.
            set { esgPoint P = Points[BottomLeftIndex - 1]; P.Y = Points[BottomLeftIndex].Y + value; Points[BottomLeftIndex - 1] = P; }
        }

        public float RightCapWidth
        {
            get { return (float)(Points[TopRightIndex].X); }
            set { esgPoint P = Points[TopRightIndex]; P.X =value; Points[TopRightIndex] = P; }
        }

        public float RightCapHeight
        {
            get { return (float)(-(Points[TopRightIndex - 1].Y)); }
            set { esgPoint P = Points[TopRightIndex - 1]; P.Y = -value; Points[TopRightIndex - 1] = P; }
        }

        public float RightRootWidth
        {
            get { return (float)(Points[BottomRightIndex].X); }
            set { esgPoint P = Points[BottomRightIndex]; P.X = value; Points[BottomRightIndex] = P; }
        }

        public float RightRootHeight
        {
            get { return (float)Math.Abs(Points[BottomRightIndex].Y - Points[BottomRightIndex + 1].Y); }
            // Keeps the bottom corner fixed and moves the next point along the list (the first
            // point going back up the right side) to sit value units higher.
            set { esgPoint P = Points[BottomRightIndex + 1]; P.Y = Points[BottomRightIndex].Y + value; Points[BottomRightIndex + 1] = P; }
        }

        public float LeftCapAngle
        {
            get 
            {
                esgPoint P = Points[TopLeftIndex];
                return (float)(Points[TopLeftIndex + 1].Angle(ref P) - 90);
            }
            // Moves the top-left corner sideways so that its edge to the next point leans by the
            // angle over LeftCapHeight. For example, 30° with a cap height of 2 gives tan 30° × 2
            // ≈ 1.155, so the corner sits about 1.155 left of the next point.
            set
            { 
                esgPoint P=TopLeftPoint;
                P.X = Points[TopLeftIndex + 1].X - (float)(Math.Tan(Angles.Radians(value)) * LeftCapHeight);
                TopLeftPoint = P;
            }
        }

        public float LeftRootAngle
        {
            get
            {
                esgPoint P = Points[BottomLeftIndex];
                return (float)(270 - Points[BottomLeftIndex - 1].Angle(ref P));
            }
            set
            {
                esgPoint P = Points[BottomLeftIndex];
                // Only the X of the bottom-left corner changes; its Y and the point above it stay
                // put.
                P.X = Points[BottomLeftIndex - 1].X - (float)(Math.Tan(Angles.Radians(value)) * LeftRootHeight);
                Points[BottomLeftIndex] = P;
            }
        }

        public float RightCapAngle
        {
            get
            {
                esgPoint P = Points[TopRightIndex];
                return (float)(90 - Points[TopRightIndex-1].Angle(ref P));
            }
            set
            {
                esgPoint P = Points[TopRightIndex];
                // Same construction as LeftCapAngle, mirrored: the offset is added so the right
                // top corner moves to the right.
                P.X = Points[TopRightIndex - 1].X + (float)(Math.Tan(Angles.Radians(value)) * RightCapHeight);
                Points[TopRightIndex] = P;
            }
        }

        public float RightRootAngle
        {
            get
            {
                esgPoint P = Points[BottomRightIndex+1];
                return (float)(Points[BottomRightIndex].Angle(ref P) - 90);
            }
            set
            {
                esgPoint P = Points[BottomRightIndex];
                // Moves the bottom-right corner, measuring from the point after it along the list.
                P.X = Points[BottomRightIndex + 1].X + (float)(Math.Tan(Angles.Radians(value)) * RightRootHeight);
                Points[BottomRightIndex] = P;
            }
        }

        public float NeckWidth
        {
            get{ return (float)Math.Abs(Points[TopLeftIndex+1].X-Points[TopRightIndex-1].X);}
        }

        public float RootWidth
        {
            get
            {
                // Starting at 10000, the result stays 10000 when no mirrored pair is closer than
                // that.
                double MinDistance=10000,DistanceLines;
                esgLine TempLine=new esgLine();
                for (int i = 0; i < HalfPointsCount; i++)
                {
                    TempLine.Start = Points[i];
                    // Pairs point i with its mirror counterpart, Count - i - 2. For example, with
                    // Count 9, i = 0 pairs with 7 and i = 3 pairs with 4.
                    TempLine.End = Points[Points.Count - i - 2];
                    DistanceLines = TempLine.Length;
                    if (DistanceLines < MinDistance)
                        MinDistance = DistanceLines;
                }
                return (float)MinDistance;
            }
        }
#endregion
#region public methods

        public esgLine LineLeftCap()
        {
            return null;
        }
        public void MirrorPoints()
        {
            // The index starts at the original last point and counts down, so points added inside
            // the loop are never visited. The reverse order makes the mirrored side continue the
            // outline back up to the top.
            for (int i = Points.Count-1; i >= 0; i--)
            {
                    Points.Add(new esgPoint(-Points[i].X,Points[i].Y,Points[i].PointType));
            }
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Converts the handle number to a point index. The two top corners and the two bottom
            // corners only allow horizontal dragging.
            handleNumber--;
            if(handleNumber==0 || handleNumber==Points.Count-2 || handleNumber==HalfPointsCount || handleNumber==HalfPointsCount-1)
                return Cursors.SizeWE;
            else
                if (handleNumber == -2)
                    return Cursors.Arrow;
                else return Cursors.SizeAll;
        }

        public void ScaleHeight(double NewHeight)
        {
            // Assumes the top sits at y = 0 and the bottom corners at negative Y. For example, a
            // bottom at -18 with a new height of 24 gives a factor of 1.333, so a point at -6
            // moves to -8.
            double ScalingFactor=NewHeight/-BottomLeftPoint.Y;
            // Skips index 0, the top-right corner and the closing point, so the top corners keep
            // their Y values.
            for (int i = 1; i < Points.Count-2; i++)
            {
                Points[i] = new esgPoint(Points[i].X, Points[i].Y * ScalingFactor, Points[i].PointType);
            }
            PieceThickness = NewHeight;
        }

#endregion
#region new methods
#region profile
        /// <summary>
        /// Returns the left side from top to bottom, so Start is the top corner and LastPoint is
        /// the bottom corner.
        /// </summary>
        public esgCompositPolyline ProfileLeft()
        {
            esgCompositPolyline Polyline1 = new esgCompositPolyline();
            Polyline1._Tag = "WeldBevelLeft";
            for (int i = 0; i <= BottomLeftIndex; i++)
                Polyline1.Append(Points[i]);
            return Polyline1;
        }
        public esgCompositPolyline ProfileRight()
        {
            esgCompositPolyline Polyline1 = new esgCompositPolyline();
            Polyline1._Tag = "WeldBevelRight";
            // Walks backwards through the list, so the right profile also runs from top to bottom,
            // matching ProfileLeft.
            for (int i = TopRightIndex; i >= BottomRightIndex; i--)
                Polyline1.Append(Points[i]);
            return Polyline1;
        }

        /// <summary>
        /// Keeps each end's direction from the centre and changes only its distance. The top end
        /// moves onto the outer circle (OD/2) and the bottom end onto the inner circle (ID/2). The
        /// profile passed in is modified.
        /// </summary>
        public void SnapProfileToIDOD(SubjectPiece SubjectPiece, esgCompositPolyline Profile)
        {
            esgPoint IDODCenter=SubjectPiece.IDODCenter;
            Profile.Start = IDODCenter.Project(SubjectPiece.OD / 2, IDODCenter.Angle(Profile.Start), PointTypes.vertex);
            Profile.LastPoint = IDODCenter.Project(SubjectPiece.ID / 2, IDODCenter.Angle(Profile.LastPoint), PointTypes.vertex);
        }

        /// <summary>
        /// The Top cap snaps to the outer circle and the Bottom cap to the inner circle. The cap
        /// passed in is modified before the polygon is built from it.
        /// </summary>
        public esgCompositPolygon SnapCapToIDOD(SubjectPiece SubjectPiece, esgArc3pt cap, WeldBevelRegionCap.CapTypes type, esgArc3pt pieceArc)
        {
            float Radius = SubjectPiece.OD / 2;
            if (type == WeldBevelRegionCap.CapTypes.Bottom)
                Radius = SubjectPiece.ID / 2;
            esgPoint IDODCenter = SubjectPiece.IDODCenter;
            cap.Start = IDODCenter.Project(Radius, IDODCenter.Angle(cap.Start), PointTypes.vertex);
            cap.End = IDODCenter.Project(Radius, IDODCenter.Angle(cap.End), PointTypes.vertex);
            // The cap's height is corrected by how far its centre is from the midpoint of the
            // piece arc. It grows for a Top cap and shrinks otherwise.
            double HeightChange = cap.Center.Distance(pieceArc.CenterArc);
            if (type == WeldBevelRegionCap.CapTypes.Top)
                cap.Height += HeightChange;
            else cap.Height -= HeightChange;
            // A negative height is turned positive by swapping the end points, which keeps the
            // same bulge with a positive height.
            if (cap.Height < 0)
            {
                esgPoint Temp = cap.Start;
                cap.Start = cap.End;
                cap.End = Temp;
                cap.Height = -cap.Height;
            }
            esgCompositPolygon SnappedIDOD = new esgCompositPolygon();
            SnappedIDOD.Reflective=true;
            SnappedIDOD.FillStyle = cap.FillStyle;
            SnappedIDOD.LineColor = cap.LineColor;
            // The closed polygon runs from cap start, through the cap midpoint and cap end, to the
            // piece arc midpoint.
            SnappedIDOD.AddPoint(cap.Start);
            SnappedIDOD.AddPoint(cap.CenterArc);
            SnappedIDOD.AddPoint(cap.End);
            SnappedIDOD.AddPoint(pieceArc.CenterArc);
            SnappedIDOD.ClosePolygon();
            return SnappedIDOD;
        }

        /// <summary>
        /// Projects the line's ends onto the chosen circle, changing the line passed in. Returns an
        /// arc through those ends and the piece arc's midpoint.
        /// </summary>
        public esgArc3pt SnapLineToIDOD(SubjectPiece SubjectPiece, esgLine line, WeldBevelRegionCap.CapTypes type, esgArc3pt pieceArc)
        {
            float Radius = SubjectPiece.OD / 2;
            if (type == WeldBevelRegionCap.CapTypes.Bottom)
                Radius = SubjectPiece.ID / 2;
            esgPoint IDODCenter = SubjectPiece.IDODCenter;
            line.Start = IDODCenter.Project(Radius, IDODCenter.Angle(line.Start), PointTypes.vertex);
            line.End = IDODCenter.Project(Radius, IDODCenter.Angle(line.End), PointTypes.vertex);
            return new esgArc3pt(line.Start,line.End,pieceArc.CenterArc);
        }

#endregion

        /// <summary>
        /// Writes the snapped profile ends into a clone, so this instance is left unchanged. The
        /// clone gets two extra arc midpoints, which makes its Count two larger.
        /// </summary>
        public esgWeldBevel SnapWeldGeometryToIDOD(SubjectPiece subjectPiece, out esgArc3pt topArc, out esgArc3pt bottomArc)
        {
            esgCompositPolyline ProfileLeft = this.ProfileLeft();
            esgCompositPolyline ProfileRight = this.ProfileRight();
            SnapProfileToIDOD(subjectPiece, ProfileLeft);
            SnapProfileToIDOD(subjectPiece, ProfileRight);
            esgWeldBevel SnappedGeometry = (esgWeldBevel)this.Clone();
            SnappedGeometry.TopLeftPoint = ProfileLeft.Start;
            SnappedGeometry.BottomLeftPoint = ProfileLeft.LastPoint;
            SnappedGeometry.BottomRightPoint = ProfileRight.LastPoint;
            SnappedGeometry.TopRightPoint = ProfileRight.Start;

            esgLine TopChord = new esgLine(ProfileLeft.Start, ProfileRight.Start);
            // r - sqrt(r² - (c/2)²) is the sagitta, meaning the arc height of chord c. For
            // example, r = 50 and c = 60 give 50 - 40 = 10. A chord longer than the diameter gives
            // the square root of a negative number, which is NaN.
            float TopRadius = (float)(subjectPiece.OD / 2 - 0.5 * Math.Sqrt(4 * Math.Pow(subjectPiece.OD / 2, 2) -
                                                     Math.Pow(TopChord.Length, 2)));
            topArc =
                new esgArc3pt(ProfileLeft.Start, ProfileRight.Start, TopRadius);
            // Inserted just before the closing point, so the bottom indexes do not shift.
            SnappedGeometry.Points.Insert(SnappedGeometry.TopRightIndex+1, topArc.CenterArc);

            esgLine BottomChord = new esgLine(ProfileLeft.LastPoint, ProfileRight.LastPoint);
            float BottomRadius = (float)(subjectPiece.ID / 2 - 0.5 * Math.Sqrt(4 * Math.Pow(subjectPiece.ID / 2, 2) -
                                                     Math.Pow(BottomChord.Length, 2)));
            bottomArc =
                new esgArc3pt(ProfileLeft.LastPoint, ProfileRight.LastPoint, (double)BottomRadius);
            // After the first insert, Count is one larger, but the integer halving leaves
            // BottomLeftIndex where it was. This inserts the point between the two bottom corners.
            // On the returned shape, TopRightIndex (Count-2) now refers to the top arc midpoint.
            SnappedGeometry.Points.Insert(SnappedGeometry.BottomLeftIndex+1, bottomArc.CenterArc);
            return SnappedGeometry;
        }
#endregion

        #region XMLManagment

        public virtual XmlElement BuildXMLNode(XmlDocument doc)
        {
            // Stores the base geometry under a WeldGeometry element and then adds the Mirror flag,
            // which XMLNodeLoad reads back.
            XmlElement Geometry = doc.CreateElement("WeldGeometry");
            XMLNodeSave(Geometry);
            Geometry.AddAttribute("Mirror", Mirror); 
            return Geometry;
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            Mirror = Node.GetAttributeBool("Mirror", true);
        }
#endregion

        #region regions
        public string RegionsTable
        {
            get
            {
                return "";
            }
        }
#endregion
    }
}
