using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace MiraRa._3D
{
    /// <summary>
    /// The way from the root of a beam tree to one node, as the descriptors of the nodes passed
    /// (the root itself is not part of it). Immutable: Append and Prepend give new paths.
    /// Printed as the node names joined by a separator, e.g. "RefractShear-ReflectShear".
    /// </summary>
    public sealed class BeamPathDescriptor : IEnumerable<BeamNodeDescriptor>, IEquatable<BeamPathDescriptor>
    {
        public static readonly BeamPathDescriptor RefractComp = new BeamPathDescriptor(new[] { BeamNodeDescriptor.RefractComp });
        public static readonly BeamPathDescriptor RefractShear = new BeamPathDescriptor(new[] { BeamNodeDescriptor.RefractShear });
        public static readonly BeamPathDescriptor RefractComp_ReflectComp = new BeamPathDescriptor(new[] { BeamNodeDescriptor.RefractComp, BeamNodeDescriptor.ReflectComp });
        public static readonly BeamPathDescriptor RefractShear_ReflectShear = new BeamPathDescriptor(new[] { BeamNodeDescriptor.RefractShear, BeamNodeDescriptor.ReflectShear });

        private readonly ImmutableList<BeamNodeDescriptor> _nodes;

        public BeamPathDescriptor()
        {
            _nodes = ImmutableList<BeamNodeDescriptor>.Empty;
        }

        public BeamPathDescriptor(IEnumerable<BeamNodeDescriptor> nodes)
        {
            _nodes = ImmutableList.CreateRange(nodes);
        }

        public int Count => _nodes.Count;

        public BeamNodeDescriptor this[int index] => _nodes[index];

        public BeamPathDescriptor Append(BeamNodeDescriptor node) => new BeamPathDescriptor(_nodes.Add(node));

        public BeamPathDescriptor Prepend(BeamNodeDescriptor node) => new BeamPathDescriptor(_nodes.Insert(0, node));

        /// <summary>
        /// The same nodes in the same order.
        /// </summary>
        public bool Matches(BeamPathDescriptor other) => other != null && _nodes.SequenceEqual(other._nodes);

        /// <summary>
        /// True when this path is a proper start of <paramref name="other"/>, so other runs through
        /// the node this path leads to.
        /// </summary>
        public bool IsSubPathOf(BeamPathDescriptor other) =>
            other != null && Count < other.Count && _nodes.SequenceEqual(other._nodes.Take(Count));

        public string ToPathString(string separator) => string.Join(separator, _nodes.Select(n => n.ToString()));

        /// <summary>
        /// Reads what ToPathString writes; an empty string is the empty path (the root). Throws on
        /// an unknown name.
        /// </summary>
        public static BeamPathDescriptor FromPathString(string text, string separator)
        {
            if (string.IsNullOrWhiteSpace(text)) return new BeamPathDescriptor();
            if (!TryParse(text, out var result, separator))
                throw new FormatException("not a beam path: " + text);
            return result;
        }

        /// <summary>
        /// False, with a null result, for an empty text or an unknown name.
        /// </summary>
        public static bool TryParse(string text, out BeamPathDescriptor result, string separator)
        {
            result = null;
            if (string.IsNullOrWhiteSpace(text)) return false;
            var nodes = new List<BeamNodeDescriptor>();
            foreach (var part in text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!BeamNodeDescriptor.TryParse(part, out var node)) return false;
                nodes.Add(node);
            }
            result = new BeamPathDescriptor(nodes);
            return true;
        }

        public override string ToString() => ToPathString(",");

        public IEnumerator<BeamNodeDescriptor> GetEnumerator() => _nodes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public bool Equals(BeamPathDescriptor other) => Matches(other);

        public override bool Equals(object obj) => Equals(obj as BeamPathDescriptor);

        public override int GetHashCode() => _nodes.Aggregate(17, (h, n) => h * 31 + n.GetHashCode());
    }
}
