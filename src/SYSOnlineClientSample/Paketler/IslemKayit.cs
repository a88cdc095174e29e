/*
 * Builds one XML message string that lists procedure records for a given SYSTakipNo, using static
 * state. Callers set KURUM_ADI and KURUM_KODU, fill islemlerList with ISLEMBILGISI entries (each
 * with its own puanBilgileri list), then call PaketOlustur. The header has a new messageGuid,
 * messageType code 102, a minute-resolution time and an author block, but no firmaKodu. recordData
 * holds the SYSTakipNo and then one ISLEM_BILGISI per list entry, in list order. Because the
 * fields are static, every caller in the process shares them, and the list keeps its entries
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows;
using System.Windows.Forms;

namespace SYSOnlineClientSample.Paketler
{
    class IslemKayit
    {
        public static string KURUM_ADI = "";
        public static string KURUM_KODU = "";

        /// <summary>
        /// PaketOlustur reads this list but never removes entries, so building twice without
        /// clearing it resends the same entries.
        /// </summary>
        public static List<ISLEMBILGISI> islemlerList = new List<ISLEMBILGISI>();

        /// <summary>
        /// One instance becomes one ISLEM_BILGISI element. Unset properties are null, and the
        /// writer emits value="" for them. ISLEM_TURU with ISLEM_TURU_KODU, and KLINIK_ADI with
        /// KLINIK_KODU, each share a single element.
        /// </summary>
        public class ISLEMBILGISI
        {
            public string GERCEKLESME_ZAMANI { get; set; }
            public string ISLEM_TURU { get; set; }
            public string ISLEM_TURU_KODU { get; set; }
            public string ISLEM_KODU { get; set; }
            public string ISLEM_ADI { get; set; }
            public string ISLEM_ZAMANI { get; set; }
            public string ADET { get; set; }
            public string HASTA_TUTARI { get; set; }
            public string KURUM_TUTARI { get; set; }
            public string RANDEVU_ZAMANI { get; set; }
            public string KULLANICI_KIMLIK_NUMARASI { get; set; }
            public string CIHAZ_NUMARASI { get; set; }
            public string ISLEM_REFERANS_NUMARASI { get; set; }
            public string GIRISIMSEL_ISLEM_KODU { get; set; }
            public string KLINIK_ADI { get; set; }
            public string KLINIK_KODU { get; set; }
            /// <summary>
            /// Has no initializer, so it is null until assigned. PaketOlustur iterates it for every
            /// entry without a null check, so each entry needs at least an empty list before
            /// building.
            /// </summary>
            public List<ISLEMPUANBILGISI> puanBilgileri { get; set; }
        }

        /// <summary>
        /// Each instance becomes one ISLEM_PUAN_BILGISI element holding its three values, placed
        /// inside its parent ISLEM_BILGISI.
        /// </summary>
        public class ISLEMPUANBILGISI
        {
            public string HEKIM_KIMLIK_NUMARASI { get; set; }
            public string ISLEM_PUANI { get; set; }
            public string PUAN_HAKEDIS_ZAMANI { get; set; }
        }

        /// <summary>
        /// The SYSTakipNo comes from the argument rather than from shared state. An empty KURUM_ADI
        /// returns "" after a message box, before anything is written.
        /// </summary>
        public static string PaketOlustur(string SYSTakipNo)
        {
            if (KURUM_ADI == null || KURUM_ADI == "")
            {
                MessageBox.Show("Paketler içerisindeki değişkenlerin doldurulması gerekiyor.");
                return "";
            }

            String message = "";
            StringWriter strw = new StringWriter();
            XmlTextWriter xtw = new XmlTextWriter(strw);
            xtw.Formatting = Formatting.Indented;
            xtw.WriteStartDocument();
            xtw.WriteStartElement("SYSMessage");

            xtw.WriteStartElement("messageGuid");
            xtw.WriteAttributeString("value", Guid.NewGuid().ToString());
            xtw.WriteEndElement();

            xtw.WriteStartElement("messageType");
            xtw.WriteAttributeString("value", "Hizmet/Ilaç/Malzeme Bilgisi Kayıt");
            xtw.WriteAttributeString("code", "102");
            xtw.WriteAttributeString("codeSystemGuid", "0a9ba485-e7e0-4abb-9c86-0a14fd364bb8");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement();

            xtw.WriteStartElement("documentGenerationTime");
            xtw.WriteAttributeString("value", DateTime.Now.ToString("yyyyMMddHHmm"));
            xtw.WriteEndElement();

            xtw.WriteStartElement("author");
            xtw.WriteStartElement("healthcareProvider");
            xtw.WriteAttributeString("value", KURUM_ADI);
            xtw.WriteAttributeString("code", KURUM_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "c9dbe1cb-57cb-48fb-bdd3-d622e0e304c6");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement();
            xtw.WriteEndElement();

            // No firmaKodu element is written between author and recordData in this message.
            xtw.WriteStartElement("recordData");

            xtw.WriteStartElement("HASTA_TAKIP_BILGISI");

            xtw.WriteStartElement("SYSTakipNo");
            xtw.WriteAttributeString("value", SYSTakipNo);
            xtw.WriteEndElement(); // SYSTakipNo

            xtw.WriteEndElement(); // HASTA_TAKIP_BILGISI

            xtw.WriteStartElement("HASTA_ISLEM_BILGILERI");
            // An empty list still writes an empty HASTA_ISLEM_BILGILERI element. For example, two
            // entries, the first with two puan records and the second with none, give two
            // ISLEM_BILGISI elements, and only the first ends in two ISLEM_PUAN_BILGISI children.
            foreach (ISLEMBILGISI islem in islemlerList)
            {
                xtw.WriteStartElement("ISLEM_BILGISI");

                xtw.WriteStartElement("GERCEKLESME_ZAMANI");
                xtw.WriteAttributeString("value", islem.GERCEKLESME_ZAMANI);
                xtw.WriteEndElement(); // GERCEKLESME_ZAMANI

                xtw.WriteStartElement("ISLEM_TURU");
                xtw.WriteAttributeString("value", islem.ISLEM_TURU);
                xtw.WriteAttributeString("code", islem.ISLEM_TURU_KODU);
                xtw.WriteAttributeString("codeSystemGuid", "d03e562d-252e-451f-9a80-98d48b47c2f2");
                xtw.WriteAttributeString("version", "1");
                xtw.WriteEndElement(); // ISLEM_TURU

                xtw.WriteStartElement("ISLEM_KODU");
                xtw.WriteAttributeString("value", islem.ISLEM_KODU);
                xtw.WriteEndElement(); // ISLEM_KODU

                xtw.WriteStartElement("ISLEM_ADI");
                xtw.WriteAttributeString("value", islem.ISLEM_ADI);
                xtw.WriteEndElement(); // ISLEM_ADI


                xtw.WriteStartElement("ISLEM_ZAMANI");
                xtw.WriteAttributeString("value", islem.ISLEM_ZAMANI);
                xtw.WriteEndElement(); // ISLEM_ZAMANI

                xtw.WriteStartElement("ADET");
                xtw.WriteAttributeString("value", islem.ADET);
                xtw.WriteEndElement(); // ADET

                xtw.WriteStartElement("HASTA_TUTARI");
                xtw.WriteAttributeString("value", islem.HASTA_TUTARI);
                xtw.WriteEndElement(); // HASTA_TUTARI

                xtw.WriteStartElement("KURUM_TUTARI");
                xtw.WriteAttributeString("value", islem.KURUM_TUTARI);
                xtw.WriteEndElement(); // KURUM_TUTARI

                xtw.WriteStartElement("RANDEVU_ZAMANI");
                xtw.WriteAttributeString("value", islem.RANDEVU_ZAMANI);
                xtw.WriteEndElement(); // RANDEVU_ZAMANI

                xtw.WriteStartElement("KULLANICI_KIMLIK_NUMARASI");
                xtw.WriteAttributeString("value", islem.KULLANICI_KIMLIK_NUMARASI);
                xtw.WriteEndElement(); // KULLANICI_KIMLIK_NUMARASI

                xtw.WriteStartElement("CIHAZ_NUMARASI");
                xtw.WriteAttributeString("value", islem.CIHAZ_NUMARASI);
                xtw.WriteEndElement(); // CIHAZ_NUMARASI

                xtw.WriteStartElement("ISLEM_REFERANS_NUMARASI");
                xtw.WriteAttributeString("value", islem.ISLEM_REFERANS_NUMARASI);
                xtw.WriteEndElement(); // ISLEM_REFERANS_NUMARASI

                xtw.WriteStartElement("GIRISIMSEL_ISLEM_KODU");
                xtw.WriteAttributeString("value", islem.GIRISIMSEL_ISLEM_KODU);
                xtw.WriteEndElement(); // GIRISIMSEL_ISLEM_KODU
                
                xtw.WriteStartElement("KLINIK_KODU");
                xtw.WriteAttributeString("value", islem.KLINIK_ADI);
                xtw.WriteAttributeString("code", islem.KLINIK_KODU);
                xtw.WriteAttributeString("codeSystemGuid", "c04bee57-c5d4-443d-e040-7b0a6f146a3d");
                xtw.WriteAttributeString("version", "1");
                xtw.WriteEndElement(); // KLINIK_KODU

                // Puan elements are written after KLINIK_KODU, so they always come last within
                // each ISLEM_BILGISI.
                foreach (ISLEMPUANBILGISI islemPuan in islem.puanBilgileri)
                {
                    xtw.WriteStartElement("ISLEM_PUAN_BILGISI");

                    xtw.WriteStartElement("HEKIM_KIMLIK_NUMARASI");
                    xtw.WriteAttributeString("value", islemPuan.HEKIM_KIMLIK_NUMARASI);
                    xtw.WriteEndElement(); // HEKIM_KIMLIK_NUMARASI

                    xtw.WriteStartElement("ISLEM_PUANI");
                    xtw.WriteAttributeString("value", islemPuan.ISLEM_PUANI);
                    xtw.WriteEndElement(); // ISLEM_PUANI

                    xtw.WriteStartElement("PUAN_HAKEDIS_ZAMANI");
                    xtw.WriteAttributeString("value", islemPuan.PUAN_HAKEDIS_ZAMANI);
                    xtw.WriteEndElement(); // PUAN_HAKEDIS_ZAMANI

                    xtw.WriteEndElement(); // ISLEM_PUAN_BILGISI

                }
                // Closes ISLEM_BILGISI only after all its puan children, keeping them nested under
                // their own entry.
                xtw.WriteEndElement(); // ISLEM_BILGISI

            }
            xtw.WriteEndElement(); // HASTA_ISLEM_BILGILERI

            xtw.WriteEndElement(); // recordData

            xtw.WriteEndElement(); // SYSMessage

            // The writer is closed before the text is read, so all output has reached the
            // StringWriter.
            xtw.Close();
            xtw.Flush();

            message = strw.ToString();
            return message;
        }
    }
}
