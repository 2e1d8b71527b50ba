/*
 * Declares the A-scan reflection options as an enum, with explicit values 0 through 6.
 */
namespace ZennoRia.AScan {
    public enum AScanReflectionTypes {
        FullPathAndSimulatedFullPath = 0,
        FullPathAndSimple = 1,
        FullPath = 2,
        SimulatedFullPath = 3,
        Simple = 4,
        AllReflections = 5,
        Spread = 6
    }
}
