// Stand-in for WSE 3.0 (Microsoft.Web.Services3): the client protocol that the generated *Wse clients
// derive from. Every request carries a wsse:Security header built from RequestSoapContext.Security.
using System;
using System.Web.Services.Protocols;
using System.Xml;

namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        private readonly SoapContext requestSoapContext = new SoapContext();

        public SoapContext RequestSoapContext
        {
            get { return requestSoapContext; }
        }

        protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
        {
            SoapUnknownHeader header = new SoapUnknownHeader();
            header.Element = requestSoapContext.Security.GetXml(new XmlDocument(), DateTime.UtcNow);
            header.MustUnderstand = requestSoapContext.Security.MustUnderstand;
            message.Headers.Add(header);
            return base.GetWriterForMessage(message, bufferSize);
        }
    }

    public class SoapContext
    {
        private readonly Security.Security security = new Security.Security();

        public Security.Security Security
        {
            get { return security; }
        }
    }
}
