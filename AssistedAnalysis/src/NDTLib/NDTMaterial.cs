/*
 * Immutable material records with longitudinal and shear velocity, density, impedance and state,
 * plus a scene pairing of two such materials under the names TrueMaterial and RayTraceMaterial.
 * Both types compare by value rather than by reference, so they behave consistently as dictionary
 * keys or in sets. Changes go through With, which builds a new instance and copies every property
 * that is not given. NDTMaterial instances come from the constructor, the two preset properties,
 * or an XML element.
 */
using System;

using System.Collections.Generic;
using System.Xml;

using SYTAREX.Services;
namespace NDTLib
{
    /// <summary>
    /// The two materials may be the same instance or differ, and equality takes both into account.
    /// </summary>
    public class SceneMaterial : IEquatable<SceneMaterial>
    {
        public NDTMaterial TrueMaterial { get; }
        public NDTMaterial RayTraceMaterial { get; }

        /// <summary>
        /// Uses the one material for both roles, so TrueMaterial and RayTraceMaterial hold the same
        /// reference.
        /// </summary>
        public SceneMaterial(NDTMaterial TrueMaterialAndRayTraceMaterial)
        {
            TrueMaterial = TrueMaterialAndRayTraceMaterial;
            RayTraceMaterial = TrueMaterialAndRayTraceMaterial;
        }

        public SceneMaterial(NDTMaterial TrueMaterial, NDTMaterial RayTraceMaterial)
        {
            this.TrueMaterial = TrueMaterial;
            this.RayTraceMaterial = RayTraceMaterial;
        }

        /// <summary>
        /// A null argument means "keep the current value", so With cannot set a property to null;
        /// use the two-argument constructor for that.
        /// </summary>
        public SceneMaterial With(NDTMaterial TrueMaterial = null, NDTMaterial RayTraceMaterial = null)
        {
            return new SceneMaterial(TrueMaterial ?? this.TrueMaterial, RayTraceMaterial ?? this.RayTraceMaterial);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SceneMaterial);
        }

        public bool Equals(SceneMaterial other)
        {
            // The default comparer treats two null properties as equal and otherwise calls
            // NDTMaterial.Equals, so two pairs built from separate but identical materials compare
            // equal.
            return other != null &&
                   EqualityComparer<NDTMaterial>.Default.Equals(TrueMaterial, other.TrueMaterial) &&
                   EqualityComparer<NDTMaterial>.Default.Equals(RayTraceMaterial, other.RayTraceMaterial);
        }

        public override int GetHashCode()
        {
            // Each property is hashed with the same comparer that Equals uses, so pairs that
            // compare equal also hash equal.
            int hashCode = 345867349;
            hashCode = hashCode * -1521134295 + EqualityComparer<NDTMaterial>.Default.GetHashCode(TrueMaterial);
            hashCode = hashCode * -1521134295 + EqualityComparer<NDTMaterial>.Default.GetHashCode(RayTraceMaterial);
            return hashCode;
        }

        public static bool operator ==(SceneMaterial material1, SceneMaterial material2)
        {
            // Going through EqualityComparer makes null == null true and a null against a non-null
            // false, without calling a member on a null reference.
            return EqualityComparer<SceneMaterial>.Default.Equals(material1, material2);
        }

        public static bool operator !=(SceneMaterial material1, SceneMaterial material2)
        {
            return !(material1 == material2);
        }
    }

    public class NDTMaterial : IEquatable<NDTMaterial>
    {
        public NDTMaterial(string Name, float VelocityLong, float VelocityShear, float Density, float Impedance, MaterialStates MaterialState)
        {
            this.Name = Name;
            this.VelocityLong = VelocityLong;
            this.VelocityShear = VelocityShear;
            this.Density = Density;
            this.Impedance = Impedance;
            this.MaterialState = MaterialState;
        }

        public string Name { get; }
        public float VelocityLong { get; }
        public float VelocityShear { get; }
        public float Density { get; }
        public float Impedance { get; }
        public MaterialStates MaterialState { get; }

        /// <summary>
        /// Example: Water.With(Density: 2f) keeps the name "Water", both velocities, Impedance 1.48
        /// and Liquid, and changes only Density. Impedance is not recalculated from the new values.
        /// </summary>
        public NDTMaterial With(string Name = null, float? VelocityLong = null, float? VelocityShear = null, float? Density = null, float? Impedance = null, MaterialStates? MaterialState = null)
        {
            return new NDTMaterial(Name ?? this.Name,
                                   VelocityLong ?? this.VelocityLong,
                                   VelocityShear ?? this.VelocityShear,
                                   Density ?? this.Density,
                                   Impedance ?? this.Impedance,
                                   MaterialState ?? this.MaterialState);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as NDTMaterial);
        }

        public bool Equals(NDTMaterial other)
        {
            // Floats are compared exactly, so values that differ only by rounding make two
            // materials unequal.
            return other != null &&
                   Name == other.Name &&
                   VelocityLong == other.VelocityLong &&
                   VelocityShear == other.VelocityShear &&
                   Density == other.Density &&
                   Impedance == other.Impedance &&
                   MaterialState == other.MaterialState;
        }

        public override int GetHashCode()
        {
            // Combines the same six properties that Equals compares, so equal materials also hash
            // equal.
            var hashCode = -2002273020;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
            hashCode = hashCode * -1521134295 + VelocityLong.GetHashCode();
            hashCode = hashCode * -1521134295 + VelocityShear.GetHashCode();
            hashCode = hashCode * -1521134295 + Density.GetHashCode();
            hashCode = hashCode * -1521134295 + Impedance.GetHashCode();
            hashCode = hashCode * -1521134295 + MaterialState.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(NDTMaterial material1, NDTMaterial material2)
        {
            return EqualityComparer<NDTMaterial>.Default.Equals(material1, material2);
        }

        public static bool operator !=(NDTMaterial material1, NDTMaterial material2)
        {
            return !(material1 == material2);
        }

        /// <summary>
        /// Each read creates a new instance, which is equal by value to earlier reads but never the
        /// same reference. For Water the shear velocity is 0.
        /// </summary>
        public static NDTMaterial Water => new NDTMaterial("Water", 1.48f, 0, 1f, 1.48f, MaterialStates.Liquid);
        public static NDTMaterial GenericWedgeDamper => new NDTMaterial("GenericWedgeDamper", 1.48f, 1f, 1f, 1.48f, MaterialStates.Solid);

        /// <summary>
        /// Passes fallbacks of an empty name, 0 for each numeric value and MaterialStates.Unknown
        /// for the state, so the constructor receives a value for every property.
        /// </summary>
        public static NDTMaterial ParseFromBeamToolStyleXMLNode(XmlElement node)
        {
            return new NDTMaterial(sytarexXML.GetString(node, "_Name", ""),
                                   sytarexXML.GetFloat(node, "LongVelocity", 0),
                                   sytarexXML.GetFloat(node, "ShearVelocity", 0),
                                   sytarexXML.GetFloat(node, "Density", 0),
                                   sytarexXML.GetFloat(node, "Impedance", 0),
                                   node.GetAttributeEnum("MaterialState", MaterialStates.Unknown));
        }
    }
}
