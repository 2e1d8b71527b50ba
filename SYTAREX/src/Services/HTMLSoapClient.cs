/*
 * Declares an internal SOAP-over-HTTP client class that adds nothing to its base class.
 */
using System.Web.Services.Protocols;

namespace SYTAREX.Services
{
    class HTMLSoapClient : SoapHttpClientProtocol
    {
        public HTMLSoapClient()
        {
        }
    }
}
