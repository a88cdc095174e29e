/*
 * Runs Medula's follow-up calls end to end: taking a follow-up number for a TC number and facility
 * code, reading it back, deleting it, the service message when the TC number is missing, and
 * identity checks. The class is in the xUnit collection "Sunucular", so it never runs in parallel
 * with the other classes in that collection.
 */
using System.Linq;
using System.Windows.Forms;
using RenlaNo.HastaKabul;
using Xunit;

namespace RenlaNo.Tests
{
    [Collection("Sunucular")]
    public class MedulaTests
    {
        [Fact]
        public void TakipAl_Oku_Sil_TakipNumarasiylaCalisir()
        {
            Medula medula = new Medula();
            medula.ProvizyonGiris = new provizyonGirisDVO { hastaTCKimlikNo = "12345678950", saglikTesisKodu = 11069941 };

            string takipNo = medula.TakipAl();
            medula.TakipOkuGrs = new takipOkuGirisDVO { takipNo = takipNo };
            string okuma = medula.TakipOku();
            string okunanTc = medula.TakipOkuCvp.hastaTCKimlikNo;
            // TakipOku leaves a HastaKabulForm open showing the follow-up number. Single fails if
            // none or more than one is open, and closing the form lets the next read be found the
            // same way.
            HastaKabulForm form = Application.OpenForms.OfType<HastaKabulForm>().Single();
            string formdakiNo = form.textBox1.Text;
            form.Close();
            medula.TakipSilGrs = new takipSilGirisDVO { takipNo = takipNo };
            string silme = medula.TakipSil();
            string silinmisOkuma = medula.TakipOku();
            // Reading a deleted number still opens a form, which is closed here. All checks come
            // after this, so a failing check leaves no form open.
            Application.OpenForms.OfType<HastaKabulForm>().Single().Close();

            Assert.Equal("0000", okuma);
            Assert.Equal("12345678950", okunanTc);
            Assert.Equal(takipNo, formdakiNo);
            Assert.Equal("0000", silme);
            Assert.Equal(takipNo, medula.TakipSilCvp.takipNo);
            Assert.NotEqual("0000", silinmisOkuma);
        }

        [Fact]
        public void TakipAl_TcNumarasiYoksa_ServisMesajiniDoner()
        {
            Medula medula = new Medula();
            medula.ProvizyonGiris = new provizyonGirisDVO { saglikTesisKodu = 11069941 };

            string sonuc = medula.TakipAl();

            Assert.Equal(medula.ProvizyonCvp.sonucMesaji, sonuc);
            Assert.NotEqual("0000", medula.ProvizyonCvp.sonucKodu);
        }

        [Fact]
        public void KimlikDogrula_KayitliDogrulamadaTrue_DigerindeFalse()
        {
            Medula medula = new Medula();

            Assert.True(medula.KimlikDogrula("medula", "sifre", "12345678950", "01.03.2024", 11069941));
            Assert.False(medula.KimlikDogrula("medula", "sifre", "10000000146", "01.03.2024", 11069941));
        }
    }
}
