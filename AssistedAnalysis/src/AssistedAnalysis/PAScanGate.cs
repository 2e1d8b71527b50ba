/*
 * Defines two data holders whose properties can be set only by their constructors or by derived
 * classes. One is a gate with a name, start, length, level and type; the other is a law identifier
 * that combines a unique name with the numbers and names of a channel, gate and group.
 */
using MathUtils;
using Newtonsoft.Json;

namespace AssistedAnalysis
{
    public class PAScanGate
    {
        /// <summary>
        /// Depth is the only gate type defined.
        /// </summary>
        public enum GateTypes { Depth }
        public string GateName { get; protected set; }
        public double GateStart_s { get; protected set; }
        public double GateLength_s { get; protected set; }
        public double GateLevel { get; protected set; }
        public GateTypes GateType { get; protected set; }
        public PAScanGate(string GateName,
        double GateStart_s,
        double GateLength_s,
        double GateLevel,
        GateTypes GateType)
        {
            this.GateName = GateName;
            this.GateStart_s = GateStart_s;
            this.GateLength_s = GateLength_s;
            this.GateLevel = GateLevel;
            this.GateType = GateType;
        }
    }

    public class PAScanLawIdentifier
    {
        /// <summary>
        /// Parameterless constructor reachable only from derived classes; it leaves every property
        /// at its default until set.
        /// </summary>
        protected PAScanLawIdentifier() { }
        /// <summary>
        /// Stores all seven values as given, with no checks on the numbers or names.
        /// </summary>
        public PAScanLawIdentifier(string UniqueName, int ChannelNumber, int GateNumber, int GroupNumber, string ChannelName, string GateName, string GroupName)
        {
            this.UniqueName = UniqueName;
            this.ChannelNumber = ChannelNumber;
            this.GateNumber = GateNumber;
            this.GroupNumber = GroupNumber;
            this.ChannelName = ChannelName;
            this.GateName = GateName;
            this.GroupName = GroupName;
        }
        public string UniqueName { get; protected set; }
        public int ChannelNumber { get; protected set; }
        public int GateNumber { get; protected set; }
        public int GroupNumber { get; protected set; }
        public string ChannelName { get; protected set; }
        public string GateName { get; protected set; }
        public string GroupName { get; protected set; }

    }
}
