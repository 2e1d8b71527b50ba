/*
 * A WebClient that gives each request it creates a timeout set in seconds, 30 by default.
 */
using System;
using System.Net;

namespace SYTAREX.Services
{
    public class WebClientWithTimeout : WebClient
    {
        private int _timeoutSeconds;

        public WebClientWithTimeout()
        {
            _timeoutSeconds = 30;
        }

        public int TimeoutSeconds
        {
            get { return _timeoutSeconds; }
            set { _timeoutSeconds = value; }
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest w = base.GetWebRequest(uri);
            // Seconds become milliseconds each time a request is made, so 5 becomes 5000.
            w.Timeout = _timeoutSeconds * 1000;
            return w;
        }



    }
}
