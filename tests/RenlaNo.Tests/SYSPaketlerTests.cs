/*
 * Builds SYS packages in-process with the RenlaNo.SYSPaketler classes, parses the XML each returns
 * and checks its message type code and chosen field values with XPath. It also covers builders
 * given no fields, which show a message and return an empty string, a multi-diagnosis helper, the
 * Concatenate helper and the prescription client setup. The class has no collection attribute, so
 * xUnit may run it in parallel with the "Sunucular" collection.
 */
using System.Xml;
using RenlaNo.SYSPaketler;
using Xunit;

namespace RenlaNo.Tests
{
    public class SYSPaketlerTests
    {
        private static XmlDocument Oku(string paket)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(paket);
            return doc;
        }

        private static string Deger(XmlDocument doc, string yol)
        {
            // SelectSingleNode gives null when the path matches nothing, so a missing node fails
            // the test with a NullReferenceException rather than an assertion message.
            return doc.SelectSingleNode(yol).Value;
        }

        [Fact]
        public void HastaKayit_PaketOlustur_AlanlardanPaketKurar()
        {
            HastaKayit paket = new HastaKayit();
            paket.KURUM_ADI = "Deneme Hastanesi";
            paket.KURUM_KODU = "11111111";
            paket.HASTA_KIMLIK_NUMARASI = "10000000146";

            XmlDocument doc = Oku(paket.PaketverisiniDoldur("1"));

            Assert.Equal("101", Deger(doc, "/SYSMessage/messageType/@code"));
            Assert.Equal("Deneme Hastanesi", Deger(doc, "/SYSMessage/author/healthcareProvider/@value"));
            Assert.Equal("11111111", Deger(doc, "/SYSMessage/author/healthcareProvider/@code"));
            Assert.Equal("10000000146", Deger(doc, "//HASTA_KIMLIK_NUMARASI/@value"));
        }

        [Fact]
        public void KurumAdiBosPaketler_MesajGosterip_BosDoner()
        {
            string hasta = null, silme = null, bulasici = null, cikis = null, veriSilme = null;
            // Each of the five builders is left with no fields set. Kapat collects the message
            // texts shown while they run, and one is expected per builder.
            var metinler = MesajKutusu.Kapat(() =>
            {
                hasta = new HastaKayit().PaketOlustur();
                silme = new HastaKayit().SilPaketOlustur();
                bulasici = new BulasiciHastalikBidirimKayit().PaketOlustur();
                cikis = new CikisKayit().PaketOlustur("1");
                veriSilme = new VeriPaketiSilme().PaketSil();
            });

            // Every builder must return an empty string, not null, and the same fill-in message
            // must be shown once for each.
            Assert.Equal(new[] { "", "", "", "", "" }, new[] { hasta, silme, bulasici, cikis, veriSilme });
            Assert.Equal(5, metinler.Count);
            Assert.All(metinler, m => Assert.Equal("Paketler içerisindeki değişkenlerin doldurulması gerekiyor.", m));
        }

        [Fact]
        public void HastaKayit_SilPaketOlustur_SilmePaketiKurar()
        {
            HastaKayit paket = new HastaKayit();
            paket.KURUM_ADI = "Deneme Hastanesi";
            paket.SYSTakipNo = "SYS1";
            paket.HEKIM_KIMLIK_NUMARASI = "20000000046";

            XmlDocument doc = Oku(paket.SilPaketOlustur());

            Assert.Equal("301", Deger(doc, "/SYSMessage/messageType/@code"));
            Assert.Equal("SYS1", Deger(doc, "//SYSTakipNo/@value"));
            Assert.Equal("20000000046", Deger(doc, "//HEKIM_KIMLIK_NUMARASI/@value"));
        }

        [Fact]
        public void MuayeneKayit_PaketverisiniDoldurD_IlkTaniyiGosterir()
        {
            MuayeneKayit.TANI_BILGISI birinci = new MuayeneKayit.TANI_BILGISI();
            birinci.ICD10 = "J06.9";
            MuayeneKayit.TANI_BILGISI ikinci = new MuayeneKayit.TANI_BILGISI();
            ikinci.ICD10 = "I10";
            string sonuc = null;

            // With two diagnoses the method returns "ok" and shows one message holding only the
            // first ICD10 code, which the checks below pin down.
            var metinler = MesajKutusu.Kapat(() => sonuc = new MuayeneKayit().PaketverisiniDoldurD(new[] { birinci, ikinci }));

            Assert.Equal("ok", sonuc);
            Assert.Equal(new[] { "J06.9" }, metinler);
        }

