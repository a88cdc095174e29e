// Stand-in for the outside Sağlık.Net services: SYS (SYSSendMessage packets), SKRS (systems and their
// code values), online protokol (protocol numbers) and e-Nabız (patient messages, doctor access keys).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using static Servisler.Program;

namespace Servisler
{
    class SaglikNet
    {
        static readonly XNamespace Sys = "http://tempuri.org/";
        static readonly XNamespace Skrs = "http://ws.esaglik.surat.com.tr/";
        static readonly XNamespace Protokol = "http://ws.onlineprotokol.sagliknet.saglik.gov.tr/";
        static readonly XNamespace Nabiz = "http://ws.enabiz.saglik.gov.tr/";
        const int SayfaBoyu = 100;

        readonly Veri veri;
        // SYSTakipNo -> the packet kinds (messageType codes) received for it.
        readonly Dictionary<string, HashSet<string>> sysKayitlari = new Dictionary<string, HashSet<string>>();
        readonly HashSet<string> protokoller = new HashSet<string>();
        long sysSayac = 100000000000;
        long protokolSayac = 1000000;

        public SaglikNet(Veri veri)
        {
            this.veri = veri;
            foreach (string takipNo in veri.SysTakipNolari)
                sysKayitlari[takipNo] = new HashSet<string> { "101" };
        }

        public void Kaydet()
        {
            Ekle("/SYSWS.svc", Sys, "SYSSendMessage", SYSSendMessage);
            Ekle("/wsskrs", Skrs, "Sistemler", Sistemler);
            Ekle("/wsskrs", Skrs, "SistemKodlariSayfaGetir", SistemKodlariSayfaGetir);
            Ekle("/onlineprotokol", Protokol, "protokolVer", ProtokolVer);
            Ekle("/onlineprotokol", Protokol, "protokolSil", ProtokolSil);
            Ekle("/enabiz", Nabiz, "HastaMesajGonder", HastaMesajGonder);
            Ekle("/enabiz", Nabiz, "DoktorEHRErisimi", DoktorEHRErisimi);
        }

        XElement SYSSendMessage(XElement istek)
        {
            XElement mesaj = istek.Element(Sys + "message");
            return new XElement(Sys + "SYSSendMessageResult", SysIsle(mesaj == null ? "" : mesaj.Value).ToString());
        }

        static XElement SysCevap(string guid, string kod, string mesaj, string takipNo)
        {
            return new XElement("SYSResponse",
                new XElement("messageGuid", new XAttribute("value", guid ?? "")),
                new XElement("sonucKodu", new XAttribute("value", kod)),
                new XElement("sonucMesaji", new XAttribute("value", mesaj)),
                new XElement("SYSTakipNo", new XAttribute("value", takipNo ?? "NULL")));
        }

        /// <summary>
        /// Once the XML parses, every messageType is accepted with S0000 as long as the SYSTakipNo
        /// is known. The packet's fields are never checked, while SYS validates each packet's
        /// content and answers with error codes.
        /// </summary>
        XElement SysIsle(string metin)
        {
            XElement kok;
            try
            {
                kok = XDocument.Parse(metin).Root;
            }
            catch (XmlException ex)
            {
                return SysCevap(null, "E0001", "Mesaj okunamadı: " + ex.Message, null);
            }
            string guid = (string)kok.Elements("messageGuid").Attributes("value").FirstOrDefault();
            string tip = (string)kok.Elements("messageType").Attributes("code").FirstOrDefault();
            if (kok.Name != "SYSMessage" || string.IsNullOrEmpty(tip))
                return SysCevap(guid, "E0001", "SYSMessage ya da messageType kodu yok", null);
            if (tip == "101")
            {
                string yeni;
                do yeni = (++sysSayac).ToString(); while (sysKayitlari.ContainsKey(yeni));
                sysKayitlari[yeni] = new HashSet<string> { tip };
                return SysCevap(guid, "S0000", "Hasta kaydı alındı", yeni);
            }
            XElement veriler = kok.Element("recordData");
            string takipNo = veriler == null ? null : veriler.Descendants("SYSTakipNo").Attributes("value")
                .Select(a => a.Value).FirstOrDefault(v => v != "");
            HashSet<string> alinan;
            if (takipNo == null || !sysKayitlari.TryGetValue(takipNo, out alinan))
                return SysCevap(guid, "E0002", "SYSTakipNo bulunamadı: " + takipNo, null);
            if (tip == "301")
            {
                sysKayitlari.Remove(takipNo);
                return SysCevap(guid, "S0000", "Hasta kaydı silindi", takipNo);
            }
            if (tip == "200")
            {
                string silinecek = (string)veriler.Descendants("SILINECEK_VERI_PAKETI").Attributes("code").FirstOrDefault();
                if (silinecek == null || !alinan.Remove(silinecek))
                    return SysCevap(guid, "E0003", "Bu takip için silinecek veri paketi alınmamış: " + silinecek, takipNo);
                return SysCevap(guid, "S0000", "Veri paketi silindi: " + silinecek, takipNo);
            }
            alinan.Add(tip);
            return SysCevap(guid, "S0000", "Veri paketi alındı", takipNo);
        }

