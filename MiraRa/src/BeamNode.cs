using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MathUtils;
using SYTAREX.Services.Extensions;

namespace MiraRa
{
    /// <summary>
    /// One segment of a sound beam. Its four optional children are the reflected and refracted
    /// compression and shear waves produced where it meets a boundary.
    /// </summary>
    public class BeamNode
    {
        #region Properties

        public BeamNode Parent;
        private BeamNodeDescriptor ThisNodeDescriptor;
        public BeamNode ReflectCompressNode;
        public BeamNode ReflectShearNode;
        public BeamNode RefractCompressNode;
        public BeamNode RefractShearNode;
        public SoundModes SoundMode;
        public esgPoint StartPoint;
        public esgGraphic Geometry;
        public esgGraphic Reflector;
        public esgLine IntersectRefLine;

        public esgLine
            StartIntersectRefLine; // used for special case generating the beam annot when the parent node stops the beam at its start point

        public (ISceneSolidObject2D sceneSolidObject2D,
            SurfaceNormalDirection surfaceNormalDirection)? SolidObjectRefractInteraction;

        public esgGraphic Annotation; // used for rendering debug annotations along with the beam
        /// <summary>
        /// Marks a ray that meets a segment in infinitely many points, as when it runs along a
        /// collinear edge.
        /// </summary>
        public bool IsInfinite; //whether the Ray used to create this node intersects a line at a single point or an infinite number of points (beam ends on a vertex that's collinear with a line or line segment)
        public double Length;
        public float Velocity;
        public double _reflectionCoefficient;
        private double _dblAngleIntersect;
        private esgPoint _point;
        #endregion

        #region Info Related to 3d Traveltime Computation

        public bool IncomingBeamIsStraightLine = true;
        public double IncomingBeamStartWorldAngle;
        public double IncomingBeamStartVelocity;
        public double IncomingBeamEndWorldAngle;
        public double IncomingBeamEndVelocity;
        public double IncomingBeamTravelTime;

        public MiraRa._3D.ITravelPath NonStraightTravelPath;

        public double TravelTimeIfNotStraightLine;

        #endregion

        #region Methods

        #region Constructors
        public BeamNode(BeamNode parent, BeamNodeDescriptor desc, esgPoint point)
        {
            ThisNodeDescriptor = desc;
            Parent = parent;
            Point = point;
        }

        #endregion

        #region To/From Descriptors

        public BeamNodeDescriptor GetBeamNodeDescriptor() => ThisNodeDescriptor;

        public BeamPathDescriptor GetBeamPathDescriptor() => new BeamPathDescriptor(ParentChainInclusive
            .Select(nd => nd.GetBeamNodeDescriptor())
            .Reverse()
            .Skip(1)); // skip the root; it's just a placeholder

        #endregion

        #region Tree Navigation
        public IEnumerable<BeamNode> ParentChainInclusive
        {
            get
            {
                return Parent == null
                    ? new[] {this}
                    : MoreLinq.MoreEnumerable.Prepend(Parent.ParentChainInclusive, this);
            }
        }

        public IEnumerable<BeamNode> ParentChainExclusive
        {
            get { return Parent == null ? Enumerable.Empty<BeamNode>() : Parent.ParentChainInclusive; }
        }

        #endregion

        #region Computations/Transformations/Projections

        public esgPoint Point
        {
            get { return _point; }
            set { _point = value; }
        }

        public double TimeOfFlight
        {
            // This assumes Velocity is non-zero; a zero velocity gives infinity or NaN.
            get { return this.Length / this.Velocity; }
        }

        /// <summary>
        ///     Angle of intersection, stored as the acute angle (values above 90 are folded to 180 - value)
        /// </summary>
        public double AngleIntersect
        {
            get
            {
                return _dblAngleIntersect;
            }
            set
            {
                // Folding keeps the angle in 0–90 as long as the input is in 0–180. For example,
                // 120 is stored as 60.
                if (value > 90)
                {
                    _dblAngleIntersect = 180 - value;
                    return;
                }
                _dblAngleIntersect = value;
            }
        }

        #endregion

        #region Child Node Methods

        /// <summary>
        /// Children always come in this order: reflect compression, reflect shear, refract
        /// compression, refract shear. The traversals below rely on this order.
        /// </summary>
        public IEnumerable<BeamNode> ChildNodes
        {
            get
            {
                if (ReflectCompressNode != null)
                    yield return ReflectCompressNode;
                if (ReflectShearNode != null)
                    yield return ReflectShearNode;
                if (RefractCompressNode != null)
                    yield return RefractCompressNode;
                if (RefractShearNode != null)
                    yield return RefractShearNode;
            }
        }

