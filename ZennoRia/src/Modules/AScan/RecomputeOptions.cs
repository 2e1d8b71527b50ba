/*
 * Enumerates the A-scan recompute options, explicitly numbered 0 to 4.
 */
namespace ZennoRia.Modules.AScan {
    public enum RecomputeOptions {
        None = 0,
        OnAutoRefresh = 1,
        Always = 2,
        IfNewAscanSimSettings = 3,
        IfMissingAscanSim = 4
    }
}
