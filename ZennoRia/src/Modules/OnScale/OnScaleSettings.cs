using System.Xml;
using MathUtils;
using SYTAREX.Services;

namespace ZennoRia.Modules.OnScale
{
    /// <summary>
    /// The workspace's OnScale simulation settings (mesh, run time, boundaries, damper, cores),
    /// saved as the workspace's OnScale element. The estimate fields (elements per wavelength
    /// outside advanced mode, memory, core hours, region) are filled in by OnScaleModelCreator on
    /// a clone for each model it builds and are not saved.
    /// </summary>
    public class OnScaleSettings
    {
        /// <summary>
        /// Simulated time in seconds.
        /// </summary>
        public double SimulationEndTime_s = 20e-6;
        /// <summary>
        /// Multiplies the solver's time step; 1 keeps the solver's own.
        /// </summary>
        public double TimeStepFactor = 1.0;
        /// <summary>
        /// Mesh density; honoured only in advanced mode, otherwise estimated.
        /// </summary>
        public int ElementsPerWavelength = 15;
        public bool AdvancedMode = false;
        /// <summary>
        /// Divides the simulated frequency by 5 (never below 1 MHz) for a quick, coarse run.
        /// </summary>
        public bool PreviewMode = false;
        public bool DoublePrecision = false;
        /// <summary>
        /// Meshes only the region the beams pass through instead of the whole scene.
        /// </summary>
        public bool RestrictSimulationRegion = true;
        public int Cores = 4;
        /// <summary>
        /// Longest chord, in mm, when curves are written as polygons.
        /// </summary>
        public double CurveSegmentSpacing = 0.1;
        public bool UseDamper = true;
        public double Damping_db_per_cm = 10;
        /// <summary>
        /// Absorbing (true) or free (false) boundary at xMin, xMax, yMax and yMin, in that order.
        /// </summary>
        public (bool, bool, bool, bool) AbsorbBoundaryConditions = (true, true, true, true);

        // Estimates, set by OnScaleModelCreator.
        public int EstimatedMemory_MB;
        public double EstimatedCoreHoursPerSim;
        public BoundingBox2D RectangleRegion;

        public OnScaleSettings Clone()
        {
            return (OnScaleSettings)MemberwiseClone();
        }

        public XmlElement XMLSave(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("OnScale");
            node.AddAttribute("SimulationEndTime_s", SimulationEndTime_s);
            node.AddAttribute("TimeStepFactor", TimeStepFactor);
            node.AddAttribute("ElementsPerWavelength", ElementsPerWavelength);
            node.AddAttribute("AdvancedMode", AdvancedMode);
            node.AddAttribute("PreviewMode", PreviewMode);
            node.AddAttribute("DoublePrecision", DoublePrecision);
            node.AddAttribute("RestrictSimulationRegion", RestrictSimulationRegion);
            node.AddAttribute("Cores", Cores);
            node.AddAttribute("CurveSegmentSpacing", CurveSegmentSpacing);
            node.AddAttribute("UseDamper", UseDamper);
            node.AddAttribute("Damping_db_per_cm", Damping_db_per_cm);
            node.AddAttribute("AbsorbXMin", AbsorbBoundaryConditions.Item1);
            node.AddAttribute("AbsorbXMax", AbsorbBoundaryConditions.Item2);
            node.AddAttribute("AbsorbYMax", AbsorbBoundaryConditions.Item3);
            node.AddAttribute("AbsorbYMin", AbsorbBoundaryConditions.Item4);
            return node;
        }

        /// <summary>
        /// Missing attributes keep the current values.
        /// </summary>
        public void XMLLoad(XmlNode node)
        {
            SimulationEndTime_s = node.GetAttributeDouble("SimulationEndTime_s", SimulationEndTime_s);
            TimeStepFactor = node.GetAttributeDouble("TimeStepFactor", TimeStepFactor);
            ElementsPerWavelength = node.GetAttributeInt("ElementsPerWavelength", ElementsPerWavelength);
            AdvancedMode = node.GetAttributeBool("AdvancedMode", AdvancedMode);
            PreviewMode = node.GetAttributeBool("PreviewMode", PreviewMode);
            DoublePrecision = node.GetAttributeBool("DoublePrecision", DoublePrecision);
            RestrictSimulationRegion = node.GetAttributeBool("RestrictSimulationRegion", RestrictSimulationRegion);
            Cores = node.GetAttributeInt("Cores", Cores);
            CurveSegmentSpacing = node.GetAttributeDouble("CurveSegmentSpacing", CurveSegmentSpacing);
            UseDamper = node.GetAttributeBool("UseDamper", UseDamper);
            Damping_db_per_cm = node.GetAttributeDouble("Damping_db_per_cm", Damping_db_per_cm);
            AbsorbBoundaryConditions = (
                node.GetAttributeBool("AbsorbXMin", AbsorbBoundaryConditions.Item1),
                node.GetAttributeBool("AbsorbXMax", AbsorbBoundaryConditions.Item2),
                node.GetAttributeBool("AbsorbYMax", AbsorbBoundaryConditions.Item3),
                node.GetAttributeBool("AbsorbYMin", AbsorbBoundaryConditions.Item4));
        }
    }
}