        public IEnumerable<BeamNodeDescriptor> ValidChildNodeDescriptors
        {
            get
            {
                if (ReflectCompressNode != null)
                    yield return BeamNodeDescriptor.ReflectComp;
                if (ReflectShearNode != null)
                    yield return BeamNodeDescriptor.ReflectShear;
                if (RefractCompressNode != null)
                    yield return BeamNodeDescriptor.RefractComp;
                if (RefractShearNode != null)
                    yield return BeamNodeDescriptor.RefractShear;
            }
        }

        public IEnumerable<BeamNode> AllChildren
        {
            get
            {
                foreach (var child in ChildNodes)
                {
                    yield return child;
                    foreach (var grandchild in child.AllChildren) yield return grandchild;
                }
            }
        }

        /// <summary>
        /// Depth-first search of the subtree rooted at this node. The search function is called with the list
        /// of nodes visited on the path so far and the current node.
        /// </summary>
        /// <param name="search"></param>
        /// <returns>true if the search function returned true for some node</returns>
        public bool SearchWalkTree(Func<List<BeamNode>, BeamNode, bool> search) =>
            this._searchWalkTree(
                new List<BeamNode>(),
                new BeamPathDescriptor(),
                search);

        private bool _searchWalkTree(
            List<BeamNode> parents,
            BeamPathDescriptor desc,
            Func<List<BeamNode>, BeamNode, bool> search)
        {
            if (search(parents, this))
                return true;

            foreach (var childDesc in this.ValidChildNodeDescriptors)
                if (this.GetChild(childDesc)
                    ._searchWalkTree(
                        parents.With(this).ToList(),
                        desc.Append(childDesc),
                        search))
                    return true;

            return false;
        }

        public int NumChildNodes
        {
            get
            {
                int numchildren = 0;
                if (ReflectCompressNode != null)
                    ++numchildren;
                if (ReflectShearNode != null)
                    ++numchildren;
                if (RefractCompressNode != null)
                    ++numchildren;
                if (RefractShearNode != null)
                    ++numchildren;

                return numchildren;
            }
        }

        public BeamNode FirstChildNode
        {
            get
            {
                if (ReflectCompressNode != null)
                    return ReflectCompressNode;
                if (ReflectShearNode != null)
                    return ReflectShearNode;
                if (RefractCompressNode != null)
                    return RefractCompressNode;
                if (RefractShearNode != null)
                    return RefractShearNode;
                else return null;
            }
        }

        #endregion

        #region Unused Stuff

        #region Gets/Sets

        public double ReflectionCoefficient
        {
            get { return _reflectionCoefficient; }
            set { this._reflectionCoefficient = value; }
        }

        #endregion

        public double LengthAtClosestPointTo(esgPoint p)
        {
            var line = new esgLine(StartPoint, Point);
            var intersect = line.ClosestPointToSegment(p);
            var _ = line.ClosestPointToLine(p);
            return intersect.Distance(line.Start);
        }

        public esgPoint PointAtLength(double length)
        {
            var line = new esgLine(StartPoint, Point);
            return line.PointAlongLine(length);
        }

        #endregion

        public void ClearChildren()
        {
            // Clearing happens depth first, so the whole subtree is unlinked from the bottom up.
            foreach (var c in ChildNodes)
            {
                c.ClearChildren();
            }
            this.ReflectCompressNode = null;
            this.ReflectShearNode = null;
            this.RefractCompressNode = null;
            this.RefractShearNode = null;
        }

        public BeamNode GetChild(BeamNodeDescriptor desc)
        {
            if (desc.SoundMode == SoundModes.Compression)
                return desc.ReflectRefract == ReflectRefract.Reflect
                    ? ReflectCompressNode
                    : RefractCompressNode;
            if (desc.SoundMode == SoundModes.Shear)
                return desc.ReflectRefract == ReflectRefract.Reflect
                    ? ReflectShearNode
                    : RefractShearNode;
            // A descriptor with a sound mode other than these two gives null.
            return null;
        }

        #region Computations/Transformations/Operations

        public ITravelPath TravelPath(BeamTree bt)
        {
            // Straight segments rebuild a constant-velocity path in the XZ plane at the tree's
            // ExtrudeZ; curved ones use the stored path.
            if (this.IncomingBeamIsStraightLine)
            {
                var start_pt = this.StartPoint.ToPoint3DXZ(bt.ExtrudeZ);
                var end_pt = this.Point.ToPoint3DXZ(bt.ExtrudeZ);
                return new ConstantTravelPath(start_pt, end_pt, this.Velocity);
            }
            else return this.NonStraightTravelPath;
        }

