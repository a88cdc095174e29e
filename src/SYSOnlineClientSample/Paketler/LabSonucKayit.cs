/*
 * Builds a lab result record message as an XML string, using static institution settings and a
 * static list of test entries. PaketOlustur first checks that KURUM_ADI is filled. It then writes
 * a fixed header (message guid, message type, generation time, author institution), the tracking
 * number passed in, and one TETKIK_BILGISI element per entry in tetkikSonucList, each with its
 * nested result rows. Callers must set KURUM_ADI, KURUM_KODU and tetkikSonucList before calling.
 * The two nested classes are plain value holders whose property names are written out as the
 * element names.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System;
using System.Windows.Forms;

namespace SYSOnlineClientSample.Paketler
{
    class LabSonucKayit
    {
        /// <summary>
        /// Institution name written as the provider's value attribute; while it stays at its empty
        /// default, PaketOlustur refuses to build a message.
        /// </summary>
        public static string KURUM_ADI = "";
        /// <summary>
        /// Institution code written as the provider's code attribute; unlike KURUM_ADI it is never
        /// checked, so an empty code still produces a message.
        /// </summary>
        public static string KURUM_KODU = "";
        /// <summary>
        /// Shared, static list read by every call; entries are written in list order and the method
        /// never clears it, so entries added for one message stay for the next unless the caller
        /// resets the list.
        /// </summary>
        public static List<TETKIKBILGISI> tetkikSonucList = new List<TETKIKBILGISI>();

        /// <summary>
        /// Returns the complete XML text for one tracking number, or an empty string when the
        /// institution name is missing, so callers must test for "" before sending.
        /// </summary>
        public static string PaketOlustur(string SYSTakipNo)
        {
            // Only the name is validated; null and "" are treated alike, and a message box is
            // shown instead of throwing, which ties this path to a Windows Forms context.
            if (KURUM_ADI == null || KURUM_ADI == "")
            {
                MessageBox.Show("Paketler içerisindeki değişkenlerin doldurulması gerekiyor.");
                return "";
            }
            else
            {
                StringWriter sw = null;
                XmlTextWriter xmlWriter = null;
                string sonuc = "";

                // Output is collected in memory by the StringWriter; because the XmlTextWriter
                // wraps a TextWriter, the XML declaration takes its encoding from that writer
                // rather than from a chosen byte encoding.
                sw = new StringWriter();
                xmlWriter = new XmlTextWriter(sw);
                // Indented output only adds whitespace between elements; attribute values are
                // unaffected.
                xmlWriter.Formatting = Formatting.Indented;

                // The brace blocks below are only visual nesting; correctness depends on every
                // WriteStartElement being matched by a WriteEndElement in reverse order, so adding
                // an element means adding its end call at the same depth.
                xmlWriter.WriteStartDocument();
                {
                    xmlWriter.WriteStartElement("SYSMessage");
                    {
                        // A fresh guid is generated on each call, so two calls with identical
                        // input still produce different messages.
                        xmlWriter.WriteStartElement("messageGuid");
                        {
                            xmlWriter.WriteAttributeString("value", Guid.NewGuid().ToString());
                        }
                        xmlWriter.WriteEndElement();

                        // Fixed type descriptor constants; all four attributes are written
                        // unchanged for every message.
                        xmlWriter.WriteStartElement("messageType");
                        {
                            xmlWriter.WriteAttributeString("value", "Laboratuvar Sonuç Kayıt");
                            xmlWriter.WriteAttributeString("code", "105");
                            xmlWriter.WriteAttributeString("codeSystemGuid", "0a9ba485-e7e0-4abb-9c86-0a14fd364bb8");
                            xmlWriter.WriteAttributeString("version", "1");
                        }
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("documentGenerationTime");
                        {
                            // Local time formatted as twelve digits: four-digit year, month, day,
                            // 24-hour hour and minute, with no seconds and no time zone.
                            xmlWriter.WriteAttributeString("value", DateTime.Now.ToString("yyyyMMddHHmm"));
                        }
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("author");
                        {
                            xmlWriter.WriteStartElement("healthcareProvider");
                            {
                                xmlWriter.WriteAttributeString("value", KURUM_ADI);
                                xmlWriter.WriteAttributeString("code", KURUM_KODU);
                                xmlWriter.WriteAttributeString("codeSystemGuid", "c9dbe1cb-57cb-48fb-bdd3-d622e0e304c6");
                                xmlWriter.WriteAttributeString("version", "1");
                            }
                            xmlWriter.WriteEndElement();
                        }
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("recordData");
                        {
                            // The tracking number is written as given, with no check; an empty
                            // argument yields an empty value attribute.
                            xmlWriter.WriteStartElement("HASTA_TAKIP_BILGISI");
                            {
                                xmlWriter.WriteStartElement("SYSTakipNo");
                                {
                                    xmlWriter.WriteAttributeString("value", SYSTakipNo);
                                }
                                xmlWriter.WriteEndElement();
                            }
                            xmlWriter.WriteEndElement();

                            // This container is written even when the list is empty, in which case
                            // it comes out as an empty element with no children.
                            xmlWriter.WriteStartElement("TETKIK_SONUC_BILGILERI");
                            {
                                // Changing tetkikSonucList while this loop runs makes the
                                // enumerator throw InvalidOperationException, so the list must not
                                // be modified by another thread during a call.
                                foreach (TETKIKBILGISI tetkik in tetkikSonucList)
                                {
                                    xmlWriter.WriteStartElement("TETKIK_BILGISI");
                                    {
                                        xmlWriter.WriteStartElement("ISLEM_REFERANS_NUMARASI");
                                        {
                                            // Every field goes into a value attribute; the writer
                                            // escapes characters such as ampersands and quotes, so
                                            // raw text can be assigned to the properties.
                                            xmlWriter.WriteAttributeString("value", tetkik.ISLEM_REFERANS_NUMARASI);
                                        }
                                        xmlWriter.WriteEndElement();

                                        xmlWriter.WriteStartElement("TETKIK_ORNEK_NUMARASI");
                                        {
                                            xmlWriter.WriteAttributeString("value", tetkik.TETKIK_ORNEK_NUMARASI);
                                        }
                                        xmlWriter.WriteEndElement();

                                        xmlWriter.WriteStartElement("TETKIK_ORNEGININ_ALINDIGI_ZAMAN");
                                        {
                                            xmlWriter.WriteAttributeString("value", tetkik.TETKIK_ORNEGININ_ALINDIGI_ZAMAN);
                                        }
                                        xmlWriter.WriteEndElement();

                                        xmlWriter.WriteStartElement("TETKIK_ORNEGININ_KABUL_ZAMANI");
                                        {
                                            xmlWriter.WriteAttributeString("value", tetkik.TETKIK_ORNEGININ_KABUL_ZAMANI);
                                        }
                                        xmlWriter.WriteEndElement();

                                        xmlWriter.WriteStartElement("TETKIK_SONUC_TARIHI");
                                        {
                                            xmlWriter.WriteAttributeString("value", tetkik.TETKIK_SONUC_TARIHI);
                                        }
                                        xmlWriter.WriteEndElement();

                                        xmlWriter.WriteStartElement("TETKIK_SONUC_ONAY_TARIHI");
                                        {
                                            xmlWriter.WriteAttributeString("value", tetkik.TETKIK_SONUC_ONAY_TARIHI);
                                        }
                                        xmlWriter.WriteEndElement();

                                        xmlWriter.WriteStartElement("SONUC_DIS_ERISIM_BILGISI");
                                        {
                                            xmlWriter.WriteAttributeString("value", tetkik.SONUC_DIS_ERISIM_BILGISI);
                                        }
                                        xmlWriter.WriteEndElement();

                                        // Iterating a null sonucBilgileri throws
                                        // NullReferenceException, so every test entry needs a
                                        // list, possibly empty, before this method runs.
                                        foreach (TETKIKSONUCBILGISI tetkiksonuc in tetkik.sonucBilgileri)
                                        {
                                            xmlWriter.WriteStartElement("TETKIK_SONUC_BILGISI");
                                            {
                                                xmlWriter.WriteStartElement("LOINC_KODU");
                                                {
                                                    xmlWriter.WriteAttributeString("value", tetkiksonuc.LOINC_KODU);
                                                }
                                                xmlWriter.WriteEndElement();

                                                xmlWriter.WriteStartElement("TETKIK_SONUC_PARAMETRE_ADI");
                                                {
                                                    xmlWriter.WriteAttributeString("value", tetkiksonuc.TETKIK_SONUC_PARAMETRE_ADI);
                                                }
                                                xmlWriter.WriteEndElement();

                                                xmlWriter.WriteStartElement("TETKIK_SONUCU");
                                                {
                                                    xmlWriter.WriteAttributeString("value", tetkiksonuc.TETKIK_SONUCU);
                                                }
                                                xmlWriter.WriteEndElement();

                                                xmlWriter.WriteStartElement("TETKIK_SONUCU_BIRIMI");
                                                {
                                                    xmlWriter.WriteAttributeString("value", tetkiksonuc.TETKIK_SONUCU_BIRIMI);
                                                }
                                                xmlWriter.WriteEndElement();

                                                xmlWriter.WriteStartElement("TETKIK_SONUCU_REFERANS_DEGERI");
                                                {
                                                    xmlWriter.WriteAttributeString("value", tetkiksonuc.TETKIK_SONUCU_REFERANS_DEGERI);
                                                }
                                                xmlWriter.WriteEndElement();

                                                xmlWriter.WriteStartElement("TETKIK_SONUCU_REFERANS_DEGER_ARALIGINDA_MI");
                                                {
                                                    // Written as the caller supplied it; the string is
                                                    // not compared against the reference value here.
                                                    xmlWriter.WriteAttributeString("value", tetkiksonuc.TETKIK_SONUCU_REFERANS_DEGER_ARALIGINDA_MI);
                                                }
                                                xmlWriter.WriteEndElement();
                                            }
                                            xmlWriter.WriteEndElement();
                                        }
                                    }
                                    // Closes TETKIK_BILGISI after all of its result rows, so the
                                    // rows are children of their test entry.
                                    xmlWriter.WriteEndElement();
                                }
                            }
                            // Closes TETKIK_SONUC_BILGILERI, then the next calls close recordData
                            // and SYSMessage in that order.
                            xmlWriter.WriteEndElement();
                        }
                        xmlWriter.WriteEndElement();
                    }
                    xmlWriter.WriteEndElement();
                }
                // Ends the document, which also closes any elements still left open.
                xmlWriter.WriteEndDocument();

                // Closing the XmlTextWriter also closes the underlying StringWriter, but the text
                // it has gathered remains readable through ToString.
                xmlWriter.Close();

                xmlWriter.Flush();
                // Reads the whole buffered XML, declaration included, as the returned string.
                sonuc = sw.ToString();

                return sonuc;
            }
        }

        /// <summary>
        /// Holder for one test entry; every property is a string passed straight through to the
        /// XML, so any date or number format must be applied by the caller before assignment.
        /// </summary>
        public class TETKIKBILGISI
        {
            private string sayacNo;
            private string ornekNo;
            private string tarih;
            private string kabulTarih;
            private string sonucTarih;
            private string onayTarih;
            private string digerKonum;
            /// <summary>
            /// Starts as null; the caller must assign a list before PaketOlustur iterates it.
            /// </summary>
            List<TETKIKSONUCBILGISI> sonuclar;

            public string ISLEM_REFERANS_NUMARASI
            {
                get { return sayacNo; }
                set { sayacNo = value; }
            }

            public string TETKIK_ORNEK_NUMARASI
            {
                get { return ornekNo; }
                set { ornekNo = value; }
            }

            public string TETKIK_ORNEGININ_ALINDIGI_ZAMAN
            {
                get { return tarih; }
                set { tarih = value; }
            }

            public string TETKIK_ORNEGININ_KABUL_ZAMANI
            {
                get { return kabulTarih; }
                set { kabulTarih = value; }
            }

            public string TETKIK_SONUC_TARIHI
            {
                get { return sonucTarih; }
                set { sonucTarih = value; }
            }

            public string TETKIK_SONUC_ONAY_TARIHI
            {
                get { return onayTarih; }
                set { onayTarih = value; }
            }

            public string SONUC_DIS_ERISIM_BILGISI
            {
                get { return digerKonum; }
                set { digerKonum = value; }
            }

            /// <summary>
            /// Returns and replaces the list reference itself, so rows added to the list after
            /// assignment still appear in the next message.
            /// </summary>
            public List<TETKIKSONUCBILGISI> sonucBilgileri
            {
                get { return sonuclar; }
                set { sonuclar = value; }
            }
        }

        /// <summary>
        /// Holder for one result row inside a test entry; all six values are strings written
        /// unchanged as value attributes, in the order the writer emits them.
        /// </summary>
        public class TETKIKSONUCBILGISI
        {
            private string kod;
            private string ad;
            private string sonuc;
            private string birimi;
            private string referansDeger;
            private string aralikta;

            public string LOINC_KODU
            {
                get { return kod; }
                set { kod = value; }
            }

            public string TETKIK_SONUC_PARAMETRE_ADI
            {
                get { return ad; }
                set { ad = value; }
            }

            public string TETKIK_SONUCU
            {
                get { return sonuc; }
                set { sonuc = value; }
            }

            public string TETKIK_SONUCU_BIRIMI
            {
                get { return birimi; }
                set { birimi = value; }
            }

            public string TETKIK_SONUCU_REFERANS_DEGERI
            {
                get { return referansDeger; }
                set { referansDeger = value; }
            }

            /// <summary>
            /// A free-form string; no boolean or range conversion is applied when it is written.
            /// </summary>
            public string TETKIK_SONUCU_REFERANS_DEGER_ARALIGINDA_MI
            {
                get { return aralikta; }
                set { aralikta = value; }
            }
        }
    }
}
