// Stand-in for the outside Medula, Sağlık.Net (SYS), SKRS, online protokol and e-Nabız SOAP services:
// an HttpListener on 127.0.0.1 that reads the requests the library's generated clients write and
// answers in the same document/literal form. State lives in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Servisler
{
    static class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        static readonly Dictionary<string, XNamespace> yollar = new Dictionary<string, XNamespace>();
        static readonly Dictionary<string, Func<XElement, XElement>> islemler = new Dictionary<string, Func<XElement, XElement>>();

        public static void Ekle(string yol, XNamespace ns, string islem, Func<XElement, XElement> isle)
        {
            yollar[yol] = ns;
            islemler[yol + "#" + islem] = isle;
        }

        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Kullanım: Servisler.exe <port> <veri dosyası>");
                return 2;
            }
            Veri veri = Veri.Oku(args[1]);
            new Medula(veri).Kaydet();
            new SaglikNet(veri).Kaydet();

            HttpListener dinleyici = new HttpListener();
            dinleyici.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            dinleyici.Start();
            Console.WriteLine("Servisler dinliyor: " + args[0]);
            while (true)
            {
                HttpListenerContext baglam = dinleyici.GetContext();
                try
                {
                    Isle(baglam);
                }
                catch (Exception ex)
                {
                    try { Yaz(baglam.Response, 500, Hata("soap:Server", ex.Message)); } catch (Exception) { }
                }
            }
        }

        static void Isle(HttpListenerContext baglam)
        {
            string yol = baglam.Request.Url.AbsolutePath;
            XNamespace ns;
            if (!yollar.TryGetValue(yol, out ns))
            {
                baglam.Response.StatusCode = 404;
                baglam.Response.Close();
                return;
            }
            XElement zarf;
            try
            {
                zarf = XDocument.Load(baglam.Request.InputStream).Root;
            }
            catch (XmlException ex)
            {
                Yaz(baglam.Response, 500, Hata("soap:Client", "İstek okunamadı: " + ex.Message));
                return;
            }
            XElement baslik = zarf.Element(Soap + "Header");
            // Only the presence of a UsernameToken is checked; its user name and password are
            // never compared, whereas the real services refuse wrong credentials.
            if (baslik == null || baslik.Elements(Wsse + "Security").Elements(Wsse + "UsernameToken").FirstOrDefault() == null)
            {
                Yaz(baglam.Response, 500, Hata("soap:Client", "Güvenlik başlığında UsernameToken yok"));
                return;
            }
            XElement istek = zarf.Elements(Soap + "Body").Elements().FirstOrDefault();
            Func<XElement, XElement> isle;
            if (istek == null || istek.Name.Namespace != ns || !islemler.TryGetValue(yol + "#" + istek.Name.LocalName, out isle))
            {
                Yaz(baglam.Response, 500, Hata("soap:Client", "Bilinmeyen işlem: " + (istek == null ? "" : istek.Name.ToString())));
                return;
            }
            Yaz(baglam.Response, 200, new XElement(ns + (istek.Name.LocalName + "Response"),
                new XAttribute(XNamespace.Xmlns + "ns", ns.NamespaceName), isle(istek)));
        }

        static XElement Hata(string kod, string mesaj)
        {
            return new XElement(Soap + "Fault", new XElement("faultcode", kod), new XElement("faultstring", mesaj));
        }

        static void Yaz(HttpListenerResponse cevap, int durum, XElement govde)
        {
            XElement zarf = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName),
                new XElement(Soap + "Body", govde));
            byte[] bayt = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + zarf.ToString(SaveOptions.DisableFormatting));
            cevap.StatusCode = durum;
            cevap.ContentType = "text/xml; charset=utf-8";
            cevap.ContentLength64 = bayt.Length;
            cevap.OutputStream.Write(bayt, 0, bayt.Length);
            cevap.Close();
        }

        // The text of an unqualified child, or null when it is missing or empty.
        public static string Deger(XElement e, string ad)
        {
            XElement c = e == null ? null : e.Element(ad);
            return c == null || c.Value == "" ? null : c.Value;
        }

        // An unqualified element, or nothing when the value is null.
        public static XElement E(string ad, object deger)
        {
            return deger == null ? null : new XElement(ad, deger);
        }
    }
}