        private Vector3D GetNormalVector(esgLine line, Vector3D rayDirection)
        {
            // Using the vector (1.0, 0.0, -slope), we get the vector normal to simply the
            // line, lying on the xz-plane

            // x-component of (1.0, 0.0, -slope)
            var x1 = line.End.X - line.Start.X;
            // -z-component of (1.0, 0.0, -slope)
            var z1 = line.Start.Y - line.End.Y;

            // normalize the vector
            var magnitude = Math.Sqrt(Math.Pow(x1, 2) + Math.Pow(z1, 2));

            // (z1, 0, x1) is perpendicular to the line's direction (x1, −z1) in the XZ plane.
            var vect = new Vector3D(z1 / magnitude, 0, x1 / magnitude);

            // Dot product to check if the beam impacts "from above" or "from below"
            if (MathNet.Numerics.LinearAlgebra.Vector<double>.Build.DenseOfArray(
                    new[] {vect.X, vect.Y, vect.Z})
                .DotProduct(
                    MathNet.Numerics.LinearAlgebra.Vector<double>.Build.DenseOfArray(
                        new[] {rayDirection.X, rayDirection.Y, rayDirection.Z})) > 0)
                vect.Negate();

            return vect;
        }
        /// <summary>
        /// Creates a new <see cref="RayTraceResult"/> which represents a beam Node. Must call after
        /// computatons to determine things such as IncomingBeamTravelTime.
        /// The particular things that are stored in a RayTraceResult that aren't stored in a BeamNode are:
        /// <list type="">
        /// <item>TravelPath</item>
        /// <item>devDept.Geometry.Vector3D (the normal to the parent's <see cref="IntersectRefLine"/>)</item>
        /// <item>devDept.Geometry.Vector3D (the normal to <see cref="IntersectRefLine"/>)</item>
        /// </list>
        /// </summary>
        /// <param name="bt">
        /// The <see cref="BeamTree"/> of which this node is a part; queries ExtrudeZ to set the second dimension (esgPoint fields
        /// technically speaking only represent two-dimensional points)
        /// </param>
        /// <returns></returns>
        public RayTraceResult AsRayTraceResult(BeamTree bt)
        {
            var pt = this.Point.ToPoint3DXZ(bt.ExtrudeZ);

            ITravelPath travelPath = TravelPath(bt);

            // When there is no parent or reference line, NaN vectors stand in, so any use of them
            // shows up as NaN.
            var prevNormal = Parent?.IntersectRefLine == null
                ? new Vector3D(Double.NaN, Double.NaN, Double.NaN)
                : GetNormalVector(
                    this.Parent.IntersectRefLine,
                    this.Parent.TravelPath(bt).PathCurve.EndTangent);

            var currNormal = IntersectRefLine == null
                ? new Vector3D(Double.NaN, Double.NaN, Double.NaN)
                : GetNormalVector(
                    this.IntersectRefLine,
                    travelPath.PathCurve.EndTangent);

            return new RayTraceResult(
                currNormal,
                IsInfinite,
                null,
                null,
                SoundMode,
                travelPath,
                new MathUtils.ImmutableRay3D(travelPath.PathCurve.StartPoint, prevNormal),
                null);
        }

        #endregion
        /// <summary>
        /// Does a depth-first traversal of the subtree rooted at this node. Calls acc at every node in the
        /// subtree. The first time you call acc it will be with curr as a second parameter.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the value built from a node and from the result of previous acc calls.
        /// </typeparam>
        /// <param name="acc">Left-biased binary function to recursively describe how to build a value for a particular subtree</param>
        /// <param name="curr"></param>
        /// <param name="includeStartNode"></param>
        public void WalkTree<T>(Func<BeamNode, T, T> acc, T curr, bool includeStartNode = false)
        {
            // The search never succeeds, so the whole subtree is visited.
            this.SearchWalkTree((_, __, ___) => false, acc, curr, includeStartNode);
        }

        /// <summary>
        /// Does a depth-first traversal of the subtree rooted at this node. Calls acc at every node in the
        /// subtree. The first time you call acc it will be with curr as a second parameter.
        ///
        /// This is a combination of a reduce (i.e. ienumerable.reduce((a,b) => a + b)) and a DFS.
        /// Keep in mind this type parameter can just as easily be a List.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the value built from a node and from the result of previous acc calls.
        /// </typeparam>
        /// <param name="search">Stops the traversal when it returns true for a node, its incoming value and its new value</param>
        /// <param name="acc">Left-biased binary function to recursively describe how to build a value for a particular subtree</param>
        /// <param name="curr"></param>
        /// <param name="includeStartNode"></param>
        public bool SearchWalkTree<T>(
            Func<BeamNode, T, T, bool> search,
            Func<BeamNode, T, T> acc,
            T curr,
            bool includeStartNode = false)
        {
            // With includeStartNode false, the start node's value is not applied and the node is
            // not searched; its children are still visited.
            var @new = includeStartNode ? acc(this, curr) : curr;
            if (includeStartNode && search(this, curr, @new))
                return true;
            foreach (var child in ChildNodes)
            {
                // Children are always called with includeStartNode true, and each child
                // starts from this node's value, so siblings do not build on each other.
                if (child.SearchWalkTree(search, acc, @new, true))
                    return true;
            }

            return false;
        }
        #endregion
    }
}
