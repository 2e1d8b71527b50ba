/*
 * Posts an email as URL-encoded form fields to an HTTP endpoint, and tries a second endpoint if
 * the first upload throws a WebException. The short Send overload forwards to the full one with
 * blank cc and bcc. Each attempt uses a WebClientWithTimeout limited to 5 seconds. Each failure is
 * written to the console, with the status and body of any HTTP error response. Send returns true
 * once an upload completes without a WebException, and false when 'to' is empty or both uploads
 * fail.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace SYTAREX.Services
{
    public class EmailService
    {
        private string _serviceUri = null;
        /// <summary>
        /// Fallback endpoint, used only after the primary upload has thrown a WebException.
        /// </summary>
        private string _serviceUri2 = null;
        private string _lastError = null;
        private string _lastResponse = null;

        public EmailService(string serviceUri, string serviceUri2)
        {
            _serviceUri = serviceUri;
            _serviceUri2 = serviceUri2;
        }

        public string LastError
        {
            get { return _lastError; }
            set { _lastError = value; }
        }

        public string LastResponse
        {
            get { return _lastResponse; }
            set { _lastResponse = value; }
        }
        public string ServiceUri
        {
            get { return _serviceUri; }
            set { _serviceUri = value; }
        }
        public string ServiceUri2
        {
            get { return _serviceUri2; }
            set { _serviceUri2 = value; }
        }

        public bool Send(string from, string to, string subject, string message, bool html)
        {
            // Cc and bcc are still posted, but as empty fields.
            return Send(from, to, "", "", subject, message, html);
        }

        public bool Send(string from, string to, string cc, string bcc, string subject, string message, bool html)
        {
            // Only the recipient is checked here, and a null or empty value returns false before
            // any network call.
            if (string.IsNullOrEmpty(to))
            {
                System.Console.WriteLine("Email Service: 'to' not specified");
                return false;
            }
            using (WebClientWithTimeout client = new WebClientWithTimeout())
            {
                // The limit is applied to each request the client creates, so a send that times
                // out on both endpoints waits about 10 seconds.
                client.TimeoutSeconds = 5;

                // These field names are what the endpoint receives, and html is sent as the
                // literal text "true" or "false".
                NameValueCollection nc = new NameValueCollection();
                nc.Add("from", from);
                nc.Add("recipientTo", to);
                nc.Add("recipientCc", cc);
                nc.Add("recipientBcc", bcc);
                nc.Add("subject", subject);
                nc.Add("message", message);
                nc.Add("html", html ? "true" : "false");

                // This is used only to decode the body of an error response.
                System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");

                string response1 = "", response2 = "";

                try
                {
                    // UploadValues sends the collection as a POST form and ignores the reply body,
                    // and a non-success HTTP status is raised as a WebException.
                    client.UploadValues(_serviceUri, nc);
                    return true;
                }
                catch (WebException wex1)
                {
                    System.Console.WriteLine("ERROR emailing through '{0}'", _serviceUri);
                    System.Console.WriteLine("ex: '{0}'", wex1.Message);
                    // Response is null when no HTTP reply came back, as with a timeout or a name
                    // lookup failure.
                    if (wex1.Response != null)  // Gets the WebResponse from the Exceptions response if present
                    {
                        StreamReader sr = new System.IO.StreamReader(wex1.Response.GetResponseStream(), encoding);

                        response1 = "";
                        // The body is read in 256-character chunks and appended until Read returns
                        // 0.
                        char[] charBuffer = new char[256];
                        int count = sr.Read(charBuffer, 0, 256);
                        while (count > 0)
                        {
                            response1 += new String(charBuffer, 0, count);
                            count = sr.Read(charBuffer, 0, 256);
                        }

                        System.Console.WriteLine("Status Code : {0}", ((HttpWebResponse)wex1.Response).StatusCode);
                        System.Console.WriteLine("Status Description : {0}", ((HttpWebResponse)wex1.Response).StatusDescription);
                        System.Console.WriteLine("Response : {0}", response1);  // Use and parse the response as necessary
                    }

                    // Try Alternate Site

                    try
                    {
                        // The same client and form fields are reused, so the fallback also has a
                        // 5-second limit.
                        client.UploadValues(_serviceUri2, nc);
                        return true;
                    }
                    catch (WebException wex2)
                    {
                        System.Console.WriteLine("ERROR emailing through '{0}'", _serviceUri2);
                        System.Console.WriteLine("ex: '{0}'", wex2.Message);
                        if (wex2.Response != null)  // Gets the WebResponse from the Exceptions response if present
                        {
                            StreamReader sr = new System.IO.StreamReader(wex2.Response.GetResponseStream(), encoding);

                            response2 = "";
                            char[] charBuffer = new char[256];
                            int count = sr.Read(charBuffer, 0, 256);
                            while (count > 0)
                            {
                                response2 += new String(charBuffer, 0, count);
                                count = sr.Read(charBuffer, 0, 256);
                            }

                            System.Console.WriteLine("Status Code : {0}", ((HttpWebResponse)wex2.Response).StatusCode);
                            System.Console.WriteLine("Status Description : {0}", ((HttpWebResponse)wex2.Response).StatusDescription);
                            System.Console.WriteLine("Response : {0}", response2);  // Use and parse the response as necessary
                        }
                    }
                }
            }
            // This is reached only when both uploads threw WebException, and any other exception
            // type passes to the caller.
            return false;
        }

    }

}
