/*
 * Declares a UUID-selection callback and enums for unit systems and unit scales.
 */
using System.Windows.Forms;

public delegate void UUIDSelectedDelegate(string UUID);

namespace SYTAREX.Services
{
    public enum UnitsSystems { Metric, Imperial, UseStatic }
    public enum UnitsScales { mm, IN }
}
