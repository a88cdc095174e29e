/*
 * Builds an XML message for an examination record from the rows of a stored procedure's result.
 * PaketverisiniDoldur runs the procedure for one tracking number. It copies the result tables into
 * muayeneList and receteList and the institution fields into the static KURUM_ADI and KURUM_KODU,
 * then calls PaketOlustur. PaketOlustur walks those lists with an XmlTextWriter and returns the
 * text. The nested classes are plain property holders that carry examinations, diagnoses,
 * prescriptions, drugs and reports between these two steps. PaketOlustur only reads state filled
 * beforehand, so the fill step, or a caller filling the lists and statics itself, has to come
 * first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RenlaNo.SYSPaketler
{

    /// <summary>
    /// AutoDual with ComVisible exposes the public fields and methods of this class to COM clients
    /// through a dual class interface, in addition to normal .NET callers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class MuayeneKayit
    {
        /// <summary>
        /// Written unchanged as the value attribute of the firmaKodu element in each package
        /// PaketOlustur builds.
        /// </summary>
        public string erisimKodu = "YOUR_ACCESS_CODE";

        /// <summary>
        /// One prescription header plus its drug lines. PaketOlustur writes RECETE_TURU as the code
        /// attribute and RECETE_TURU_ADI as the display value of a single RECETE_TURU element.
        /// </summary>
        public class RECETE_BILGISI
        {
            private string _RECETE_TARIHI;
            private string _RECETE_NUMARASI;
            private string _RECETE_TURU;
            private string _RECETE_TURU_ADI;
            private string _HEKIM_KIMLIK_NUMARASI;
            private List<ILAC_BILGISI> _ilacBilgileri;

            public string RECETE_TARIHI { get => _RECETE_TARIHI; set => _RECETE_TARIHI = value; }
            public string RECETE_NUMARASI { get => _RECETE_NUMARASI; set => _RECETE_NUMARASI = value; }
            public string RECETE_TURU { get => _RECETE_TURU; set => _RECETE_TURU = value; }
            public string RECETE_TURU_ADI { get => _RECETE_TURU_ADI; set => _RECETE_TURU_ADI = value; }
            public string HEKIM_KIMLIK_NUMARASI { get => _HEKIM_KIMLIK_NUMARASI; set => _HEKIM_KIMLIK_NUMARASI = value; }
            public List<ILAC_BILGISI> ilacBilgileri { get => _ilacBilgileri; set => _ilacBilgileri = value; }
        }

        /// <summary>
        /// One drug line of a prescription. The coded pairs (KULLANIM_SEKLI and PERIYODU_BIRIMI)
        /// hold the code in the plain property and the display text in the matching _ADI property.
        /// </summary>
        public class ILAC_BILGISI
        {
            private string _ILAC_BARKODU;
            private string _ILAC_ADI;
            private string _KUTU_ADETI;
            private string _ILAC_KULLANIM_SEKLI;
            private string _ILAC_KULLANIM_SEKLI_ADI;
            private string _ILAC_KULLANIM_SAYISI;
            private string _ILAC_KULLANIM_DOZU;
            private string _ILAC_KULLANIM_PERIYODU;
            private string _ILAC_KULLANIM_PERIYODU_BIRIMI;
            private string _ILAC_KULLANIM_PERIYODU_BIRIMI_ADI;
            private string _ILAC_ACIKLAMA;

            public string ILAC_BARKODU { get => _ILAC_BARKODU; set => _ILAC_BARKODU = value; }
            public string ILAC_ADI { get => _ILAC_ADI; set => _ILAC_ADI = value; }
            public string KUTU_ADETI { get => _KUTU_ADETI; set => _KUTU_ADETI = value; }
            public string ILAC_KULLANIM_SEKLI { get => _ILAC_KULLANIM_SEKLI; set => _ILAC_KULLANIM_SEKLI = value; }
            public string ILAC_KULLANIM_SEKLI_ADI { get => _ILAC_KULLANIM_SEKLI_ADI; set => _ILAC_KULLANIM_SEKLI_ADI = value; }
            public string ILAC_KULLANIM_SAYISI { get => _ILAC_KULLANIM_SAYISI; set => _ILAC_KULLANIM_SAYISI = value; }
            public string ILAC_KULLANIM_DOZU { get => _ILAC_KULLANIM_DOZU; set => _ILAC_KULLANIM_DOZU = value; }
            public string ILAC_KULLANIM_PERIYODU { get => _ILAC_KULLANIM_PERIYODU; set => _ILAC_KULLANIM_PERIYODU = value; }
            public string ILAC_KULLANIM_PERIYODU_BIRIMI { get => _ILAC_KULLANIM_PERIYODU_BIRIMI; set => _ILAC_KULLANIM_PERIYODU_BIRIMI = value; }
            public string ILAC_KULLANIM_PERIYODU_BIRIMI_ADI { get => _ILAC_KULLANIM_PERIYODU_BIRIMI_ADI; set => _ILAC_KULLANIM_PERIYODU_BIRIMI_ADI = value; }
            public string ILAC_ACIKLAMA { get => _ILAC_ACIKLAMA; set => _ILAC_ACIKLAMA = value; }
        }

        /// <summary>
        /// One report with its dates and tracking number. PaketOlustur enumerates doktorBilgileri
        /// directly, so it must be non-null before a report is written.
        /// </summary>
        public class RAPOR_BILGISI
        {
            private string _RAPOR_TARIHI;
            private string _RAPOR_NUMARASI;
            private string _RAPOR_TURU;
            private string _RAPOR_TURU_ADI;
            private string _RAPOR_BASLANGIC_TARIHI;
            private string _RAPOR_BITIS_TARIHI;
            private string _RAPOR_TAKIP_NUMARASI;
            private List<RAPOR_HEKIM_BILGISI> _doktorBilgileri;

            public string RAPOR_TARIHI { get => _RAPOR_TARIHI; set => _RAPOR_TARIHI = value; }
            public string RAPOR_NUMARASI { get => _RAPOR_NUMARASI; set => _RAPOR_NUMARASI = value; }
            public string RAPOR_TURU { get => _RAPOR_TURU; set => _RAPOR_TURU = value; }
            public string RAPOR_TURU_ADI { get => _RAPOR_TURU_ADI; set => _RAPOR_TURU_ADI = value; }
            public string RAPOR_BASLANGIC_TARIHI { get => _RAPOR_BASLANGIC_TARIHI; set => _RAPOR_BASLANGIC_TARIHI = value; }
            public string RAPOR_BITIS_TARIHI { get => _RAPOR_BITIS_TARIHI; set => _RAPOR_BITIS_TARIHI = value; }
            public string RAPOR_TAKIP_NUMARASI { get => _RAPOR_TAKIP_NUMARASI; set => _RAPOR_TAKIP_NUMARASI = value; }
            public List<RAPOR_HEKIM_BILGISI> doktorBilgileri { get => _doktorBilgileri; set => _doktorBilgileri = value; }
        }

        /// <summary>
        /// One doctor identity number inside a report. It is written as a RAPOR_HEKIM_BILGISI
        /// element holding a single HEKIM_KIMLIK_NUMARASI child.
        /// </summary>
        public class RAPOR_HEKIM_BILGISI
        {
            private string _HEKIM_KIMLIK_NUMARASI;
            public string HEKIM_KIMLIK_NUMARASI { get => _HEKIM_KIMLIK_NUMARASI; set => _HEKIM_KIMLIK_NUMARASI = value; }
        }

        /// <summary>
        /// COM-visible holder of a diagnosis array. It is used as the element type of the
        /// muayeneList1 field.
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        [ComVisible(true)]
        public class MUAYENEBILGILERI_D
        {
            TANI_BILGISI[] _taniBilgileri;
            public TANI_BILGISI[] taniBilgileri { get => _taniBilgileri; set => _taniBilgileri = value; }
        }

        /// <summary>
        /// A diagnosis code and its display name. PaketOlustur writes ICD10 as the code attribute
        /// and ICD10_ADI as the value attribute.
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        [ComVisible(true)]
        public class TANI_BILGISI
        {
            private string _ICD10;
            private string _ICD10_ADI;
            public string ICD10 { get => _ICD10; set => _ICD10 = value; }
            public string ICD10_ADI { get => _ICD10_ADI; set => _ICD10_ADI = value; }
        }
        public MUAYENEBILGILERI_D[] muayeneList1 = new MUAYENEBILGILERI_D[0];
        /// <summary>
        /// Examinations for the next package. PaketverisiniDoldur clears this list and adds one
        /// entry per successful call, and PaketOlustur writes the epikriz and diagnosis items of
        /// each entry.
        /// </summary>
        public List<MUAYENEBILGILERI> muayeneList = new List<MUAYENEBILGILERI>();
        /// <summary>
        /// Written as HASTA_RAPOR_BILGILERI only when it holds at least one entry; otherwise that
        /// section is left out of the XML.
        /// </summary>
        public List<RAPOR_BILGISI> raporList = new List<RAPOR_BILGISI>();
        /// <summary>
        /// Gets at most one entry per fill call, because only the first prescription row is read.
        /// </summary>
        public List<RECETE_BILGISI> receteList = new List<RECETE_BILGISI>();
        /// <summary>
        /// One examination's epikriz notes and diagnoses. Both lists are enumerated by
        /// PaketOlustur, so they must be non-null; the fill step creates them empty before adding
        /// rows.
        /// </summary>
        public class MUAYENEBILGILERI
        {
            private List<EPIKRIZ_BILGISI> _epikrizBilgileri;
            private List<TANI_BILGISI> _taniBilgileri;
            public List<EPIKRIZ_BILGISI> epikrizBilgileri { get => _epikrizBilgileri; set => _epikrizBilgileri = value; }
            public List<TANI_BILGISI> taniBilgileri { get => _taniBilgileri; set => _taniBilgileri = value; }
        }

        public class EPIKRIZ_BILGISI
        {
            private string _EPIKRIZ_BILGISI_BASLIK;
            private string _EPIKRIZ_BILGISI_ACIKLAMA;
            public string EPIKRIZ_BILGISI_BASLIK { get => _EPIKRIZ_BILGISI_BASLIK; set => _EPIKRIZ_BILGISI_BASLIK = value; }
            public string EPIKRIZ_BILGISI_ACIKLAMA { get => _EPIKRIZ_BILGISI_ACIKLAMA; set => _EPIKRIZ_BILGISI_ACIKLAMA = value; }
        }

        /// <summary>
        /// Static, so shared by every instance. A fill on any instance sets them, and PaketOlustur
        /// on any instance uses the last values stored. While KURUM_ADI is null or empty,
        /// PaketOlustur refuses to build.
        /// </summary>
        public static string KURUM_ADI="";
        public static string KURUM_KODU="";




        /// <summary>
        /// Returns "1" for a null or empty tracking number, and "" when the first column of the
        /// first result row reads exactly "Hata". Otherwise it returns the XML built by
        /// PaketOlustur. The procedure must return at least three tables, and five when the fourth
        /// has a row.
        /// </summary>
        public string PaketverisiniDoldur(string SYSTakipNo)
        {
            if (SYSTakipNo != null && SYSTakipNo.Length > 0 && SYSTakipNo != "")
            {
                // Cleared first, so a repeated call on the same instance packages only this
                // tracking number instead of appending to the previous call's entries.
                receteList.Clear();
                raporList.Clear();
                muayeneList.Clear();
                SQLISLEM sqlIslem = new SQLISLEM();
                // Each single quote is doubled so the value stays inside the quoted T-SQL literal:
                // A'1 becomes A''1.
                string SQL = "EXEC sp_SaglikNetOnlineMuayene  '" + SYSTakipNo.Replace("'", "''") + "'";
                DataSet DS = sqlIslem.QuerySelectDS(SQL);
                // An empty first table makes Rows[0] throw IndexOutOfRangeException before the
                // "Hata" comparison is reached.
                DataRow DK = DS.Tables[0].Rows[0];
                // The comparison is exact and case-sensitive. On a match the lists stay empty, no
                // XML is built, and KURUM_ADI and KURUM_KODU keep whatever values an earlier call
                // stored.
                if (DK[0].ToString() == "Hata")
                {
                    return "";
                }
                else
                {
                    // These values gate PaketOlustur: if the procedure returns an empty or DBNull
                    // KURUM_ADI, the build shows a message box and yields "". DBNull.ToString()
                    // returns an empty string.
                    KURUM_ADI = DK["KURUM_ADI"].ToString();
                    KURUM_KODU= DK["KURUM_KODU"].ToString();
                    MuayeneKayit.MUAYENEBILGILERI muayeneBilgileri = new MUAYENEBILGILERI();
                    muayeneBilgileri.epikrizBilgileri = new List<EPIKRIZ_BILGISI>();
                    muayeneBilgileri.taniBilgileri = new List<TANI_BILGISI>();
                    // Each row of the second table becomes one epikriz entry, in row order. Column
                    // values go through ToString, so DBNull cells become empty strings.
                    foreach (DataRow row_ER in DS.Tables[1].Rows)
                    {
                        EPIKRIZ_BILGISI ERIZ = new EPIKRIZ_BILGISI();
                        ERIZ.EPIKRIZ_BILGISI_BASLIK = row_ER["EPIKRIZ_BILGISI_BASLIK"].ToString();
                        ERIZ.EPIKRIZ_BILGISI_ACIKLAMA = row_ER["EPIKRIZ_BILGISI_ACIKLAMA"].ToString();
                        muayeneBilgileri.epikrizBilgileri.Add(ERIZ);
                    }
                    // Each row of the third table becomes one diagnosis on the same single
                    // examination entry.
                    foreach (DataRow row_TB in DS.Tables[2].Rows)
                    {
                        TANI_BILGISI TB = new TANI_BILGISI();
                        TB.ICD10 = row_TB["ICD10"].ToString();
                        TB.ICD10_ADI = row_TB["ICD10_ADI"].ToString();
                        muayeneBilgileri.taniBilgileri.Add(TB);
                    }
                    // One examination entry per call, even when both the epikriz and diagnosis
                    // tables are empty. In that case MUAYENE_BILGILERI is still written, with no
                    // children.
                    this.muayeneList.Add(muayeneBilgileri);
                    // Only the first row of the fourth table is read, so at most one prescription
                    // results, and every row of the fifth table is attached to it as a drug line.
                    // When the fourth table is empty, the fifth is never read and no prescription
                    // section is written.
                    if (DS.Tables[3].Rows.Count > 0)
                    {
                        DataRow DR = DS.Tables[3].Rows[0];
                        MuayeneKayit.RECETE_BILGISI RECETE = new RECETE_BILGISI();
                        RECETE.HEKIM_KIMLIK_NUMARASI = DR["HEKIM_KIMLIK_NUMARASI"].ToString();
                        RECETE.RECETE_NUMARASI = DR["RECETE_NUMARASI"].ToString();
                        RECETE.RECETE_TARIHI = DR["RECETE_TARIHI"].ToString();
                        RECETE.RECETE_TURU = DR["RECETE_TURU"].ToString();
                        RECETE.RECETE_TURU_ADI = DR["RECETE_TURU_ADI"].ToString();
                        RECETE.ilacBilgileri = new List<MuayeneKayit.ILAC_BILGISI>();
                        // Ten drug columns are copied here. ILAC_ACIKLAMA is not among them, so
                        // that property keeps its default on these objects.
                        foreach (DataRow row_IL in DS.Tables[4].Rows)
                        {
                            MuayeneKayit.ILAC_BILGISI ILAC = new ILAC_BILGISI();
                            ILAC.ILAC_BARKODU = row_IL["ILAC_BARKODU"].ToString();
                            ILAC.ILAC_ADI = row_IL["ILAC_ADI"].ToString();
                            ILAC.ILAC_KULLANIM_DOZU = row_IL["ILAC_KULLANIM_DOZU"].ToString();
                            ILAC.ILAC_KULLANIM_PERIYODU = row_IL["ILAC_KULLANIM_PERIYODU"].ToString();
                            ILAC.ILAC_KULLANIM_PERIYODU_BIRIMI = row_IL["ILAC_KULLANIM_PERIYODU_BIRIMI"].ToString();
                            ILAC.ILAC_KULLANIM_PERIYODU_BIRIMI_ADI = row_IL["ILAC_KULLANIM_PERIYODU_BIRIMI_ADI"].ToString();
                            ILAC.ILAC_KULLANIM_SAYISI = row_IL["ILAC_KULLANIM_SAYISI"].ToString();
                            ILAC.ILAC_KULLANIM_SEKLI = row_IL["ILAC_KULLANIM_SEKLI"].ToString();
                            ILAC.ILAC_KULLANIM_SEKLI_ADI = row_IL["ILAC_KULLANIM_SEKLI_ADI"].ToString();
                            ILAC.KUTU_ADETI = row_IL["KUTU_ADETI"].ToString();
                            RECETE.ilacBilgileri.Add(ILAC);
                        }
                        this.receteList.Add(RECETE);
                    }
                    sqlIslem.dispose();
                    // The same tracking number becomes the SYSTakipNo element, so the package
                    // refers to the record that was queried.
                    return this.PaketOlustur(SYSTakipNo);
                }
            }
            else
            {
                return "1";// böyle bir takip no bulunamadı.
            }
        }

        /// <summary>
        /// Builds from the current muayeneList, receteList and raporList and the static institution
        /// fields, and changes none of them. Two calls on the same data give the same body but a
        /// new messageGuid and possibly a new generation time.
        /// </summary>
        public string PaketOlustur(string SYSTakipNo)
        {
            string XmlIcerik = "";
            // Only KURUM_ADI is checked; an empty KURUM_KODU passes and is written as an empty
            // code attribute. The message box is modal, so this call blocks until it is closed.
            if (MuayeneKayit.KURUM_ADI == null || MuayeneKayit.KURUM_ADI == "")
            {
                MessageBox.Show("Paketler içerisindeki değişkenlerin doldurulması gerekiyor.");
                return "";
            }
            else
            {
                XmlIcerik = "";
                // The writer collects into a StringWriter, whose encoding is UTF-16.
                // WriteStartDocument therefore declares encoding utf-16 in the returned text.
                // Indented formatting puts each element on its own line.
                StringWriter ssw = new StringWriter();
                XmlTextWriter xtw = new XmlTextWriter(ssw);
                xtw.Formatting = Formatting.Indented;
                xtw.WriteStartDocument();
                xtw.WriteStartElement("SYSMessage");
                xtw.WriteStartElement("messageGuid");
                // A fresh GUID on each call, so no two packages share a messageGuid.
                xtw.WriteAttributeString("value", Guid.NewGuid().ToString());
                xtw.WriteEndElement();
                xtw.WriteStartElement("messageType");
                // The text, code, codeSystemGuid and version of messageType are fixed constants
                // and do not depend on the data.
                xtw.WriteAttributeString("value", "Muayene Bilgisi Kayıt");
                xtw.WriteAttributeString("code", "103");
                xtw.WriteAttributeString("codeSystemGuid", "0a9ba485-e7e0-4abb-9c86-0a14fd364bb8");
                xtw.WriteAttributeString("version", "1");
                xtw.WriteEndElement();
                xtw.WriteStartElement("documentGenerationTime");
                // Local time as twelve digits: four for the year, then two each for month, day,
                // hour on a 24-hour clock, and minute, with no separators.
                xtw.WriteAttributeString("value", DateTime.Now.ToString("yyyyMMddHHmm"));
                xtw.WriteEndElement();
                xtw.WriteStartElement("author");
                xtw.WriteStartElement("healthcareProvider");
                // Institution name goes in value and institution code in code, the same value/code
                // split used for the other coded elements below.
                xtw.WriteAttributeString("value", MuayeneKayit.KURUM_ADI);
                xtw.WriteAttributeString("code", MuayeneKayit.KURUM_KODU);
                xtw.WriteAttributeString("codeSystemGuid", "c3eade04-4f91-5dab-e043-14031b0ac9f9");
                xtw.WriteAttributeString("version", "1");
                xtw.WriteEndElement();
                xtw.WriteEndElement();
                xtw.WriteStartElement("firmaKodu");
                xtw.WriteAttributeString("value", this.erisimKodu);
                xtw.WriteEndElement();
                xtw.WriteStartElement("recordData");
                // The tracking number is written as passed. The writer escapes characters such as
                // ampersand or quote inside attribute values.
                xtw.WriteStartElement("HASTA_TAKIP_BILGISI");
                xtw.WriteStartElement("SYSTakipNo");
                xtw.WriteAttributeString("value", SYSTakipNo);
                xtw.WriteEndElement();
                xtw.WriteEndElement();
                // Opened here and closed after both loops. It is written even when muayeneList is
                // empty.
                xtw.WriteStartElement("MUAYENE_BILGILERI");
                // Two separate passes over muayeneList. All EPIKRIZ_BILGISI elements of all
                // entries come first, then all TANI_BILGISI elements, instead of interleaving per
                // examination.
                foreach (MuayeneKayit.MUAYENEBILGILERI MB in muayeneList)
                {
                    foreach (EPIKRIZ_BILGISI ER in MB.epikrizBilgileri)
                    {
                        xtw.WriteStartElement("EPIKRIZ_BILGISI");
                        xtw.WriteStartElement("EPIKRIZ_BILGISI_BASLIK");
                        xtw.WriteAttributeString("value", ER.EPIKRIZ_BILGISI_BASLIK);
                        xtw.WriteEndElement();
                        xtw.WriteStartElement("EPIKRIZ_BILGISI_ACIKLAMA");
                        xtw.WriteAttributeString("value", ER.EPIKRIZ_BILGISI_ACIKLAMA);
                        xtw.WriteEndElement();
                        xtw.WriteEndElement();
                    }
                }
                foreach (MuayeneKayit.MUAYENEBILGILERI MB in muayeneList)
                {
                    foreach (MuayeneKayit.TANI_BILGISI TN in MB.taniBilgileri)
                    {
                        // Each diagnosis becomes a TANI_BILGISI element wrapping a single ICD10
                        // child. The display name goes in value, the code in code, and
                        // codeSystemGuid and version are constants.
                        xtw.WriteStartElement("TANI_BILGISI");
                        xtw.WriteStartElement("ICD10");
                        xtw.WriteAttributeString("value", TN.ICD10_ADI);
                        xtw.WriteAttributeString("code", TN.ICD10);
                        xtw.WriteAttributeString("codeSystemGuid", "c3eaabad-8c4c-56ee-e043-14031b0a5530");
                        xtw.WriteAttributeString("version", "1");
                        xtw.WriteEndElement();
                        xtw.WriteEndElement();
                    }
                }
                xtw.WriteEndElement();
                // The prescription section appears only when receteList holds at least one entry,
                // so a fill whose fourth table was empty produces no HASTA_RECETE_BILGILERI
                // element.
                if (receteList.Count() > 0)
                {
                    xtw.WriteStartElement("HASTA_RECETE_BILGILERI");
                    foreach (MuayeneKayit.RECETE_BILGISI RECETE in receteList)
                    {
                        xtw.WriteStartElement("RECETE_BILGISI");
                        xtw.WriteStartElement("RECETE_TARIHI");
                        xtw.WriteAttributeString("value", RECETE.RECETE_TARIHI);
                        xtw.WriteEndElement();
                        xtw.WriteStartElement("RECETE_NUMARASI");
                        xtw.WriteAttributeString("value", RECETE.RECETE_NUMARASI);
                        xtw.WriteEndElement();
                        xtw.WriteStartElement("RECETE_TURU");
                        // Display text in value and code in code, the same split as ICD10,
                        // ILAC_KULLANIM_SEKLI, ILAC_KULLANIM_PERIYODU_BIRIMI and RAPOR_TURU.
                        xtw.WriteAttributeString("value", RECETE.RECETE_TURU_ADI);
                        xtw.WriteAttributeString("code", RECETE.RECETE_TURU);
                        xtw.WriteAttributeString("codeSystemGuid", "c2fbe9bb-f6b3-4cb5-8670-47890ed7ed4b");
                        xtw.WriteAttributeString("version", "1");
                        xtw.WriteEndElement();
                        xtw.WriteStartElement("HEKIM_KIMLIK_NUMARASI");
                        xtw.WriteAttributeString("value", RECETE.HEKIM_KIMLIK_NUMARASI);
                        xtw.WriteEndElement();
                        // Drug elements nest inside their RECETE_BILGISI after
                        // HEKIM_KIMLIK_NUMARASI. Prescriptions built by the fill step always have
                        // a non-null list; one added by a caller with a null list throws
                        // NullReferenceException here.
                        foreach (MuayeneKayit.ILAC_BILGISI ILAC in RECETE.ilacBilgileri)
                        {
                            xtw.WriteStartElement("ILAC_BILGISI");
                            xtw.WriteStartElement("ILAC_BARKODU");
                            xtw.WriteAttributeString("value", ILAC.ILAC_BARKODU);
                            xtw.WriteEndElement();
                            xtw.WriteStartElement("ILAC_ADI");
                            xtw.WriteAttributeString("value", ILAC.ILAC_ADI);
                            xtw.WriteEndElement();
                            xtw.WriteStartElement("KUTU_ADETI");
                            xtw.WriteAttributeString("value", ILAC.KUTU_ADETI);
                            xtw.WriteEndElement();
                            xtw.WriteStartElement("ILAC_KULLANIM_SEKLI");
                            xtw.WriteAttributeString("value", ILAC.ILAC_KULLANIM_SEKLI_ADI);
                            xtw.WriteAttributeString("code", ILAC.ILAC_KULLANIM_SEKLI);
                            xtw.WriteAttributeString("codeSystemGuid", "32d57611-4928-46da-afac-624aaaa388d8");
                            xtw.WriteAttributeString("version", "1");
                            xtw.WriteEndElement();
                            xtw.WriteStartElement("ILAC_KULLANIM_SAYISI");
                            xtw.WriteAttributeString("value", ILAC.ILAC_KULLANIM_SAYISI);
                            xtw.WriteEndElement();
                            xtw.WriteStartElement("ILAC_KULLANIM_DOZU");
                            xtw.WriteAttributeString("value", ILAC.ILAC_KULLANIM_DOZU);
                            xtw.WriteEndElement();
                            xtw.WriteStartElement("ILAC_KULLANIM_PERIYODU");
                            xtw.WriteAttributeString("value", ILAC.ILAC_KULLANIM_PERIYODU);
                            xtw.WriteEndElement();
                            xtw.WriteStartElement("ILAC_KULLANIM_PERIYODU_BIRIMI");
                            xtw.WriteAttributeString("value", ILAC.ILAC_KULLANIM_PERIYODU_BIRIMI_ADI);
                            xtw.WriteAttributeString("code", ILAC.ILAC_KULLANIM_PERIYODU_BIRIMI);
                            xtw.WriteAttributeString("codeSystemGuid", "64408499-b82a-4e64-805e-e821aa0c64c9");
                            xtw.WriteAttributeString("version", "1");
                            xtw.WriteEndElement();
                            xtw.WriteStartElement("ILAC_ACIKLAMA");
                            xtw.WriteAttributeString("value", ILAC.ILAC_ACIKLAMA);
                            xtw.WriteEndElement();
                            xtw.WriteEndElement();
                        }
                        // Closes RECETE_BILGISI. The end call after the loop closes
                        // HASTA_RECETE_BILGILERI, so the start and end calls must stay paired when
                        // elements are added.
                        xtw.WriteEndElement();
                    }
                    xtw.WriteEndElement();
                }
                if (raporList.Count() > 0)
                {
                    xtw.WriteStartElement("HASTA_RAPOR_BILGILERI");
                    // Each report is written with its dates, tracking number and type, and then
                    // one RAPOR_HEKIM_BILGISI per doctor in doktorBilgileri order.
                    foreach (MuayeneKayit.RAPOR_BILGISI RAPOR in raporList)
                    {
                        xtw.WriteStartElement("RAPOR_BILGISI");
                        xtw.WriteStartElement("RAPOR_TARIHI");
                        xtw.WriteAttributeString("value", RAPOR.RAPOR_TARIHI);
                        xtw.WriteEndElement();
                        xtw.WriteStartElement("RAPOR_NUMARASI");
                        xtw.WriteAttributeString("value", RAPOR.RAPOR_NUMARASI);
                        xtw.WriteEndElement();
                        xtw.WriteStartElement("RAPOR_TURU");
                        xtw.WriteAttributeString("value", RAPOR.RAPOR_TURU_ADI);
                        xtw.WriteAttributeString("code", RAPOR.RAPOR_TURU);
                        xtw.WriteAttributeString("codeSystemGuid", "3fb672ac-0675-44ef-9f91-86856dc79370");
                        xtw.WriteAttributeString("version", "1");
                        xtw.WriteEndElement();
                        xtw.WriteStartElement("RAPOR_BASLANGIC_TARIHI");
                        xtw.WriteAttributeString("value", RAPOR.RAPOR_BASLANGIC_TARIHI);
                        xtw.WriteEndElement();
                        xtw.WriteStartElement("RAPOR_BITIS_TARIHI");
                        xtw.WriteAttributeString("value", RAPOR.RAPOR_BITIS_TARIHI);
                        xtw.WriteEndElement();
                        xtw.WriteStartElement("RAPOR_TAKIP_NUMARASI");
                        xtw.WriteAttributeString("value", RAPOR.RAPOR_TAKIP_NUMARASI);
                        xtw.WriteEndElement();
                        foreach (RAPOR_HEKIM_BILGISI RH in RAPOR.doktorBilgileri)
                        {
                            xtw.WriteStartElement("RAPOR_HEKIM_BILGISI");
                            xtw.WriteStartElement("HEKIM_KIMLIK_NUMARASI");
                            xtw.WriteAttributeString("value", RH.HEKIM_KIMLIK_NUMARASI);
                            xtw.WriteEndElement();
                            xtw.WriteEndElement();
                        }
                        xtw.WriteEndElement();
                    }
                    xtw.WriteEndElement();
                }
                // Closes recordData and then the SYSMessage root. Every element opened above is
                // closed inside its own block, so these two are the only ones left open.
                xtw.WriteEndElement();
                xtw.WriteEndElement();
                // Close ends the document and pushes pending text into ssw, which has to happen
                // before ssw.ToString() reads the result.
                xtw.Close();
                xtw.Flush();
                XmlIcerik = ssw.ToString();
                return XmlIcerik;
            }
        }


        /// <summary>
        /// Shows the ICD10 of the first array element in a message box and returns "ok". An empty
        /// array throws IndexOutOfRangeException, and a null one throws NullReferenceException.
        /// </summary>
        public string PaketverisiniDoldurD(TANI_BILGISI[] list)
        {
            MessageBox.Show(list[0].ICD10);
            return "ok";
        }
    }
}
