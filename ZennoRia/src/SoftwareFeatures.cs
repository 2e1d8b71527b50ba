/*
 * Collects feature identifier strings as constants in an internal static class. There is one
 * constant per named feature, from A-scan through zonal cal block.
 */
namespace ZennoRia {
    internal static class SoftwareFeatures {
        public const string BTM_AScan = "<FEATURE_ID_ASCAN>";
        public const string BTM_HighTemp = "<FEATURE_ID_HIGHTEMP>";
        public const string BTM_SoundField = "<FEATURE_ID_SOUNDFIELD>";
        public const string BTM_SPS = "<FEATURE_ID_SPS>";
        public const string BTM_Zonal = "<FEATURE_ID_ZONAL>";
        public const string BTM_ZonalCalBlock = "<FEATURE_ID_ZONALCALBLOCK>";
    }
}
