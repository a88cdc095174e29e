/*
 * Builds XML message strings from the public string fields of a COM-visible object. Callers assign
 * the fields, then call PaketOlustur (directly or through PaketverisiniDoldur) for the full record
 * message, or SilPaketOlustur for a short message carrying only SYSTakipNo and
 * HEKIM_KIMLIK_NUMARASI. Both builders write the same header: a fresh messageGuid, a messageType
 * with a fixed code, a minute-resolution generation time, an author block from KURUM_ADI and
 * KURUM_KODU, and firmaKodu from erisimKodu. Each then writes a recordData element. Both return an
 * empty string after a message box when KURUM_ADI is null or empty. The fields are plain instance
 * state, so a reused instance sends whatever values were last assigned.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RenlaNo.SYSPaketler
{
    /// <summary>
    /// These attributes expose the class and its public members to COM clients. AutoDual generates
    /// a dual interface whose layout follows member order, so inserting or reordering public
    /// members changes the interface existing COM clients bind to.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class HastaKayit
    {
        /// <summary>
        /// Only KURUM_ADI is checked before building. Every other field is written as-is, so an
        /// empty field produces an element with value="" rather than no element.
        /// </summary>
        public string KURUM_ADI = "";
        public string KURUM_KODU = "";
        public string HASTA_KIMLIK_NUMARASI = "";
        public string AD = "";
        public string SOYAD = "";
        public string DOGUM_TARIHI = "";
        /// <summary>
        /// Text fields and their _KODU partners are written together into one element, as its value
        /// and code attributes, so both halves of a pair need to be set for that element to be
        /// complete.
        /// </summary>
        public string CINSIYET = "";
        public string CINSIYET_KODU = "";
        public string UYRUK = "";
        public string UYRUK_KODU = "";
        public string ANNE_KIMLIK_NUMARASI = "";
        public string DOGUM_SIRASI = "";
        public string YABANCI_HASTA_KIMLIK_NUMARASI = "";
        public string PASAPORT_NO = "";
        public string ADRES_KODU_SEVIYESI = "";
        public string ADRES_KODU_SEVIYESI_KODU = "";
        public string ADRES_KODU = "";
        public string ACIK_ADRES = "";
        public string ACIK_ADRES_IL = "";
        public string ACIK_ADRES_ILCE = "";
        public string KAYIT_YERI = "";
        public string KAYIT_YERI_KODU = "";
        public string PROTOKOL_NUMARASI = "";
        public string HASTANE_REFERANS_NUMARASI = "";
        public string SGK_TAKIP_NUMARASI = "";
        public string KABUL_ZAMANI = "";
        public string KLINIK_ADI = "";
        public string KLINIK_KODU = "";
        public string SOSYAL_GUVENCE_DURUMU = "";
        public string SOSYAL_GUVENCE_DURUMU_KODU = "";
        public string HEKIM_KIMLIK_NUMARASI = "";
        public string VAKA_TURU = "";
        public string VAKA_TURU_KODU = "";
        public string MHRS_RANDEVU_NUMARASI = "";
        public string TRIAJ = "";
        public string YATIS_KABUL_ZAMANI = "";
        public string YATAK_NO = "";
        public string YATIS_GUNUBIRLIK_MI = "";
        /// <summary>
        /// YATISIN_ACILIYETI and its code start with a non-empty pair, so the YATISIN_ACILIYETI
        /// element carries these values unless a caller overwrites them.
        /// </summary>
        public string YATISIN_ACILIYETI = "Belirtilmedi";
        public string YATISIN_ACILIYETI_KODU = "99";
        public string SYSTakipNo = "";
        public string KIMLIKSIZ_HASTA_BILGISI = "";
        public string BEYAN_DOGUM_TARIHI = "";
        /// <summary>
        /// HASTA_TIPI_KODU and HASTA_TIPI also start non-empty, so a caller that sets neither still
        /// sends this pair in the HASTA_TIPI element.
        /// </summary>
        public string HASTA_TIPI_KODU = "1";
        public string HASTA_TIPI = "VATANDAŞ_KAYIT";
        /// <summary>
        /// Copied into the firmaKodu element by both builders without any check, so whatever value
        /// is here at call time goes out.
        /// </summary>
        public string erisimKodu = "ERISIM_KODU_PLACEHOLDER";
        /// <summary>
        /// Delegates to PaketOlustur and returns its result unchanged, including the empty string
        /// when the KURUM_ADI check fails.
        /// </summary>
        public string PaketverisiniDoldur(string onlineProtokolno)
        {
            return PaketOlustur();
        }

        /// <summary>
        /// Writes the whole document in one forward pass. Each WriteEndElement closes the most
        /// recently opened element, so the end calls must mirror the start calls exactly, or later
        /// elements land under the wrong parent.
        /// </summary>
        public string PaketOlustur()
        {
            // A null or empty KURUM_ADI aborts before any XML is written. The caller gets "" and
            // must treat that as "nothing built".
            if (KURUM_ADI == null || KURUM_ADI == "")
            {
                // Shows a modal box, so the calling thread waits here until the user dismisses it.
                MessageBox.Show("Paketler içerisindeki değişkenlerin doldurulması gerekiyor.");
                return "";
            }

            String message = "";
            // The text is collected in memory. Because a StringWriter reports UTF-16,
            // WriteStartDocument puts encoding="utf-16" in the XML declaration.
            StringWriter strw = new StringWriter();
            XmlTextWriter xtw = new XmlTextWriter(strw);
            // Indentation only adds whitespace between elements. The elements and attributes are
            // the same either way.
            xtw.Formatting = Formatting.Indented;
            xtw.WriteStartDocument();
            xtw.WriteStartElement("SYSMessage");

            xtw.WriteStartElement("messageGuid");
            // A new GUID is generated on every call, so two messages built from identical field
            // values still differ here.
            xtw.WriteAttributeString("value", Guid.NewGuid().ToString());
            xtw.WriteEndElement();

            xtw.WriteStartElement("messageType");
            xtw.WriteAttributeString("value", "Hasta Kayıt");
            xtw.WriteAttributeString("code", "101");
            xtw.WriteAttributeString("codeSystemGuid", "0a9ba485-e7e0-4abb-9c86-0a14fd364bb8");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement();

            xtw.WriteStartElement("documentGenerationTime");
            // The local clock is formatted as 12 digits (four-digit year, month, day, 24-hour
            // hour, minute) with no separators. Seconds are dropped, so calls within the same
            // minute get the same value.
            xtw.WriteAttributeString("value", DateTime.Now.ToString("yyyyMMddHHmm"));
            xtw.WriteEndElement();

            // author wraps healthcareProvider, and the two end calls below close them innermost
            // first.
            xtw.WriteStartElement("author");
            xtw.WriteStartElement("healthcareProvider");
            xtw.WriteAttributeString("value", KURUM_ADI);
            xtw.WriteAttributeString("code", KURUM_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "c3eade04-4f91-5dab-e043-14031b0ac9f9");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement();
            xtw.WriteEndElement();

            xtw.WriteStartElement("firmaKodu");
            xtw.WriteAttributeString("value", erisimKodu);
            xtw.WriteEndElement();

            // recordData holds two sibling groups, HASTA_KIMLIK_BILGILERI and
            // HASTA_BASVURU_BILGILERI. They are closed just before SYSMessage at the end.
            xtw.WriteStartElement("recordData");

            //Hasta Kimlik Bilgileri
            xtw.WriteStartElement("HASTA_KIMLIK_BILGILERI");

            xtw.WriteStartElement("HASTA_KIMLIK_NUMARASI");
            xtw.WriteAttributeString("value", HASTA_KIMLIK_NUMARASI);
            xtw.WriteEndElement(); // HASTA_KIMLIK_NUMARASI

            xtw.WriteStartElement("AD");
            xtw.WriteAttributeString("value", AD);
            xtw.WriteEndElement(); // AD

            xtw.WriteStartElement("SOYAD");
            xtw.WriteAttributeString("value", SOYAD);
            xtw.WriteEndElement(); // SOYAD

            xtw.WriteStartElement("DOGUM_TARIHI");
            xtw.WriteAttributeString("value", DOGUM_TARIHI);
            xtw.WriteEndElement(); // DOGUM_TARIHI
            // The output order follows the order of these calls, so BEYAN_DOGUM_TARIHI always sits
            // between DOGUM_TARIHI and HASTA_TIPI.
            xtw.WriteStartElement("BEYAN_DOGUM_TARIHI");
            xtw.WriteAttributeString("value", BEYAN_DOGUM_TARIHI);
            xtw.WriteEndElement(); // BEYAN_DOGUM_TARIHI

            xtw.WriteStartElement("HASTA_TIPI");
            xtw.WriteAttributeString("value", HASTA_TIPI);
            xtw.WriteAttributeString("code", HASTA_TIPI_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "4f4fd85e-6f52-4c38-a302-6d5e3d6dc1c4");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement();// HASTA_TIPI

            xtw.WriteStartElement("CINSIYET");
            xtw.WriteAttributeString("value", CINSIYET);
            xtw.WriteAttributeString("code", CINSIYET_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "784d0f4f-0603-4425-937f-1a3941fc3a1f");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement(); // CINSIYET

            xtw.WriteStartElement("UYRUK");
            xtw.WriteAttributeString("value", UYRUK);
            xtw.WriteAttributeString("code", UYRUK_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "d650777a-3d4d-a259-e040-7c0a01167a83");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement(); // UYRUK

            xtw.WriteStartElement("ANNE_KIMLIK_NUMARASI");
            xtw.WriteAttributeString("value", ANNE_KIMLIK_NUMARASI);
            xtw.WriteEndElement(); // ANNE_KIMLIK_NUMARASI

            xtw.WriteStartElement("DOGUM_SIRASI");
            xtw.WriteAttributeString("value", DOGUM_SIRASI);
            xtw.WriteEndElement(); // DOGUM_SIRASI

            xtw.WriteStartElement("YABANCI_HASTA_KIMLIK_NUMARASI");
            xtw.WriteAttributeString("value", YABANCI_HASTA_KIMLIK_NUMARASI);
            xtw.WriteEndElement(); // YABANCI_HASTA_KIMLIK_NUMARASI

            xtw.WriteStartElement("PASAPORT_NO");
            xtw.WriteAttributeString("value", PASAPORT_NO);
            xtw.WriteEndElement(); // PASAPORT_NO

            xtw.WriteStartElement("KIMLIKSIZ_HASTA_BILGISI");
            xtw.WriteAttributeString("value", KIMLIKSIZ_HASTA_BILGISI);
            xtw.WriteEndElement(); // KIMLIKSIZ_HASTA_BILGISI
            // ADRES_BILGISI is nested inside HASTA_KIMLIK_BILGILERI, so its end call has to come
            // before the one that closes HASTA_KIMLIK_BILGILERI.
            xtw.WriteStartElement("ADRES_BILGISI");
            xtw.WriteStartElement("ADRES_KODU_SEVIYESI");
            xtw.WriteAttributeString("value", ADRES_KODU_SEVIYESI);
            xtw.WriteAttributeString("code", ADRES_KODU_SEVIYESI_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "aa0e83ba-e9db-4817-80da-577fd6a17373");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement();

            xtw.WriteStartElement("ADRES_KODU");
            xtw.WriteAttributeString("value", ADRES_KODU);
            xtw.WriteEndElement();

            xtw.WriteStartElement("ACIK_ADRES");
            xtw.WriteAttributeString("value", ACIK_ADRES);
            xtw.WriteEndElement();

            xtw.WriteStartElement("ACIK_ADRES_IL");
            xtw.WriteAttributeString("value", ACIK_ADRES_IL);
            xtw.WriteEndElement();

            xtw.WriteStartElement("ACIK_ADRES_ILCE");
            xtw.WriteAttributeString("value", ACIK_ADRES_ILCE);
            xtw.WriteEndElement();
            xtw.WriteEndElement(); //ADRES_BILGISI
            xtw.WriteEndElement(); // HASTA_KIMLIK_BILGILERI

            //Hasta Başvuru Bilgileri
            xtw.WriteStartElement("HASTA_BASVURU_BILGILERI");

            xtw.WriteStartElement("KAYIT_YERI");
            xtw.WriteAttributeString("value", KAYIT_YERI);
            xtw.WriteAttributeString("code", KAYIT_YERI_KODU);
            // KAYIT_YERI uses the same codeSystemGuid as the author block and HIZMET_SUNUCU.
            xtw.WriteAttributeString("codeSystemGuid", "c3eade04-4f91-5dab-e043-14031b0ac9f9");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement(); // KAYIT_YERI

            // HIZMET_SUNUCU repeats the KURUM_ADI and KURUM_KODU pair already written under
            // author.
            xtw.WriteStartElement("HIZMET_SUNUCU");
            xtw.WriteAttributeString("value", KURUM_ADI);
            xtw.WriteAttributeString("code", KURUM_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "c3eade04-4f91-5dab-e043-14031b0ac9f9");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement(); // HIZMET_SUNUCU

            xtw.WriteStartElement("PROTOKOL_NUMARASI");
            xtw.WriteAttributeString("value", PROTOKOL_NUMARASI);
            xtw.WriteEndElement(); // PROTOKOL_NUMARASI

            xtw.WriteStartElement("HASTANE_REFERANS_NUMARASI");
            xtw.WriteAttributeString("value", HASTANE_REFERANS_NUMARASI);
            xtw.WriteEndElement(); // HASTANE_REFERANS_NUMARASI

            xtw.WriteStartElement("SGK_TAKIP_NUMARASI");
            xtw.WriteAttributeString("value", SGK_TAKIP_NUMARASI);
            xtw.WriteEndElement(); // SGK_TAKIP_NUMARASI

            xtw.WriteStartElement("KABUL_ZAMANI");
            xtw.WriteAttributeString("value", KABUL_ZAMANI);
            xtw.WriteEndElement(); // KABUL_ZAMANI

            // The element is named KLINIK_KODU, but it carries KLINIK_ADI as its value and
            // KLINIK_KODU as its code, like the other coded pairs.
            xtw.WriteStartElement("KLINIK_KODU");
            xtw.WriteAttributeString("value", KLINIK_ADI);
            xtw.WriteAttributeString("code", KLINIK_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "c04bee57-c5d4-443d-e040-7b0a6f146a3d");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement(); // KLINIK_KODU

            xtw.WriteStartElement("SOSYAL_GUVENCE_DURUMU");
            xtw.WriteAttributeString("value", SOSYAL_GUVENCE_DURUMU);
            xtw.WriteAttributeString("code", SOSYAL_GUVENCE_DURUMU_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "530da738-2be0-4adc-a7c1-aca18c66a3f8");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement(); // SOSYAL_GUVENCE_DURUMU

            xtw.WriteStartElement("HEKIM_KIMLIK_NUMARASI");
            xtw.WriteAttributeString("value", HEKIM_KIMLIK_NUMARASI);
            xtw.WriteEndElement(); // HEKIM_KIMLIK_NUMARASI

            xtw.WriteStartElement("VAKA_TURU");
            xtw.WriteAttributeString("value", VAKA_TURU);
            xtw.WriteAttributeString("code", VAKA_TURU_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "46380e82-d8b1-407d-9554-255d95a9f959");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement(); // VAKA_TURU

            xtw.WriteStartElement("MHRS_RANDEVU_NUMARASI");
            xtw.WriteAttributeString("value", MHRS_RANDEVU_NUMARASI);
            xtw.WriteEndElement(); // MHRS_RANDEVU_NUMARASI

            xtw.WriteStartElement("TRIAJ");
            xtw.WriteAttributeString("value", TRIAJ);
            xtw.WriteEndElement(); // TRIAJ

            // The same SYSTakipNo field also feeds SilPaketOlustur, so both messages carry
            // whatever value it holds at call time.
            xtw.WriteStartElement("SYSTakipNo");
            xtw.WriteAttributeString("value", SYSTakipNo);
            xtw.WriteEndElement(); // SYSTakipNo

            //Yatış Bilgileri

            xtw.WriteStartElement("YATIS_BILGISI");

            // YATIS_BILGISI, opened just above, sits inside HASTA_BASVURU_BILGILERI and is always
            // written. Its children have empty values when the related fields are unset.
            xtw.WriteStartElement("YATIS_KABUL_ZAMANI");
            xtw.WriteAttributeString("value", YATIS_KABUL_ZAMANI);
            xtw.WriteEndElement(); // YATIS_KABUL_ZAMANI

            xtw.WriteStartElement("YATAK_NO");
            xtw.WriteAttributeString("value", YATAK_NO);
            xtw.WriteEndElement(); // YATAK_NO

            xtw.WriteStartElement("YATIS_GUNUBIRLIK_MI");
            xtw.WriteAttributeString("value", YATIS_GUNUBIRLIK_MI);
            xtw.WriteEndElement(); // YATIS_GUNUBIRLIK_MI

            xtw.WriteStartElement("YATISIN_ACILIYETI");
            xtw.WriteAttributeString("value", YATISIN_ACILIYETI);
            xtw.WriteAttributeString("code", YATISIN_ACILIYETI_KODU);
            xtw.WriteAttributeString("codeSystemGuid", "dc6ff680-555f-44b2-855e-a47c51207e4f");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement(); // YATISIN_ACILIYETI

            xtw.WriteEndElement(); // YATIS_BILGISI

            xtw.WriteEndElement(); // HASTA_BASVURU_BILGILERI

            xtw.WriteEndElement(); // recordData

            xtw.WriteEndElement(); // SYSMessage

            // Closing the writer pushes its buffered output into the StringWriter. Every start
            // call above already has a matching end call.
            xtw.Close();
            xtw.Flush();

            // The text is read only after the writer is closed, when all output has reached the
            // StringWriter.
            message = strw.ToString();
            return message;
        }
        /// <summary>
        /// Writes the same header as PaketOlustur but with messageType code 301. The body holds
        /// only SYSTakipNo and HEKIM_KIMLIK_NUMARASI, so those two fields plus KURUM_ADI,
        /// KURUM_KODU and erisimKodu are the only state it reads.
        /// </summary>
        public string SilPaketOlustur()
        {
            // Same guard as PaketOlustur. An empty KURUM_ADI yields "" even though the body here
            // does not use that field.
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
            xtw.WriteAttributeString("value", "Hasta Kayıt Silme");
            xtw.WriteAttributeString("code", "301");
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
            xtw.WriteAttributeString("codeSystemGuid", "c3eade04-4f91-5dab-e043-14031b0ac9f9");
            xtw.WriteAttributeString("version", "1");
            xtw.WriteEndElement();
            xtw.WriteEndElement();

            xtw.WriteStartElement("firmaKodu");
            xtw.WriteAttributeString("value", erisimKodu);
            xtw.WriteEndElement();

            xtw.WriteStartElement("recordData");

            // HASTA_TAKIP_BILGISI and YETKILI_KULLANICI are siblings under recordData, each with a
            // single child element.
            xtw.WriteStartElement("HASTA_TAKIP_BILGISI");

            xtw.WriteStartElement("SYSTakipNo ");
            xtw.WriteAttributeString("value", SYSTakipNo);
            xtw.WriteEndElement(); // SYSTakipNo


            xtw.WriteEndElement(); // HASTA_TAKIP_BILGISI

            xtw.WriteStartElement("YETKILI_KULLANICI");

            xtw.WriteStartElement("HEKIM_KIMLIK_NUMARASI ");
            xtw.WriteAttributeString("value", HEKIM_KIMLIK_NUMARASI);
            xtw.WriteEndElement(); // HEKIM_KIMLIK_NUMARASI
            xtw.WriteEndElement(); // YETKILI_KULLANICI

            xtw.WriteEndElement(); // recordData

            xtw.WriteEndElement(); // SYSMessage

            xtw.Close();
            xtw.Flush();

            message = strw.ToString();
            return message;
        }
    }
}
