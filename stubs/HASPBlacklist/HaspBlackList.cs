// Stand-in for the HASP key blacklist helper (HASPBlacklist.HaspBlackList), written from the calls in
// 001 BeamToolView.2.cs and beam_tool_sharpEvo.cs. There is no licence server here: it downloads
// nothing and refuses every key.
namespace HASPBlacklist
{
    public static class HaspBlackList
    {
        /// <summary>
        /// Would fetch the signed blacklist from the licence server at url and write it to
        /// filePath. No server is reachable from here: nothing is downloaded, the file is left
        /// as it is, and the answer is false.
        /// </summary>
        public static bool UpdateHASPBlacklistFile(byte[] publicKey, string url, string filePath)
        {
            return false;
        }

        /// <summary>
        /// Would check key keyId against the signed blacklist in filePath. Without the licence
        /// server no list can be verified, so every key is refused: the answer is false,
        /// keyListed is false and message says why.
        /// </summary>
        public static bool IsHaspOk(byte[] publicKey, string filePath, int keyId, out bool keyListed, out string message)
        {
            keyListed = false;
            message = "The HASP blacklist could not be verified: no licence server is available.";
            return false;
        }
    }
}
