/*
 * Runs in the "Sunucular" collection, so it works against the database the fixture loaded with
 * seed data. MuayeneKayit fills an XML packet from a tracking number, and the test checks that
 * packet. Medula.HizmetGonder is checked by reading back the sequence numbers it writes across
 * four tables. SKRSsistemKodGetir is checked by reading the SKRS_CINSIYET rows it stores.
 */
using System.Data;
using System.Linq;
using System.Xml;
using RenlaNo.SYSPaketler;
using Xunit;

namespace RenlaNo.Tests
{
    [Collection("Sunucular")]
    public class VeritabaniTests
    {
        /// <summary>
        /// Returns each matched node's Value. This is meant for attribute XPaths, since an element
        /// node's Value is null.
        /// </summary>
        private static string[] Degerler(XmlDocument doc, string yol)
        {
            return doc.SelectNodes(yol).Cast<XmlNode>().Select(n => n.Value).ToArray();
        }

        [Fact]
        public void MuayeneKayit_PaketverisiniDoldur_TanilarVeIlaclarPakette()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(new MuayeneKayit().PaketverisiniDoldur("SYS100"));

            Assert.Equal("103", doc.SelectSingleNode("/SYSMessage/messageType/@code").Value);
            Assert.Equal(new[] { "J06.9", "I10" }, Degerler(doc, "//TANI_BILGISI/ICD10/@code"));
            Assert.Equal(new[] { "8699001", "8699002" }, Degerler(doc, "//ILAC_BILGISI/ILAC_BARKODU/@value"));
            // An unknown tracking number gives an empty string, while an empty one gives "1".
            Assert.Equal("", new MuayeneKayit().PaketverisiniDoldur("SYS999"));
            Assert.Equal("1", new MuayeneKayit().PaketverisiniDoldur(""));
        }

        private static DataTable Hizmetler()
        {
            SQLISLEM sql = new SQLISLEM();
            // UNION ALL takes its column names from the first select, so gelisDetay's TalepSira
            // appears as column 1 alongside islemSiraNo.
            DataTable dt = sql.QuerySelect("select takipNo, islemSiraNo from hareketler union all select takipNo, islemSiraNo from hareketlerIS"
                + " union all select takipNo, islemSiraNo from Anamnez_Icd union all select takipNo, TalepSira from gelisDetay");
            sql.dispose();
            return dt;
        }

        [Theory]
        [InlineData("TKP20", 6)]
        [InlineData("TKP30", 27)]
        public void HizmetGonder_HerSatiraIslemSiraNoYazar(string takipNo, int satirSayisi)
        {
            Medula medula = new Medula();
            medula.TakipNo = takipNo;

            int sonuc = medula.HizmetGonder();

            DataRow[] satirlar = Hizmetler().Select("takipNo = '" + takipNo + "'");
            Assert.Equal(0, sonuc);
            Assert.Equal(satirSayisi, satirlar.Length);
            // Every row must get a non-empty number, and all must differ; for TKP20 that means six
            // distinct values.
            Assert.All(satirlar, s => Assert.NotEqual("", s[1].ToString()));
            Assert.Equal(satirSayisi, satirlar.Select(s => s[1].ToString()).Distinct().Count());
        }

        [Fact]
        public void HizmetGonder_BilinmeyenTakip_BirDoner()
        {
            Medula medula = new Medula();
            medula.TakipNo = "TKP99";

            Assert.Equal(1, medula.HizmetGonder());
        }

        [Fact]
        public void SKRSsistemKodGetir_KodDegerleriniTabloyaYazar()
        {
            int sonuc = 0;
            // Wrapped in Kapat because this call shows a message box, whose first text is expected
            // to be the table name. The call with the other id runs unwrapped and must set -1.
            var metinler = MesajKutusu.Kapat(() => new SYSSaglikNetGonderimIslemleri().SKRSsistemKodGetir("784d0f4f-0603-4425-937f-1a3941fc3a1f", 1, out sonuc));
            int bilinmeyen = 0;
            new SYSSaglikNetGonderimIslemleri().SKRSsistemKodGetir("00000000-0000-0000-0000-000000000000", 1, out bilinmeyen);

            SQLISLEM sql = new SQLISLEM();
            DataTable tablo = sql.QuerySelectSKRS("select KODU, ADI, AKTIF from SKRS_CINSIYET");
            sql.dispose();
            Assert.Equal(1, sonuc);
            Assert.Equal(-1, bilinmeyen);
            Assert.Equal("SKRS_CINSIYET", metinler[0]);
            // Rows are compared in returned order as KODU|ADI|AKTIF.
            Assert.Equal(new[] { "1|Erkek|1", "2|Kadın|1", "3|Belirsiz|0" },
                tablo.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1] + "|" + r[2]).ToArray());
        }
    }
}
