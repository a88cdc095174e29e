/*
 * Runs in the "Sunucular" collection, so the fixture's database and service processes are already
 * up when these tests call SYSSaglikNetGonderimIslemleri through its instance and static methods.
 * SendMesaj answers with a '|'-separated string: the tests read field 0 as the result code and
 * field 2 as the tracking number, and carry that number from one call into the next. The other
 * tests fetch code systems and their values, take and delete a protocol, send a patient message
 * and request a doctor's access key. For each of these they check both the success reply and the
 * error reply.
 */
using System.IO;
using RenlaNo.NabizHBYS;
using RenlaNo.SYSPaketler;
using Xunit;

namespace RenlaNo.Tests
{
    [Collection("Sunucular")]
    public class SYSSaglikNetTests
    {
        /// <summary>
        /// Builds one patient-registration packet with fixed institution and identity values, so
        /// every send in this class carries the same patient.
        /// </summary>
        private static string HastaKayitPaketi()
        {
            HastaKayit paket = new HastaKayit();
            paket.KURUM_ADI = "Deneme Hastanesi";
            paket.KURUM_KODU = "11111111";
            paket.HASTA_KIMLIK_NUMARASI = "12345678950";
            return paket.PaketOlustur();
        }

        [Fact]
        public void SendMesaj_HastaKayitSonraCikis_SYSTakipNoIleGider()
        {
            SYSSaglikNetGonderimIslemleri gonderim = new SYSSaglikNetGonderimIslemleri();
            CikisKayit cikis = new CikisKayit();
            cikis.KURUM_ADI = "Deneme Hastanesi";

            // The order is required, because the exit packet is built from kayit[2], the tracking
            // number that this registration reply returns.
            string[] kayit = gonderim.SendMesaj(HastaKayitPaketi(), "Hasta Kayıt").Split('|');
            string[] cikisCevabi = gonderim.SendMesaj(cikis.PaketOlustur(kayit[2]), "Çıkış Kayıt").Split('|');
            // "SYS0" was not issued by the registration, so the reply's first field is expected to
            // hold a code other than "S0000".
            string[] bilinmeyen = gonderim.SendMesaj(cikis.PaketOlustur("SYS0"), "Çıkış Kayıt").Split('|');
            // Disposed only after all three sends; the assertions below use just the split arrays.
            gonderim.Dispose();

            Assert.StartsWith("S0000", kayit[0]);
            Assert.NotEqual("", kayit[2]);
            Assert.StartsWith("S0000", cikisCevabi[0]);
            Assert.Equal(kayit[2], cikisCevabi[2]);
            Assert.DoesNotContain("S0000", bilinmeyen[0]);
        }

        [Fact]
        public void SendMesajMethod_OtomatikVeVerilenHesapla_UlasilamayincaEksiBir()
        {
            // Starts with no file at this path, so the only packet there is the one written just
            // before the "Evet" call, which passes an empty packet and still expects 0.
            File.Delete("C:\\DorvinixV3\\sysOnlineMesaj.xml");
            int otomatik, verilen, ulasilamayan;
            string otomatikMesaj, verilenMesaj, ulasilamayanMesaj;

            // An empty address with "Hayır" is expected to succeed (0). The next call points at a
            // loopback port with nothing serving, which is expected to give -1.
            SYSSaglikNetGonderimIslemleriClass.SendMesajMethod(HastaKayitPaketi(), "HastaKayit", out verilen, out verilenMesaj, "kullanici", "sifre", "", "Hayır");
            SYSSaglikNetGonderimIslemleriClass.SendMesajMethod(HastaKayitPaketi(), "HastaKayit", out ulasilamayan, out ulasilamayanMesaj, "kullanici", "sifre", "http://127.0.0.1:9/SYSWS.svc", "Hayır");
            File.WriteAllText("C:\\DorvinixV3\\sysOnlineMesaj.xml", HastaKayitPaketi());
            SYSSaglikNetGonderimIslemleriClass.SendMesajMethod("", "HastaKayit", out otomatik, out otomatikMesaj, "", "", "", "Evet");

            Assert.Equal(0, otomatik);
            Assert.StartsWith("S0000|", otomatikMesaj);
            Assert.Equal(0, verilen);
            Assert.Equal(-1, ulasilamayan);
        }

