/*
 * Checks an attached hardware protection key through the Aladdin HASP library and reports its key
 * ID or whether a numbered feature is licensed. Each query opens a session with the vendor code,
 * reads what it needs, then logs out. HaspLogin throws on any nonzero status, and its callers
 * catch that and answer false or an empty string. Key details come back as session-info XML, and
 * the code reads its haspid element. KeyHasFeature falls back to MasterKeyAttached when the
 * feature login fails, so a key whose haspid is "0" passes every feature check. Both Log overloads
 * have empty bodies, so logged values are discarded.
 */
using System;
using System.Xml;
using Aladdin.HASP;

namespace HASP
{
    static class HASPService
    {
        /// <summary>
        /// Passed to every Login call, both in HaspLogin and in KeyHasFeature.
        /// </summary>
        const string vendorCodeString = "YOUR_VENDOR_CODE";

        static void Log(string s)
        {
        }

        static void Log(Exception ex)
        {
        }

        /// <summary>
        /// True only when the first haspid node's text is exactly "0". A failed login gives false.
        /// So does an XML parse failure, or a missing node, whose null InnerText access throws
        /// inside the try.
        /// </summary>
        static bool MasterKeyAttached
        {
            get
            {
                Hasp hasp;
                string info = "";
                HaspStatus status;

                try
                {
                    hasp = HaspLogin();
                } catch(Exception ex)
                {
                    Log(ex);
                    return false;
                }
                 
                // The returned status is not checked. If info stays empty, LoadXml below throws
                // and the property returns false.
                status = hasp.GetSessionInfo(Hasp.KeyInfo, ref info);

                hasp.Logout();

                try
                {
                    XmlDocument xDoc = new XmlDocument();
                    xDoc.LoadXml(info);
                    XmlNode childrenNode = xDoc.SelectSingleNode("//haspid");
                    return childrenNode.InnerText == "0";
                }  catch(Exception ex)
                {
                    Log(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Follows the same login, read, logout and parse steps as MasterKeyAttached, but returns
        /// the haspid text itself. It returns "" when login fails, when reading session info or
        /// logging out throws, or when the XML has no haspid node.
        /// </summary>
        public static string KeyID
        {
            get
            {
                Hasp hasp;
                string info = "";

                try
                {
                    hasp = HaspLogin();
                }
                catch(Exception e)
                {
                    Log(e);
                    return "";
                }

                try
                {
                    HaspStatus status = hasp.GetSessionInfo(Hasp.KeyInfo, ref info);
                    hasp.Logout();
                } catch(Exception e)
                {
                    Log(e);
                    return "";
                }

                try
                {
                    XmlDocument xDoc = new XmlDocument();
                    xDoc.LoadXml(info);
                    XmlNode childrenNode = xDoc.SelectSingleNode("//haspid");
                    return childrenNode.InnerText;
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }


        /// <summary>
        /// Opens a session on the feature's own number. On success it logs out and returns true.
        /// Otherwise MasterKeyAttached opens a second, default-feature session, and its answer
        /// decides the result.
        /// </summary>
        public static bool KeyHasFeature(EclipseFeatures Feature)
        {
            Hasp hasp = new Hasp(HaspFeature.FromFeature((int)Feature));
            HaspStatus status = hasp.Login(vendorCodeString);

            if (status == HaspStatus.StatusOk)
            {
                hasp.Logout();
                return true;
            }
            else if (MasterKeyAttached)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The caller owns the returned open session and must call Logout on it. A failure is
        /// thrown as a plain Exception whose message is the status name.
        /// </summary>
        private static Hasp HaspLogin()
        {
            Hasp hasp = new Hasp(HaspFeature.Default);
            HaspStatus status = hasp.Login(vendorCodeString);

            if ((uint)status != 0)
            {
                Log(status.ToString());
                throw new Exception(status.ToString());
            }

            return hasp;
        }
    }
}
