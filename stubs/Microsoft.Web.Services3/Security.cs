// Stand-in for WSE 3.0 (Microsoft.Web.Services3.Security): the wsse:Security header of a request,
// holding its tokens and a wsu:Timestamp (OASIS WSS 1.0).
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3.Security
{
    public class Security
    {
        public const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string WsuNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

        private readonly Timestamp timestamp = new Timestamp();
        /// <summary>
        /// Only UsernameToken can be added here. In WSE the collection takes any SecurityToken, and
        /// the header can also carry signatures and encrypted parts, which this stub never writes.
        /// </summary>
        private readonly List<UsernameToken> tokens = new List<UsernameToken>();

        public bool MustUnderstand = true;

        public Timestamp Timestamp
        {
            get { return timestamp; }
        }

        public List<UsernameToken> Tokens
        {
            get { return tokens; }
        }

        internal XmlElement GetXml(XmlDocument doc, DateTime simdi)
        {
            XmlElement security = doc.CreateElement("wsse", "Security", WsseNamespace);
            security.SetAttribute("xmlns:wsu", WsuNamespace);
            security.AppendChild(timestamp.GetXml(doc, simdi));
            foreach (UsernameToken token in tokens)
                security.AppendChild(token.GetXml(doc));
            return security;
        }
    }

    public class Timestamp
    {
        public int TtlInSeconds = 300;

        internal XmlElement GetXml(XmlDocument doc, DateTime simdi)
        {
            XmlElement timestamp = doc.CreateElement("wsu", "Timestamp", Security.WsuNamespace);
            XmlElement created = doc.CreateElement("wsu", "Created", Security.WsuNamespace);
            created.InnerText = XmlConvert.ToString(simdi, "yyyy-MM-ddTHH:mm:ssZ");
            XmlElement expires = doc.CreateElement("wsu", "Expires", Security.WsuNamespace);
            expires.InnerText = XmlConvert.ToString(simdi.AddSeconds(TtlInSeconds), "yyyy-MM-ddTHH:mm:ssZ");
            timestamp.AppendChild(created);
            timestamp.AppendChild(expires);
            return timestamp;
        }
    }
}