        XElement Sistemler(XElement istek)
        {
            return new XElement("return", veri.Sistemler.Select(s => new XElement("sistemler", E("adi", s[1]), E("kodu", s[0]))));
        }

        XElement SistemKodlariSayfaGetir(XElement istek)
        {
            string kod = Deger(istek, "arg0");
            int sayfa = 1;
            if (Deger(istek, "arg2") != null && !int.TryParse(Deger(istek, "arg2"), out sayfa) || sayfa < 1)
                return SkrsHata("E002", "Geçersiz sayfa: " + Deger(istek, "arg2"));
            if (kod == null || !veri.Sistemler.Any(s => s[0] == kod))
                return SkrsHata("E001", "Sistem bulunamadı: " + kod);
            List<KeyValuePair<string, string>[]> satirlar;
            if (!veri.Kodlar.TryGetValue(kod, out satirlar))
                satirlar = new List<KeyValuePair<string, string>[]>();
            return new XElement("return", new XElement("kodDegerleri",
                satirlar.Skip((sayfa - 1) * SayfaBoyu).Take(SayfaBoyu).Select(satir => new XElement("kodDegeriSatirlari",
                    satir.Select(k => new XElement("kodDegeriKolonlari", new XAttribute("kolonAdi", k.Key),
                        new XElement("kolonIcerigi", k.Value)))))));
        }

        static XElement SkrsHata(string kod, string mesaj)
        {
            return new XElement("return", new XElement("hata", E("hataKodu", kod), E("hataMesaji", mesaj)));
        }

        static XElement ProtokolCevap(string protokolNo, string kod, string mesaj)
        {
            return new XElement("return", E("protokolNo", protokolNo), E("sonucKodu", kod), E("sonucMesaji", mesaj));
        }

        static bool KullaniciVar(XElement kullanici)
        {
            return Deger(kullanici, "erisimKodu") != null && Deger(kullanici, "kullaniciAdi") != null && Deger(kullanici, "kullaniciSifre") != null;
        }

        /// <summary>
        /// Only the presence of access code, user name and password is checked, never their values,
        /// while the online protokol service refuses wrong credentials.
        /// </summary>
        XElement ProtokolVer(XElement istek)
        {
            if (!KullaniciVar(istek.Element("arg0")))
                return ProtokolCevap(null, "1001", "Erişim kodu, kullanıcı adı ve şifre verilmelidir");
            string no = (++protokolSayac).ToString();
            protokoller.Add(no);
            return ProtokolCevap(no, "0000", "Protokol numarası verildi");
        }

        XElement ProtokolSil(XElement istek)
        {
            if (!KullaniciVar(istek.Element("arg2")))
                return ProtokolCevap(null, "1001", "Erişim kodu, kullanıcı adı ve şifre verilmelidir");
            string no = Deger(istek, "arg0");
            if (no == null || !protokoller.Remove(no))
                return ProtokolCevap(no, "1002", "Protokol bulunamadı: " + no);
            return ProtokolCevap(no, "0000", "Protokol silindi");
        }

        /// <summary>
        /// Nothing is passed on here, whereas e-Nabız delivers the message to the patient.
        /// </summary>
        XElement HastaMesajGonder(XElement istek)
        {
            XElement talep = istek.Element("Talep");
            if (Deger(talep, "HastaTCKimlikNo") == null || Deger(talep, "Mesaj") == null)
                return new XElement("return", E("IslemBasarisi", false), E("ServisMesaji", "Hasta T.C. kimlik numarası ve mesaj verilmelidir"));
            return new XElement("return", E("IslemBasarisi", true), E("ServisMesaji", "Mesaj gönderildi"));
        }

        XElement DoktorEHRErisimi(XElement istek)
        {
            XElement talep = istek.Element("Talep");
            if (Deger(talep, "DoktorTCKimlikNo") == null || Deger(talep, "HastaTCKimlikNo") == null)
                return new XElement("return", E("IslemBasarisi", false), E("ServisMesaji", "Doktor ve hasta T.C. kimlik numarası verilmelidir"));
            return new XElement("return", E("AccessKey", Guid.NewGuid().ToString()), E("IslemBasarisi", true), E("ServisMesaji", "Erişim verildi"));
        }
    }
}
