/*
 * Creates four WSE-based SOAP clients through one generic helper, Hazirla. It sets the address,
 * adds a plain-text UsernameToken to the request's security header and records the client in
 * istemciler. When missing credentials are filled automatically, each client built creates and
 * disposes its own SQLISLEM, which costs one facility query per client.
 */
using System.Collections.Generic;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Security.Tokens;
using RenlaNo.Properties;

namespace RenlaNo
{
    /// <summary>
    /// Builds the WSE clients of Sağlık.Net, SKRS, online protokol and e-Nabız. With "Evet", an empty
    /// user name or password is taken from the facility record. An empty address keeps the one in
    /// the settings. Dispose disposes every client built.
    /// </summary>
    public class SYSSaglikNetServis
    {
        private string hesapBilgisiOtomatik;
        private List<WebServicesClientProtocol> istemciler = new List<WebServicesClientProtocol>();

        public SYSSaglikNetServis(string HesapBilgisiOtomatik)
        {
            hesapBilgisiOtomatik = HesapBilgisiOtomatik;
        }

        public RenlaNo.SYSOnlineWS.SYSWSWse SYSSaglikNetClient(string _url_, string _u_, string _p_)
        {
            return Hazirla(new RenlaNo.SYSOnlineWS.SYSWSWse(), _url_, _u_, _p_);
        }

        public RenlaNo.SKRSSistemler.WSSKRSSistemlerServiceWse SaglikNetYSClient(string _url_, string _u_, string _p_)
        {
            return Hazirla(new RenlaNo.SKRSSistemler.WSSKRSSistemlerServiceWse(), _url_, _u_, _p_);
        }

        public RenlaNo.sagliknetOP.OnlineProtokolServiceWse OnlineProtokolClient(string _url_, string _u_, string _p_)
        {
            return Hazirla(new RenlaNo.sagliknetOP.OnlineProtokolServiceWse(), _url_, _u_, _p_);
        }

        public RenlaNo.NabizHBYS.HBYSServiceWse eNabizClient(string _url_, string _u_, string _p_)
        {
            return Hazirla(new RenlaNo.NabizHBYS.HBYSServiceWse(), _url_, _u_, _p_);
        }

        private T Hazirla<T>(T serv1, string _url_, string _u_, string _p_) where T : WebServicesClientProtocol
        {
            if (!string.IsNullOrEmpty(_url_))
                serv1.Url = _url_;
            string user = _u_;
            string password = _p_;
            // Only the exact, case-sensitive string "Evet" turns this on. Any other value sends
            // the given user and password as they are, even when empty.
            if (hesapBilgisiOtomatik == "Evet" && (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password)))
            {
                SQLISLEM sql = new SQLISLEM();
                // Each value is filled separately. A given user name with an empty password keeps
                // the user name and takes only the password from the facility record.
                if (string.IsNullOrEmpty(user))
                    user = sql._tesis_.saglikNetKullanici;
                if (string.IsNullOrEmpty(password))
                    password = sql._tesis_.saglikNetsifre;
                sql.dispose();
            }
            UsernameToken token = new UsernameToken(user, password, PasswordOption.SendPlainText);
            // 1,000,000 seconds puts the timestamp's Expires about 11.6 days after its Created.
            serv1.RequestSoapContext.Security.Timestamp.TtlInSeconds = 1000000;
            serv1.RequestSoapContext.Security.Tokens.Add(token);
            // With mustUnderstand off, a receiver that does not process the WS-Security header is
            // not required by SOAP to reject the request.
            serv1.RequestSoapContext.Security.MustUnderstand = false;
            // Every call adds another entry, so a long-lived instance holds every client it built
            // until Dispose runs.
            istemciler.Add(serv1);
            return serv1;
        }

        public void Dispose()
        {
            foreach (WebServicesClientProtocol istemci in istemciler)
                istemci.Dispose();
            istemciler.Clear();
        }
    }
}
