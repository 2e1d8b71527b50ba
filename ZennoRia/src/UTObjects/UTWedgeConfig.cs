/*
 * Two settings classes that hold only default values and have no methods. UTWedgeConfig describes
 * a wedge's geometry, angle, carbide insets, velocity and material. UTTransducerConfig describes a
 * transducer's size, shape, frequency, part number and channel numbers.
 */
using ZennoRia.UTObjects.Traditional;
using System.Linq;

namespace ZennoRia.UTObjects
{
    public class UTWedgeConfig
    {
        public float ExitPosition;
        public float FrontY = 0;
        public float ExitPoint = 16; // will represent exit point from the front, if mirrored, exit point from back
        public float BackHeight = 6;
        public float FrontHeight = 25;
        public float RoofAngle = 0;
        public bool Mirror;
        public float FrontSlope;
        public float Angle = 40.5f;
        public float Length = 42;
        public float ExitPointOffsetY = 0;
        public float ActualVelocity = 2.4f;
        /// <summary>
        /// The three carbide insets are auto-properties, unlike the other members, which are
        /// fields, and each defaults to 4.
        /// </summary>
        public float CarbideInsetSide { get; set; } = 4;
        public float CarbideInsetFront { get; set; } = 4;
        public float CarbideInsetBack { get; set; } = 4;
        public float Width = 20;
        public float TransducerInset;
        public float DampingGrooveDepth = 2;
        /// <summary>
        /// MaterialName defaults to an empty string rather than null.
        /// </summary>
        public string MaterialName = "";
    }
    public class UTTransducerConfig
    {
        public float Diameter = 10;
        public float Width = 10;
        public float Height = 8;
        public float Length = 10;
        public float KFactor = 0.93f;
        public float DBDrop = -12;

        /// <summary>
        /// Diameter and Width, Height and Length all carry defaults, whichever shape type is
        /// chosen.
        /// </summary>
        public UTTransducerType ShapeType = UTTransducerType.Round;
        public float Frequency = 5;
        public string PartNumber = "";
        public int StartChannel = 1;
        /// <summary>
        /// StartChannel defaults to 1, while EndChannel and ThirdChannel default to 0.
        /// </summary>
        public int EndChannel = 0;
        public int ThirdChannel = 0;
    }
}
