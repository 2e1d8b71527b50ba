/*
 * A settings holder with one public flag, Enabled, false by default.
 */
namespace MiraRa.Utilities
{
    public class RayTraceBlackBoxSettings
    {
        public bool Enabled;
    }
}
