/*
 * Runs SYSOnlineClientSample.exe under mono for three package types with sample data files, then
 * checks the XML package it prints and its final result line. A fourth test calls the same
 * program's entry point in-process with a data file that has no KURUM_ADI line. The class is in
 * the "Sunucular" collection, so it never runs in parallel with the other classes there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Xunit;

namespace RenlaNo.Tests
{
    [Collection("Sunucular")]
    public class SYSOnlineClientSampleTests
    {
        private static string[] Calistir(string paket, string veriDosyasi)
        {
            // The exe is found relative to the working directory set below. The data file path is
            // built from Sunucular.Kok and quoted so that spaces in it survive.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "SYSOnlineClientSample.exe " + paket + " 900000000001 \"" + Path.Combine(Sunucular.Kok, veriDosyasi) + "\"");
            psi.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            Process p = Process.Start(psi);
            string cikti = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // Everything before the last line of trimmed output is the package XML, and the last
            // line is the result. For example, "<SYSMessage>…</SYSMessage>\nS0000,ok\n" gives the
            // XML and "S0000,ok". Output without a newline gives -1 here, and Substring throws.
            int ayrim = cikti.TrimEnd().LastIndexOf('\n');
            return new[] { cikti.Substring(0, ayrim), cikti.Substring(ayrim + 1).Trim() };
        }

        private static XmlDocument Oku(string paket)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(paket);
            return doc;
        }

        [Fact]
        public void IslemKayit_IkiIslemVePuanlarGonderilir()
        {
            string[] sonuc = Calistir("IslemKayit", "src/SYSOnlineClientSample/Ornekler/IslemKayit.txt");
            XmlDocument doc = Oku(sonuc[0]);

            Assert.Equal("102", doc.SelectSingleNode("/SYSMessage/messageType/@code").Value);
            Assert.Equal(2, doc.SelectNodes("//ISLEM_BILGISI").Count);
            Assert.Equal(2, doc.SelectNodes("//ISLEM_BILGISI[1]//ISLEM_PUAN_BILGISI").Count);
            Assert.Equal("530010", doc.SelectSingleNode("//ISLEM_BILGISI[2]/GIRISIMSEL_ISLEM_KODU/@value").Value);
            Assert.StartsWith("S0000,", sonuc[1]);
        }

        [Fact]
        public void LabSonucKayit_IkiTetkikVeSonuclariGonderilir()
        {
            string[] sonuc = Calistir("LabSonucKayit", "src/SYSOnlineClientSample/Ornekler/LabSonucKayit.txt");
            XmlDocument doc = Oku(sonuc[0]);

            Assert.Equal("105", doc.SelectSingleNode("/SYSMessage/messageType/@code").Value);
            Assert.Equal(3, doc.SelectNodes("//LOINC_KODU").Count);
            Assert.StartsWith("S0000,", sonuc[1]);
        }

        [Fact]
        public void FaturaKayit_IkiSatirGonderilir()
        {
            string[] sonuc = Calistir("FaturaKayit", "src/SYSOnlineClientSample/Ornekler/FaturaKayit.txt");
            XmlDocument doc = Oku(sonuc[0]);

            Assert.Equal("104", doc.SelectSingleNode("/SYSMessage/messageType/@code").Value);
            Assert.Equal(2, doc.SelectNodes("//ISLEM_FATURA_TUTARI").Count);
            Assert.NotEqual("", sonuc[1]);
        }

        [Fact]
        public void KurumAdiYoksa_PaketGonderilmez()
        {
            string veri = Path.GetTempFileName();
            File.WriteAllLines(veri, new[] { "KURUM_KODU=11111111", "ISLEM_FATURA_BILGISI", "ISLEM_FATURA_TUTARI=45" });
            object kod = null;

            // The entry point gets the same arguments as on the command line. MesajKutusu.Kapat
            // returns the message texts shown while it ran, and the checks expect exit code 1 with
            // exactly one message.
            var metinler = MesajKutusu.Kapat(() => kod = System.Reflection.Assembly.Load("SYSOnlineClientSample").EntryPoint.Invoke(null, new object[] { new[] { "FaturaKayit", "900000000001", veri } }));

            Assert.Equal(1, kod);
            Assert.Single(metinler);
        }
    }
}
