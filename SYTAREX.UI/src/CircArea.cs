using System;
using System.Linq;
using System.Text;
using System.Data;
using SYTAREX.Services;

namespace SYTAREX.UI
{
    public class CircArea
    {
        #region "Constructors/Destructors"
        public CircArea()
        {
        }

        /// <summary>
        /// Loads through the XML setter, which leaves Diameter unset, so callers must assign it
        /// before reading angles or positions.
        /// </summary>
        public CircArea(String XML)
        {
            this.XML = XML;
        }

        #endregion

        #region "Data"
        private String uuidReferenceComponent = "";
        private CalculationPriority calcPriority;
        private Distance diameter;
        /// <summary>
        /// NaN marks a joint length that has not been set.
        /// </summary>
        private Distance jointLength = Distance.AsNaN();
        private Distance circWidth;
        private Distance axialCenter;
        private Distance axialLength;
        /// <summary>
        /// Default center is 90 degrees and default depth is 2 until changed or loaded.
        /// </summary>
        private Angle circCenter = SYTAREX.UI.Angle.FromDegrees(Convert.ToDecimal(90));
        private Distance depth = new SYTAREX.UI.Distance(Convert.ToDecimal(2));
        private String depthFrom = "OD";
        #endregion

        #region "Properties"
        public String UUIDReferenceComponent
        {
            get
            {
                return this.uuidReferenceComponent;
            }
            set
            {
                this.uuidReferenceComponent = value;
            }
        }
        public CalculationPriority CalculationPriority
        {
            get
            {
                return this.calcPriority;
            }
            set
            {
                this.calcPriority = value;
            }
        }
        /// <summary>
        /// Gets or sets the diameter of the pipe/pin where the feature is being calculated.
        /// </summary>
        public Distance Diameter
        {
            get
            {
                return this.diameter;
            }
            set
            {
                this.diameter = value;
            }
        }
        /// <summary>
        /// Gets or sets the joint length.
        /// </summary>
        public Distance JointLength
        {
            get
            {
                return this.jointLength;
            }
            set
            {
                this.jointLength = value;
            }
        }
        /// <summary>
        /// Gets the circumference of the pipe/pin of the feature being calculated.
        /// </summary>
        public Distance Circumference
        {
            get
            {
                // Circumference is π times the diameter. For example, a diameter of 10 gives about
                // 31.416.
                return new Distance((decimal)((Distance)(decimal)Math.PI * this.diameter));
            }
        }
        public Distance Depth
        {
            get
            {
                return this.depth;
            }
            set
            {
                this.depth = value;
            }
        }
        public String DepthFrom
        {
            get
            {
                return depthFrom;
            }
            set
            {
                depthFrom = value;
            }
        }
        /// <summary>
        /// Gets or sets the Angle of the center of the defect along the circumference of the 
        /// 
        /// The value is relative to the Zero-Angle location of the defect (cutup left reference).
        /// </summary>
        public Angle CircAngleCenter
        {
            get
            {
                return this.circCenter;
            }
            set
            {
                this.circCenter = value;
            }
        }
        public Angle CircAngleEnd
        {
            get
            {
                // End is the center plus half the width's sweep, which depends on the current
                // Diameter.
                return Angle.FromDegrees(this.circCenter.Degrees + this.CircWidthSweep / 2);
            }
            set
            {
                // Read the start before touching center or width, because CircAngleStart is
                // derived from both. The start stays fixed, the center moves to the middle of the
                // clockwise sweep, and the width is rebuilt from that sweep.
                var startAngle = this.CircAngleStart;
                var sweep = Angle.DegreesSweepClockwise(startAngle, value);
                this.circCenter = Angle.FromDegrees(startAngle.Degrees + sweep / 2);
                this.circWidth = new Distance((decimal)Angle.DegreesToArcLength(sweep, this.diameter));
            }
        }
        public Angle CircAngleStart
        {
            get
            {
                return Angle.FromDegrees(this.circCenter.Degrees - this.CircWidthSweep / 2);
            }
            set
            {
                // Only the center moves here and the width is kept. The setter for the end angle
                // rebuilds the width instead.
                this.circCenter.Degrees = value.Degrees + this.CircWidthSweep / 2;
            }
        }
        /// <summary>
        /// Returns the sweep angle of the Circumferential width in degrees relative to the 
        /// diameter of the pipe/pin that the defect belongs to.
        /// </summary>
        private decimal CircWidthSweep
        {
            get
            {
                // Diameter must be set before any angle or position property is used, because
                // width is stored as an arc length.
                return Angle.DegreesFromArcLength(this.circWidth, this.diameter);
            }
        }
        /// <summary>
        /// Gets or sets the Circumferential position where the feature starts from a right-handside reference. For example, the Circ Width means the distance from the pipe reference line on the CW that the feature starts at.
        /// </summary>
        public Distance CircPosStart
        {
            get
            {
                return Angle.DegreesToArcLength((decimal)this.CircAngleStart, this.Diameter);
            }
            set
            {
                this.CircAngleStart = (Angle)Angle.DegreesFromArcLength(value, this.Diameter);
            }
        }
        /// <summary>
        /// Gets or sets the 2D angle from the top of the pipe to the center of the feature (calculated from the right side).
        /// </summary>
        public Distance CircPosCenter
        {
            get
            {
                return Angle.DegreesToArcLength((decimal)this.CircAngleCenter, this.Diameter);
            }
            set
            {
                // Width is unchanged, so start and end shift with the new center.
                this.circCenter = (Angle)Angle.DegreesFromArcLength(value, this.Diameter);
            }
        }
        /// <summary>
        /// Returns the Circumferential position of the End of the Axial line relative to the pipe reference line.
        /// </summary>
        public Distance CircPosEnd
        {
            get
            {
                return Angle.DegreesToArcLength((decimal)this.CircAngleEnd, this.Diameter);
            }
            set
            {
                this.CircAngleEnd = (Angle)Angle.DegreesFromArcLength(value, this.Diameter);
            }
        }
        /// <summary>
        /// Gets or sets the width of the circumferential vertical line.
        /// </summary>
        public Distance CircWidth
        {
            get
            {
                return circWidth;
            }
            set
            {
                this.circWidth = value;
            }
        }
        /// <summary>
        /// Gets or sets the axial location from pipe's left end to the center of the defect.
        /// </summary>
        public Distance AxialCenter
        {
            get
            {
                return axialCenter;
            }
            set
            {
                axialCenter = value;
            }
        }
        /// <summary>
        /// Gets or sets the start axial coordinate relative to the center of the pipe.
        /// </summary>
        public Distance AxialStart
        {
            get
            {
                // Start is the center minus half the length. For example, center 100 and length 40
                // give start 80 and end 120.
                return this.axialCenter - (Distance)((decimal)this.axialLength / (decimal)new Length(2));
            }
            set
            {
                // Keeps the length and shifts the center so the new start holds.
                this.axialCenter = value + (Distance)((decimal)this.axialLength / (decimal)new Length(2));
            }
        }
        /// <summary>
        /// Gets or sets the end axial coordinate relative to the center of the pipe.
        /// </summary>
        public Distance AxialEnd
        {
            get
            {
                return this.axialCenter + (Distance)((decimal)this.axialLength / (decimal)new Length(2));
            }
            set
            {
                // Capture the start before the length changes so the start stays fixed. For
                // example, start 10 with the end set to 30 gives length 20 and center 20.
                var startEnd = this.AxialStart;
                this.axialLength = (Distance)(value - startEnd);
                this.axialCenter = startEnd + (Distance)((decimal)this.axialLength / (decimal)new Length(2));
            }
        }
        /// <summary>
        /// Gets or sets the length of the axial vertical line.
        /// </summary>
        public Distance AxialLength
        {
            get
            {
                return axialLength;
            }
            set
            {
                // CenterWidth keeps the center and grows the area evenly on both sides. Any other
                // priority keeps the start fixed and moves the center instead.
                if (this.calcPriority == CalculationPriority.CenterWidth)
                {
                    this.axialLength = value;
                }
                else
                {
                    // define when the calc priority is set to width.
                    var startEnd = this.AxialStart;
                    this.axialLength = value;
                    this.axialCenter = startEnd + (Distance)((decimal)this.axialLength / (decimal)new Length(2));
                }
            }
        }
        /// <summary>
        /// Gets or sets the XML representation of the circumferential definition.
        /// </summary>
        public String XML
        {
            get
            {
                // Diameter, JointLength and CalculationPriority are not written, so a reload keeps
                // whatever values the object already holds.
                XMLProperties xmlProp = new XMLProperties();

                xmlProp.SetProperty("UUIDReferenceComponent", this.uuidReferenceComponent);
                // The center is stored as plain degrees, while the other values are stored as
                // distances.
                xmlProp.SetProperty("CircCenter", (object)this.circCenter.Degrees);
                xmlProp.SetProperty("CircWidth", (object)this.circWidth);
                xmlProp.SetProperty("AxialCenter", (object)this.axialCenter);
                xmlProp.SetProperty("AxialLength", (object)this.axialLength);
                xmlProp.SetProperty("Depth", (object)this.depth);
                xmlProp.SetProperty("DepthFrom", this.depthFrom);

                return xmlProp.XML;
            }
            set
            {
                XMLProperties xmlProp1 = new XMLProperties(value);
                
                this.uuidReferenceComponent = xmlProp1.GetString("UUIDReferenceComponent", "");
                // A missing Depth loads as 1, not the field default of 2, and a missing DepthFrom
                // loads as an empty string rather than "OD".
                this.depth = (Distance)xmlProp1.GetDecimal("Depth", 1);
                this.depthFrom = xmlProp1.GetString("DepthFrom", "");
                
                // Updates the existing circCenter instance in place rather than replacing it.
                this.circCenter.Degrees = xmlProp1.GetDecimal("CircCenter", 0);
                this.circWidth = (Distance)xmlProp1.GetDecimal("CircWidth", 0);
                this.axialCenter = (Distance)xmlProp1.GetDecimal("AxialCenter", 0);
                this.axialLength = (Distance)xmlProp1.GetDecimal("AxialLength", 0);
            }
        }
        #endregion
    }

    public static class CircAreaHelper
    {
        #region "DataRow"
        /// <summary>
        /// Retrieves a String and tries to parse the XML to a CircArea object.
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="ColumnName"></param>
        /// <returns></returns>
        public static CircArea GetCircArea(this System.Data.DataRow dr, String ColumnName)
        {
            // Returns null when the column is absent. An empty or missing cell still builds an
            // object from an empty string.
            if (dr.Table.Columns.Contains(ColumnName))
            {
                return (CircArea)(new CircArea(dr.GetString(ColumnName, "")));
            }
            else
                return null;
        }
        #endregion
    }

}
