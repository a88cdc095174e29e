// Stand-in for the outside Medula services: hasta kabul (takip open / read / cancel), hizmet kayıt
// (each service registered once per takip) and yardımcı işlemler (damar izi doğrulama sorgusu).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static Servisler.Program;

namespace Servisler
{
    class Medula
    {
        static readonly XNamespace Ns = "http://servisler.ws.gss.sgk.gov.tr";
        static readonly string[] HizmetAlanlari = { "digerIslemBilgileri", "malzemeBilgileri", "tahlilBilgileri", "tanilar" };

        class Takip
        {
            public string TcNo;
            public string Tesis;
            public HashSet<string> RefNolar = new HashSet<string>();
        }

        readonly Veri veri;
        readonly Dictionary<string, Takip> takipler = new Dictionary<string, Takip>();
        int takipSayac;
        int islemSayac;

        public Medula(Veri veri)
        {
            this.veri = veri;
            foreach (string[] takip in veri.Takipler)
                takipler[takip[0]] = new Takip { TcNo = takip[1], Tesis = takip[2] };
        }

        public void Kaydet()
        {
            Ekle("/hastaKabulIslemleriWS", Ns, "hastaKabul", HastaKabul);
            Ekle("/hastaKabulIslemleriWS", Ns, "hastaKabulOku", HastaKabulOku);
            Ekle("/hastaKabulIslemleriWS", Ns, "hastaKabulIptal", HastaKabulIptal);
            Ekle("/hizmetKayitIslemleriWS", Ns, "hizmetKayit", HizmetKayit);
            Ekle("/yardimciIslemlerWS", Ns, "damarIziDogrulamaSorgu", DamarIziDogrulamaSorgu);
        }

        static XElement Cevap(params object[] icerik)
        {
            return new XElement("return", icerik);
        }

        static XElement Hata(string kod, string mesaj)
        {
            return Cevap(E("sonucKodu", kod), E("sonucMesaji", mesaj));
        }

        static XElement TakipYok(string takipNo)
        {
            return Hata("9002", "Takip bulunamadı: " + takipNo);
        }

        XElement HastaKabul(XElement istek)
        {
            XElement giris = istek.Element("arg0");
            string tc = Deger(giris, "hastaTCKimlikNo");
            // Any eleven digits open a takip at once, whereas Medula checks the person's identity
            // and insurance status before giving a takip number.
            if (tc == null || tc.Length != 11 || !tc.All(c => c >= '0' && c <= '9'))
                return Hata("9001", "Hasta T.C. kimlik numarası 11 haneli olmalıdır: " + tc);
            string takipNo = "T" + (++takipSayac).ToString("D7");
            takipler[takipNo] = new Takip { TcNo = tc, Tesis = Deger(giris, "saglikTesisKodu") };
            return Cevap(E("sonucKodu", "0000"), E("takipNo", takipNo));
        }

        XElement HastaKabulOku(XElement istek)
        {
            string takipNo = Deger(istek.Element("arg0"), "takipNo");
            Takip takip;
            if (takipNo == null || !takipler.TryGetValue(takipNo, out takip))
                return TakipYok(takipNo);
            return Cevap(E("hastaTCKimlikNo", takip.TcNo), E("sonucKodu", "0000"), E("takipNo", takipNo));
        }

        XElement HastaKabulIptal(XElement istek)
        {
            string takipNo = Deger(istek.Element("arg0"), "takipNo");
            if (takipNo == null || !takipler.Remove(takipNo))
                return TakipYok(takipNo);
            return Cevap(E("sonucKodu", "0000"), E("takipNo", takipNo));
        }

        XElement HizmetKayit(XElement istek)
        {
            XElement giris = istek.Element("arg0");
            string takipNo = Deger(giris, "takipNo");
            Takip takip;
            if (takipNo == null || !takipler.TryGetValue(takipNo, out takip))
                return TakipYok(takipNo);
            List<string> refNolar = giris.Elements().Where(e => HizmetAlanlari.Contains(e.Name.LocalName))
                .Select(e => Deger(e, "hizmetSunucuRefNo")).ToList();
            HashSet<string> yeni = new HashSet<string>();
            foreach (string refNo in refNolar)
            {
                if (refNo == null)
                    return Hata("9004", "hizmetSunucuRefNo verilmemiş");
                if (!yeni.Add(refNo) || takip.RefNolar.Contains(refNo))
                    return Hata("9003", "Hizmet daha önce kaydedilmiş, hizmetSunucuRefNo: " + refNo);
            }
            takip.RefNolar.UnionWith(yeni);
            return Cevap(refNolar.Select(r => new XElement("islemBilgileri",
                    E("hizmetSunucuRefNo", r), E("islemSiraNo", (++islemSayac).ToString("D8")))),
                E("sonucKodu", "0000"));
        }

        XElement DamarIziDogrulamaSorgu(XElement istek)
        {
            XElement giris = istek.Element("arg0");
            string tc = Deger(giris, "tckNo");
            string gun = (Deger(giris, "islemTarihi") ?? "").Split(' ')[0];
            string tesis = Deger(giris, "saglikTesisKodu");
            List<string> tarihler = veri.DamarIzleri
                .Where(d => d[0] == tc && d[1].Split(' ')[0] == gun && d[2] == tesis).Select(d => d[1]).ToList();
            if (tarihler.Count == 0)
                return Hata("9005", "Damar izi doğrulaması bulunamadı");
            return Cevap(tarihler.Select(t => new XElement("damarIziSorguDetay", E("islemTarihi", t))), E("sonucKodu", "0000"));
        }
    }
}
