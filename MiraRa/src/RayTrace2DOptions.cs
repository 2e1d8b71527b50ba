/*
 * Plain data holder for ray-trace settings: render flags, default velocities, a reflection cap, Z
 * and a geometry tag to exclude.
 */
namespace MiraRa
{
    public class RayTrace2DOptions
    {
        public bool RenderCompress;

        public bool _Debug;

        public bool ForceRefraction;

        /// <summary>
        /// The copy is shallow, but every field is a value type or an immutable string, so edits to
        /// the copy never reach the source.
        /// </summary>
        public RayTrace2DOptions Clone()
        {
            return this.MemberwiseClone() as RayTrace2DOptions;
        }

        public float DefaultVelocityShear = 1f;

        public float DefaultVelocityLong = 1f;

        public bool RenderShear = true;

        public double Z = double.NaN;

        public int _intMaxReflections = 100;

        public string ExcludeGeometryTag = "";
    }
}
