using System;
using MiraRa._3D.RayTracing;

namespace MiraRa._3D
{
    /// <summary>
    /// What happened at the boundary a beam node starts from: reflected or refracted, and the
    /// wave mode of the segment that leaves it. A node's children are named by these four values.
    /// </summary>
    public sealed class BeamNodeDescriptor : IEquatable<BeamNodeDescriptor>
    {
        public static readonly BeamNodeDescriptor ReflectComp = new BeamNodeDescriptor(ReflectRefract.Reflect, SoundModes.Compression);
        public static readonly BeamNodeDescriptor ReflectShear = new BeamNodeDescriptor(ReflectRefract.Reflect, SoundModes.Shear);
        public static readonly BeamNodeDescriptor RefractComp = new BeamNodeDescriptor(ReflectRefract.Refract, SoundModes.Compression);
        public static readonly BeamNodeDescriptor RefractShear = new BeamNodeDescriptor(ReflectRefract.Refract, SoundModes.Shear);

        public ReflectRefract ReflectRefract { get; }
        public SoundModes SoundMode { get; }

        public BeamNodeDescriptor(ReflectRefract reflectRefract, SoundModes soundMode)
        {
            ReflectRefract = reflectRefract;
            SoundMode = soundMode;
        }

        /// <summary>
        /// One of the four shared descriptors; a sound mode other than compression or shear has none.
        /// </summary>
        public static BeamNodeDescriptor GetBeamNodeDescriptor(ReflectRefract reflectRefract, SoundModes soundMode)
        {
            if (soundMode == SoundModes.Compression)
                return reflectRefract == ReflectRefract.Reflect ? ReflectComp : RefractComp;
            if (soundMode == SoundModes.Shear)
                return reflectRefract == ReflectRefract.Reflect ? ReflectShear : RefractShear;
            throw new ArgumentException("no beam node descriptor for sound mode " + soundMode);
        }

        /// <summary>
        /// Names as ToString writes them: ReflectComp, ReflectShear, RefractComp, RefractShear.
        /// </summary>
        public static bool TryParse(string text, out BeamNodeDescriptor descriptor)
        {
            switch (text?.Trim())
            {
                case nameof(ReflectComp): descriptor = ReflectComp; return true;
                case nameof(ReflectShear): descriptor = ReflectShear; return true;
                case nameof(RefractComp): descriptor = RefractComp; return true;
                case nameof(RefractShear): descriptor = RefractShear; return true;
                default: descriptor = null; return false;
            }
        }

        public override string ToString() =>
            (ReflectRefract == ReflectRefract.Reflect ? "Reflect" : "Refract")
            + (SoundMode == SoundModes.Compression ? "Comp" : "Shear");

        public bool Equals(BeamNodeDescriptor other) =>
            !ReferenceEquals(other, null) && other.ReflectRefract == ReflectRefract && other.SoundMode == SoundMode;

        public override bool Equals(object obj) => Equals(obj as BeamNodeDescriptor);

        public override int GetHashCode() => ((int)ReflectRefract * 397) ^ (int)SoundMode;

        public static bool operator ==(BeamNodeDescriptor a, BeamNodeDescriptor b) =>
            ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);

        public static bool operator !=(BeamNodeDescriptor a, BeamNodeDescriptor b) => !(a == b);
    }
}
