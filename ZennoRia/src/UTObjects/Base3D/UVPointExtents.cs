namespace ZennoRia.UTObjects.Base3D
{
    /// <summary>
    /// Where a line through a point on a transducer face leaves the face: along axis 1 (U) at
    /// Axis1Min/Axis1Max and along axis 2 (V) at Axis2Min/Axis2Max.
    /// </summary>
    public class UVPointExtents
    {
        public UVPoint Axis1Min { get; set; }
        public UVPoint Axis1Max { get; set; }
        public UVPoint Axis2Min { get; set; }
        public UVPoint Axis2Max { get; set; }
    }
}
