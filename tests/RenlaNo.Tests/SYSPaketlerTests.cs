using System.Xml;
using RenlaNo.SYSPaketler;
using Xunit;

namespace RenlaNo.Tests
{
    public class SYSPaketlerTests
    {
        [Fact]
        public void HastaKayit_PaketOlustur_AlanlardanPaketKurar()
        {
            HastaKayit paket = new HastaKayit();
            paket.KURUM_ADI = "Deneme Hastanesi";
            paket.KURUM_KODU = "11111111";
            paket.HASTA_KIMLIK_NUMARASI = "10000000146";

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(paket.PaketOlustur());

            Assert.Equal("101", doc.SelectSingleNode("/SYSMessage/messageType/@code").Value);
            Assert.Equal("Deneme Hastanesi", doc.SelectSingleNode("/SYSMessage/author/healthcareProvider/@value").Value);
            Assert.Equal("11111111", doc.SelectSingleNode("/SYSMessage/author/healthcareProvider/@code").Value);
            Assert.Equal("10000000146", doc.SelectSingleNode("//HASTA_KIMLIK_NUMARASI/@value").Value);
        }
    }
}