        [Fact]
        public void BulasiciHastalik_IkinciAdres_TipKoduVarsaYazilir()
        {
            BulasiciHastalikBidirimKayit paket = new BulasiciHastalikBidirimKayit();
            paket.KURUM_ADI = "Deneme Hastanesi";
            paket.HASTA_KIMLIK_NUMARASI = "10000000146";
            paket.IL_KODU = "Ankara";
            paket.IL_KODU2 = "İzmir";

            // The same object is built twice. With only IL_KODU2 set, the second address is left
            // out; once ADRES_TIPI_KODU2 is set, both addresses appear and the second holds
            // IL_KODU2.
            XmlDocument tek = Oku(paket.PaketOlustur());
            paket.ADRES_TIPI_KODU2 = "2";
            XmlDocument iki = Oku(paket.PaketOlustur());

            Assert.Equal("214", Deger(tek, "/SYSMessage/messageType/@code"));
            Assert.Equal("10000000146", Deger(tek, "//HASTA_KIMLIK_NUMARASI/@value"));
            Assert.Equal(1, tek.SelectNodes("//BILDIRIM_ADRES_BILGISI").Count);
            Assert.Equal(2, iki.SelectNodes("//BILDIRIM_ADRES_BILGISI").Count);
            Assert.Equal("İzmir", Deger(iki, "//BILDIRIM_ADRES_BILGISI[2]/IL_KODU/@value"));
        }

        [Fact]
        public void CikisKayit_PaketOlustur_CikisPaketiKurar()
        {
            CikisKayit paket = new CikisKayit();
            paket.KURUM_ADI = "Deneme Hastanesi";
            paket.CIKIS_SEKLI = "1";
            paket.CIKIS_ZAMANI = "202612131200";

            // The argument is the follow-up number written into HASTA_TAKIP_BILGISI.
            XmlDocument doc = Oku(paket.PaketOlustur("SYS1"));

            Assert.Equal("106", Deger(doc, "/SYSMessage/messageType/@code"));
            Assert.Equal("SYS1", Deger(doc, "//HASTA_TAKIP_BILGISI/SYSTakipNo/@value"));
            Assert.Equal("1", Deger(doc, "//CIKIS_SEKLI/@code"));
        }

        [Fact]
        public void VeriPaketiSilme_PaketSil_SilinecekPaketiAdlandirir()
        {
            VeriPaketiSilme paket = new VeriPaketiSilme();
            paket.KURUM_ADI = "Deneme Hastanesi";
            paket.SYSTakipNo = "SYS1";
            paket.SILINECEK_VERI_PAKETI = "Çıkış Bilgisi Kayıt";
            paket.SILINECEK_VERI_PAKETI_KODU = "106";

            // The deleted package is identified by its code, which is checked here against
            // SILINECEK_VERI_PAKETI_KODU.
            XmlDocument doc = Oku(paket.PaketSil());

            Assert.Equal("200", Deger(doc, "/SYSMessage/messageType/@code"));
            Assert.Equal("106", Deger(doc, "//SILINECEK_VERI_PAKETI/@code"));
            Assert.Equal("SYS1", Deger(doc, "//SYSTakipNo/@value"));
        }

        [Fact]
        public void Concatenate_IkiMetniBirlestirir()
        {
            Assert.Equal("RenlaNo", fonksiyonlar.Concatenate("Renla", "No"));
        }

        [Fact]
        public void MedulaServisRecete_HesabinTokeniylaIstemciKurar()
        {
            // Only the client's URL, the first security token's user name and the MustUnderstand
            // flag are checked.
            var istemci = new MedulaIslemleri().MedulaServisRecete("http://127.0.0.1:18080/recete", "eczane", "sifre");

            Assert.Equal("http://127.0.0.1:18080/recete", istemci.Url);
            Assert.Equal("eczane", istemci.RequestSoapContext.Security.Tokens[0].Username);
            Assert.False(istemci.RequestSoapContext.Security.MustUnderstand);
        }
    }
}
