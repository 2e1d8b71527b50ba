/*
 * Holds an immutable table that maps each transducer face to its channel mapping values (mapping
 * type, start channel and two axis flips). Each face is keyed by its transducer's friendly name
 * plus its face identifier. Lookups for unknown faces fall back to shared default values, and each
 * With call returns a new table instead of changing the old one. BuildXMLNode writes one Mapping
 * element per entry and ParseXMLNode reads them back, so the two must agree on element and
 * attribute names.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using ZennoRia.UTObjects.PhasedArray3D;
using System.Xml;
using SYTAREX.Services;

namespace ZennoRia.PA
{
    public class TransducerAndFaceChannelMappings
    {
        public static readonly TransducerAndFaceChannelMappings Empty = new TransducerAndFaceChannelMappings(ImmutableDictionary<TransducerAndFace, TransducerMappingValues>.Empty);
        public ImmutableDictionary<TransducerAndFace, TransducerMappingValues> Mappings { get; }

        public TransducerAndFaceChannelMappings(ImmutableDictionary<TransducerAndFace, TransducerMappingValues> mappings)
        {
            Mappings = mappings;
        }

        public TransducerMappingValues GetMapping(IPATransducerFace3D face)
        {
            var key = new TransducerAndFace(face.Transducer3D.FriendlyName, face.TransducerFaceIdentifier);
            // A face never added to the table gets DefaultValues rather than an error, so callers
            // can look up any face.
            if (!Mappings.ContainsKey(key))
                return TransducerMappingValues.DefaultValues;
            var val = Mappings[key];
            return val;
        }

        /// <summary>
        /// ToImmutableDictionary throws if two faces share the same friendly name and face
        /// identifier.
        /// </summary>
        public static TransducerAndFaceChannelMappings Default(IEnumerable<IPATransducerFace3D> faces)
            => new TransducerAndFaceChannelMappings(
                    faces.ToImmutableDictionary(f => new TransducerAndFace(f), f => TransducerMappingValues.DefaultValues));

        public TransducerAndFaceChannelMappings With(IPATransducerFace3D face, TransducerMappingValues val) => With(new TransducerAndFace(face), val);
        /// <summary>
        /// SetItem replaces an existing entry for the key or adds a new one, and the current
        /// instance keeps its old contents.
        /// </summary>
        public TransducerAndFaceChannelMappings With(TransducerAndFace key, TransducerMappingValues val)
            => new TransducerAndFaceChannelMappings(Mappings.SetItem(key, val));


        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            var root = doc.CreateElement("ChannelMappings");
            PopulateXMLNode(root);
            return root;
        }
        protected void PopulateXMLNode(XmlElement node)
        {
            // Entries come out in the dictionary's enumeration order, which does not follow
            // insertion order.
            foreach(var kvp in Mappings)
            {
                var mapping = node.OwnerDocument.CreateElement("Mapping");
                mapping.AddAttribute("Transducer", kvp.Key.Transducer);
                mapping.AddAttribute("Face", kvp.Key.Face);
                mapping.AddAttribute("MappingType", kvp.Value.MappingType);
                mapping.AddAttribute("StartChannel", kvp.Value.StartChannelIndex);
                mapping.AddAttribute("FlipAxis1", kvp.Value.FlipAxis1);
                mapping.AddAttribute("FlipAxis2", kvp.Value.FlipAxis2);
                node.AppendChild(mapping);
            }
        }
        public static TransducerAndFaceChannelMappings ParseXMLNode(XmlElement node)
        {
            Dictionary<TransducerAndFace, TransducerMappingValues> mappings = new Dictionary<TransducerAndFace, TransducerMappingValues>();
            foreach(XmlElement e in node.ChildNodes)
            {
                // The name match ignores case, so "mapping" also counts, and any other element
                // name is skipped.
                if (string.Compare(e.Name, "Mapping", true) == 0)
                {
                    var key = new TransducerAndFace(e.GetAttributeString("Transducer", ""), e.GetAttributeString("Face",""));
                    // Missing attributes fall back to "", false, false and 0, so a missing
                    // MappingType yields "" rather than the "Type1" of DefaultValues.
                    var val = new TransducerMappingValues(
                        e.GetAttributeString("MappingType",""),
                        e.GetAttributeBool("FlipAxis1", false),
                        e.GetAttributeBool("FlipAxis2", false),
                        e.GetAttributeInt("StartChannel", 0));
                    // Indexer assignment means a later Mapping with the same Transducer and Face
                    // replaces an earlier one instead of throwing.
                    mappings[key] = val;
                }
            }
            return new TransducerAndFaceChannelMappings(mappings.ToImmutableDictionary());
        }
    }

    /// <summary>
    /// Without an Equals override, the struct's default equality compares both strings, which lets
    /// a key built freshly from a face find an existing dictionary entry.
    /// </summary>
    public struct TransducerAndFace
    {
        public string Transducer { get; }
        public string Face { get; }

        public TransducerAndFace(string Transducer, string Face)
        {
            this.Transducer = Transducer;
            this.Face = Face;
        }
        public TransducerAndFace(IPATransducerFace3D face)
        {
            Transducer = face.Transducer3D.FriendlyName;
            Face = face.TransducerFaceIdentifier;
        }
    }

    public class TransducerMappingValues
    {
        public string MappingType { get; }
        public bool FlipAxis1 { get; }
        public bool FlipAxis2 { get; }
        public int StartChannelIndex { get; }

        public TransducerMappingValues(string MappingType, bool FlipAxis1, bool FlipAxis2, int StartChannelIndex)
        {
            this.MappingType = MappingType;
            this.FlipAxis1 = FlipAxis1;
            this.FlipAxis2 = FlipAxis2;
            this.StartChannelIndex = StartChannelIndex;
        }

        /// <summary>
        /// Each null argument keeps the current value, so With(FlipAxis1: true) copies everything
        /// else; MappingType cannot be set to null this way.
        /// </summary>
        public TransducerMappingValues With(
            string MappingType = null,
            bool? FlipAxis1 = null,
            bool? FlipAxis2 = null,
            int? StartChannelIndex = null)
        => new TransducerMappingValues(
                MappingType ?? this.MappingType,
                FlipAxis1 ?? this.FlipAxis1,
                FlipAxis2 ?? this.FlipAxis2,
                StartChannelIndex ?? this.StartChannelIndex);

        /// <summary>
        /// Shared fallback used by GetMapping and Default: type "Type1", no flips, start channel 0.
        /// </summary>
        public static readonly TransducerMappingValues DefaultValues = new TransducerMappingValues("Type1", false, false, 0);
    }
}
