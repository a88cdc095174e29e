// Stand-in for WSE 3.0 (Microsoft.Web.Services3.Security.Tokens): a WS-Security UsernameToken whose
// password is sent as plain text.
using System.Xml;

namespace Microsoft.Web.Services3.Security.Tokens
{
    public enum PasswordOption
    {
        SendPlainText
    }

    public class UsernameToken
    {
        private const string PasswordText = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";

        /// <summary>
        /// The option is ignored and the password is always sent as PasswordText. WSE's SendHashed
        /// option, absent here, sends a digest instead.
        /// </summary>
        public UsernameToken(string username, string password, PasswordOption passwordOption)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; private set; }

        public string Password { get; private set; }

        internal XmlElement GetXml(XmlDocument doc)
        {
            XmlElement token = doc.CreateElement("wsse", "UsernameToken", Security.WsseNamespace);
            XmlElement username = doc.CreateElement("wsse", "Username", Security.WsseNamespace);
            username.InnerText = Username;
            XmlElement password = doc.CreateElement("wsse", "Password", Security.WsseNamespace);
            password.SetAttribute("Type", PasswordText);
            password.InnerText = Password;
            token.AppendChild(username);
            token.AppendChild(password);
            return token;
        }
    }
}
