/*
 * Declares the probe list display modes Side, Compact and Full, numbered 0 to 2.
 */
namespace ZennoRia.UTObjects.Base {
    public enum ProbeListDisplayMode {
        Side = 0,
        Compact = 1,
        Full = 2
    }
}
