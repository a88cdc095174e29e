/*
 * Builds configured WSE 3.0 SOAP clients, one factory per service. All four factories take a URL,
 * user name and password and set up their client the same way, attaching a WS-Security
 * UsernameToken to the request context. The caller owns each client and must dispose it.
 */
using Microsoft.Web.Services3.Security.Tokens;
using RenlaNo;
using RenlaNo.ReceteKaydet;
using RenlaNo.yardimciIslemler;
using RenlaNo.HastaKabul;
using RenlaNo.hizmetKayitIslemleri;

namespace RenlaNo
{
    public class MedulaIslemleri
    {
        public SaglikTesisiReceteIslemleriServiceWse MedulaServisRecete(string _url_,string _u_,string _p_)
        {
            SaglikTesisiReceteIslemleriServiceWse serv1 = new SaglikTesisiReceteIslemleriServiceWse();
            serv1.Url = _url_;
            // SendPlainText places the password itself in the UsernameToken rather than a digest.
            UsernameToken token = new UsernameToken(_u_, _p_, PasswordOption.SendPlainText);
            // 1000000 seconds, about 11.6 days, is the lifetime stamped on each request's
            // timestamp.
            serv1.RequestSoapContext.Security.Timestamp.TtlInSeconds = 1000000;
            serv1.RequestSoapContext.Security.Tokens.Add(token);
            // With MustUnderstand false, the security header is marked optional for the receiver
            // instead of mandatory to process.
            serv1.RequestSoapContext.Security.MustUnderstand = false;
            return serv1;
        }
        public HastaKabulIslemleriServiceWse MedulaServisHastaKabul(string _url_, string _u_, string _p_)
        {
            HastaKabulIslemleriServiceWse serv1 = new HastaKabulIslemleriServiceWse();
            serv1.Url = _url_;
            UsernameToken token = new UsernameToken(_u_, _p_, PasswordOption.SendPlainText);
            serv1.RequestSoapContext.Security.Timestamp.TtlInSeconds = 1000000;
            serv1.RequestSoapContext.Security.Tokens.Add(token);
            serv1.RequestSoapContext.Security.MustUnderstand = false;
            return serv1;
        }
        public HizmetKayitIslemleriServiceServiceWse MedulaServisHizmetKayit(string _url_, string _u_, string _p_)
        {
            HizmetKayitIslemleriServiceServiceWse serv1 = new HizmetKayitIslemleriServiceServiceWse();
            serv1.Url = _url_;
            UsernameToken token = new UsernameToken(_u_, _p_, PasswordOption.SendPlainText);
            serv1.RequestSoapContext.Security.Timestamp.TtlInSeconds = 1000000;
            serv1.RequestSoapContext.Security.Tokens.Add(token);
            serv1.RequestSoapContext.Security.MustUnderstand = false;
            return serv1;
        }
        public YardimciIslemlerServiceWse MedulaServisYardimciIslem(string _url_, string _u_, string _p_)
        {
            YardimciIslemlerServiceWse serv1 = new YardimciIslemlerServiceWse();
            serv1.Url = _url_;
            UsernameToken token = new UsernameToken(_u_, _p_, PasswordOption.SendPlainText);
            serv1.RequestSoapContext.Security.Timestamp.TtlInSeconds = 1000000;
            serv1.RequestSoapContext.Security.Tokens.Add(token);
            serv1.RequestSoapContext.Security.MustUnderstand = false;
            return serv1;
        }
    }
}
