/*
 * Holds a material's ray-tracing behaviour as an immutable record: the flags, a trace priority and
 * the scene material are set once in the constructor and exposed as get-only properties.
 */
using System.Collections.Concurrent;

using NDTLib;


namespace MiraRa
{
    public class MaterialInteractionProperties : IMaterialInterationProperties
    {
        public bool CanRayTrace { get; }
        public bool AbsorbRay { get; }
        public bool CanReflect { get; }
        public bool CanRefract { get; }

        // Natural numbers for rays to trace through.
        public int RayTracePriority { get; }

        // NDT Scene Material
        public SceneMaterial Material { get; }
        /// <summary>
        /// The parameter order (CanRayTrace, CanReflect, CanRefract, AbsorbRay, ...) differs from
        /// the property declaration order, so callers passing positional booleans must follow this
        /// signature.
        /// </summary>
        public MaterialInteractionProperties(bool CanRayTrace, bool CanReflect, bool CanRefract,
            bool AbsorbRay, int RayTracePriority, SceneMaterial Material)
        {
            this.CanRayTrace = CanRayTrace;
            this.CanReflect = CanReflect;
            this.CanRefract = CanRefract;
            this.AbsorbRay = AbsorbRay;
            this.RayTracePriority = RayTracePriority;
            this.Material = Material;
        }
    }
}
