using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using MiraRa._3D.RayTracing;

namespace MiraRa._3D
{
    /// <summary>
    /// One segment of a 3-D beam: Incoming is the path that ends at this node's hit, and the four
    /// optional children are the reflected and refracted compression and shear segments that leave
    /// it. The root has a zero-length path at the source and no Parameters.
    /// </summary>
    public class BeamNode3D
    {
        public BeamTree3D Tree;

        /// <summary>
        /// The trace step that made this node; null for the root.
        /// </summary>
        public RayTraceParameters Parameters;

        public BeamNode3D Parent;

        public RayTraceResult Incoming;

        public BeamNode3D ReflectCompress;
        public BeamNode3D ReflectShear;
        public BeamNode3D RefractCompress;
        public BeamNode3D RefractShear;

        /// <summary>
        /// Where the incoming path ends.
        /// </summary>
        public Point3D Point => Incoming.Point;

        public SoundModes SoundMode => Incoming.SoundMode;

        #region Descriptors

        /// <summary>
        /// How this node leaves its parent; null for the root.
        /// </summary>
        public BeamNodeDescriptor GetBeamNodeDescriptor() => Parameters?.BeamNodeDescriptor;

        /// <summary>
        /// The way from the root to this node (the root itself is not part of it). With
        /// <paramref name="reverse"/> the way back from this node to the root, as a beam coming the
        /// other way meets it: see <see cref="CalcBackwardsBeamNodeDescriptorForParent"/>.
        /// </summary>
        public BeamPathDescriptor GetBeamPathDescriptor(bool reverse = false)
        {
            if (!reverse)
                return new BeamPathDescriptor(ParentChainInclusive
                    .Select(nd => nd.GetBeamNodeDescriptor())
                    .Reverse()
                    .Skip(1));

            var backwards = new List<BeamNodeDescriptor>();
            var node = this;
            while (node.Parent?.Parent != null)
            {
                backwards.Add(CalcBackwardsBeamNodeDescriptorForParent(node.Parent, node));
                node = node.Parent;
            }
            return new BeamPathDescriptor(backwards);
        }

        /// <summary>
        /// Travelling the path backwards, the beam meets the parent's boundary coming along the
        /// node's segment and leaves along the parent's segment: the boundary does what it did
        /// forwards (the node's reflect or refract), and the beam leaves in the parent's mode.
        /// </summary>
        public static BeamNodeDescriptor CalcBackwardsBeamNodeDescriptorForParent(BeamNode3D parent, BeamNode3D node)
        {
            var forward = node.GetBeamNodeDescriptor();
            if (forward == null) throw new ArgumentException("the root has no descriptor", nameof(node));
            return BeamNodeDescriptor.GetBeamNodeDescriptor(forward.ReflectRefract, parent.Incoming.SoundMode);
        }

        #endregion

        #region Tree navigation

        /// <summary>
        /// Children in the order reflect compression, reflect shear, refract compression, refract shear.
        /// </summary>
        public IEnumerable<BeamNode3D> ChildNodes
        {
            get
            {
                if (ReflectCompress != null) yield return ReflectCompress;
                if (ReflectShear != null) yield return ReflectShear;
                if (RefractCompress != null) yield return RefractCompress;
                if (RefractShear != null) yield return RefractShear;
            }
        }

        /// <summary>
        /// Every node below this one, depth first.
        /// </summary>
        public IEnumerable<BeamNode3D> AllChildren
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

        public IEnumerable<BeamNode3D> ParentChainInclusive
        {
            get
            {
                for (var nd = this; nd != null; nd = nd.Parent)
                    yield return nd;
            }
        }

        public IEnumerable<BeamNode3D> ParentChainExclusive => ParentChainInclusive.Skip(1);

        /// <summary>
        /// Number of segments from the root: 0 for the root, 1 for the first segment.
        /// </summary>
        public int Depth => ParentChainExclusive.Count();

        public BeamNode3D GetChild(BeamNodeDescriptor desc)
        {
            if (desc == null) return null;
            if (desc.SoundMode == SoundModes.Compression)
                return desc.ReflectRefract == ReflectRefract.Reflect ? ReflectCompress : RefractCompress;
            if (desc.SoundMode == SoundModes.Shear)
                return desc.ReflectRefract == ReflectRefract.Reflect ? ReflectShear : RefractShear;
            return null;
        }

        /// <summary>
        /// Hangs <paramref name="child"/> under this node in the slot its Parameters name.
        /// </summary>
        public void SetChild(BeamNode3D child)
        {
            var desc = child.GetBeamNodeDescriptor();
            if (desc == null) throw new ArgumentException("the node has no trace parameters", nameof(child));
            child.Parent = this;
            if (desc.SoundMode == SoundModes.Compression)
            {
                if (desc.ReflectRefract == ReflectRefract.Reflect) ReflectCompress = child;
                else RefractCompress = child;
            }
            else
            {
                if (desc.ReflectRefract == ReflectRefract.Reflect) ReflectShear = child;
                else RefractShear = child;
            }
        }

        /// <summary>
        /// Unlinks the whole subtree below this node.
        /// </summary>
        public void ClearChildren()
        {
            foreach (var c in ChildNodes.ToList())
                c.ClearChildren();
            ReflectCompress = null;
            ReflectShear = null;
            RefractCompress = null;
            RefractShear = null;
        }

        /// <summary>
        /// Ends the beam <paramref name="distance"/> along this node's incoming path: the path is
        /// cut there and the children are dropped.
        /// </summary>
        public void ChopAtDistance(double distance)
        {
            var path = Incoming.TravelPath;
            Incoming = Incoming.CutAtPointAlongPath(path.tAtDistance(Math.Max(0, Math.Min(distance, path.Length))));
            ClearChildren();
        }

        #endregion

        #region Walks

        /// <summary>
        /// Depth-first walk that carries a value down each branch: acc(node, valueAbove) gives the
        /// node's value, and its children start from it. Stops when search(node, valueAbove,
        /// nodeValue) returns true. The start node itself is left out unless
        /// <paramref name="includeStartNode"/> is set, so a walk from the root starts with the
        /// first segment.
        /// </summary>
        public bool SearchWalkTree<T>(Func<BeamNode3D, T, T, bool> search, Func<BeamNode3D, T, T> acc, T curr,
            bool includeStartNode = false)
        {
            var value = curr;
            if (includeStartNode)
            {
                value = acc(this, curr);
                if (search(this, curr, value)) return true;
            }
            foreach (var child in ChildNodes)
                if (child.SearchWalkTree(search, acc, value, true))
                    return true;
            return false;
        }

        /// <summary>
        /// <see cref="SearchWalkTree{T}"/> over the whole subtree.
        /// </summary>
        public void WalkTree<T>(Func<BeamNode3D, T, T> acc, T curr, bool includeStartNode = false)
        {
            SearchWalkTree((_, __, ___) => false, acc, curr, includeStartNode);
        }

        #endregion

        public override string ToString() => (GetBeamPathDescriptor().ToString() is var s && s.Length > 0 ? s : "root") + " " + Point;
    }
}