        [Fact]
        public void SKRSSistemlerGetir_SistemleriListeler()
        {
            var cevap = new SYSSaglikNetGonderimIslemleri().SKRSSistemlerGetir();

            // Compares the names in order, so an extra, missing or reordered system fails the
            // test.
            Assert.Equal(new[] { "Cinsiyet", "Uyruk" }, System.Array.ConvertAll(cevap.sistemler, s => s.adi));
        }

        [Fact]
        public void SistemKodlariGetir_SistemKodDegerleriniGetirir()
        {
            var ornek = new SYSSaglikNetGonderimIslemleri().SistemKodlariGetir("784d0f4f-0603-4425-937f-1a3941fc3a1f", System.DateTime.Today);
            var statik = SYSSaglikNetGonderimIslemleriClass.SistemKodlariGetir("784d0f4f-0603-4425-937f-1a3941fc3a1f", System.DateTime.Today);
            // An unknown id must come back with hata set rather than throw.
            var bilinmeyen = SYSSaglikNetGonderimIslemleriClass.SistemKodlariGetir("yok", System.DateTime.Today);

            Assert.Equal(3, ornek.kodDegerleri.Length);
            // [1][1] is the second row's second column; for this system that is the ADI column
            // holding "Kadın".
            Assert.Equal("ADI", ornek.kodDegerleri[1][1].kolonAdi);
            Assert.Equal("Kadın", ornek.kodDegerleri[1][1].kolonIcerigi.Value);
            Assert.Equal(3, statik.kodDegerleri.Length);
            Assert.NotNull(bilinmeyen.hata);
        }

        [Fact]
        public void ProtokolAlVeSil()
        {
            SYSSaglikNetGonderimIslemleri gonderim = new SYSSaglikNetGonderimIslemleri();

            var alinan = gonderim.protokolAL(new RenlaNo.sagliknetOP.protokol { hastaTCKimlikNo = "12345678950", tesisKodu = "11111111" });
            var silinen = gonderim.protokolSil(alinan.protokolNo, 1);
            // Deleting the same protocol a second time must not report "0000", so a deletion
            // cannot succeed twice.
            var ikinciSilme = gonderim.protokolSil(alinan.protokolNo, 1);

            Assert.Equal("0000", alinan.sonucKodu);
            Assert.NotEmpty(alinan.protokolNo);
            Assert.Equal("0000", silinen.sonucKodu);
            Assert.NotEqual("0000", ikinciSilme.sonucKodu);
        }

        [Fact]
        public void HastaMesajGonder_MesajVarsa0000_YoksaHata()
        {
            SYSSaglikNetGonderimIslemleri gonderim = new SYSSaglikNetGonderimIslemleri();

            Assert.Equal("0000", gonderim.HastaMesajGonder(new HastaMesajGonderTalep { HastaTCKimlikNo = "12345678950", Mesaj = "Tahlil sonuçlarınız çıktı." }));
            // Without Mesaj the call returns an error string beginning "Hata : " instead of a
            // code.
            Assert.StartsWith("Hata : ", gonderim.HastaMesajGonder(new HastaMesajGonderTalep { HastaTCKimlikNo = "12345678950" }));
        }

        [Fact]
        public void DoktorEHRErisimi_ErisimAnahtariDoner()
        {
            SYSSaglikNetGonderimIslemleri gonderim = new SYSSaglikNetGonderimIslemleri();

            string anahtar = gonderim.DoktorEHRErisimi(new DoktorErisimTalep { DoktorTCKimlikNo = "20000000046", HastaTCKimlikNo = "12345678950" });
            // Omitting the patient's id gives an error string, while a full request returns a
            // non-empty key with no "Hata" in it.
            string eksik = gonderim.DoktorEHRErisimi(new DoktorErisimTalep { DoktorTCKimlikNo = "20000000046" });

            Assert.NotEmpty(anahtar);
            Assert.DoesNotContain("Hata", anahtar);
            Assert.StartsWith("Hata : ", eksik);
        }
    }
}
