// Stand-in for the Aladdin.HASP hardware licence-key library (Hasp, HaspFeature, HaspStatus), written
// from the calls in 001 src/HASP/HASPService.cs. It is a device with no key attached: every Login
// answers HaspStatus.HaspNotFound, and no session, feature or setting here makes a key.
namespace Aladdin.HASP
{
    /// <summary>
    /// Status codes a key call answers. StatusOk (0) is success; the stand-in never gives it for a
    /// login, since there is no key to log in to.
    /// </summary>
    public enum HaspStatus : uint
    {
        StatusOk = 0,
        /// <summary>The call needs a logged-in session and there is none.</summary>
        InvalidHandle = 9,
        /// <summary>No key is attached.</summary>
        HaspNotFound = 7,
    }

    /// <summary>
    /// A licence feature of the key, by its number.
    /// </summary>
    public struct HaspFeature
    {
        public HaspFeature(int feature)
        {
            Feature = feature;
        }

        /// <summary>The feature number.</summary>
        public int Feature { get; }

        /// <summary>The default feature (number 0) that every key carries.</summary>
        public static HaspFeature Default => new HaspFeature(0);

        public static HaspFeature FromFeature(int feature) => new HaspFeature(feature);
    }

    /// <summary>
    /// A session with the key for one feature. With no key attached, Login fails with
    /// HaspNotFound and the session stays closed.
    /// </summary>
    public class Hasp
    {
        /// <summary>Format for GetSessionInfo that asks for the key's description (an XML text with haspid).</summary>
        public const string KeyInfo = "<haspformat root=\"hasp_info\"><hasp><attribute name=\"id\" /><attribute name=\"type\" /></hasp></haspformat>";

        public Hasp(HaspFeature feature)
        {
            Feature = feature;
        }

        public HaspFeature Feature { get; }

        /// <summary>
        /// Opens a session with the attached key for this feature. No key is attached, so the
        /// answer is HaspNotFound whatever the vendor code.
        /// </summary>
        public HaspStatus Login(string vendorCode)
        {
            return HaspStatus.HaspNotFound;
        }

        /// <summary>Closes the session; no session is ever open, so the answer is InvalidHandle.</summary>
        public HaspStatus Logout()
        {
            return HaspStatus.InvalidHandle;
        }

        /// <summary>
        /// Reads information about the session's key in the given format. No session is ever
        /// open, so info is left as it is and the answer is InvalidHandle.
        /// </summary>
        public HaspStatus GetSessionInfo(string format, ref string info)
        {
            return HaspStatus.InvalidHandle;
        }
    }
}
