/*
 * Builds the XML request that asks for a data package to be deleted. The COM-visible class takes
 * all of its input from public string fields, so a COM caller must set those fields before calling
 * PaketSil. PaketSil writes a SYSMessage document in memory and saves a copy to a fixed file on
 * drive C. It then returns the XML text, or an empty string when KURUM_ADI is missing.
 */
namespace RenlaNo.SYSPaketler
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using RenlaNo;
    using System.Xml;
    using System.IO;
    using System.Xml.Serialization;

    // ClassInterface seçenekleri: None, AutoDispatch, AutoDual
    // ComVisible öğenin "COM için nesneyi görünür kılıp kılmamak" için
    //	kullanılır.
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class VeriPaketiSilme
    {
        /// <summary>
        /// Each of these fields is written verbatim into an XML attribute. Except for KURUM_ADI, a
        /// field left at its empty default still produces an attribute with an empty value.
        /// </summary>
        public string KURUM_ADI = "";
        public string KURUM_KODU = "";
        public string SYSTakipNo = "";
        public string SILINECEK_VERI_PAKETI = "";
        public string SILINECEK_VERI_PAKETI_KODU = "";
        /// <summary>
        /// This value goes into the value attribute of the firmaKodu element.
        /// </summary>
        public string erisimKodu = "ERISIM_KODU";

        /// <summary>
        /// Returns the finished XML text. The saved file is only a side copy and is never read
        /// back.
        /// </summary>
        public string PaketSil()
        {
            // Only KURUM_ADI is checked here. In that case a message box is shown and nothing is
            // written to disk.
            if (KURUM_ADI == null || KURUM_ADI == "")
            {
                MessageBox.Show("Paketler içerisindeki değişkenlerin doldurulması gerekiyor.");
                return "";
            }
            string vpkt = "";
            // The writer targets a StringWriter, so the whole document is built in memory. The XML
            // declaration takes its encoding name from that StringWriter, which is UTF-16.
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(stringWriter);
            // <?xml version="1.0" encoding="utf-8" ?>
            xw.Formatting = Formatting.Indented;
            xw.WriteStartDocument();
            xw.WriteStartElement("SYSMessage");

            xw.WriteStartElement("messageGuid");
            // A new GUID is generated on every call, so two messages built from identical fields
            // still differ in messageGuid.
            xw.WriteAttributeString("value", System.Guid.NewGuid().ToString());
            xw.WriteEndElement(); //messageGuid

            xw.WriteStartElement("messageType");
            xw.WriteAttributeString("value", "Veri Paketi Silme");
            // The same codeSystemGuid is written again on the SILINECEK_VERI_PAKETI element
            // further down.
            xw.WriteAttributeString("code", "200");
            xw.WriteAttributeString("codeSystemGuid", "0a9ba485-e7e0-4abb-9c86-0a14fd364bb8");
            xw.WriteAttributeString("version", "1");
            xw.WriteEndElement();//messageType

            xw.WriteStartElement("documentGenerationTime");
            // Uses local time at minute precision. For example, 14:05 becomes a value ending in
            // 1405, and seconds are dropped.
            xw.WriteAttributeString("value", DateTime.Now.ToString("yyyyMMddHHmm"));
            xw.WriteEndElement(); //documentGenerationTime

            xw.WriteStartElement("author");
            xw.WriteStartElement("healthcareProvider");
            xw.WriteAttributeString("value", KURUM_ADI);
            xw.WriteAttributeString("code", KURUM_KODU);
            xw.WriteAttributeString("codeSystemGuid", "c3eade04-4f91-5dab-e043-14031b0ac9f9");
            xw.WriteAttributeString("version", "1");
            xw.WriteEndElement(); //healthcareProvider
            xw.WriteEndElement(); //author

            xw.WriteStartElement("firmaKodu");
            xw.WriteAttributeString("value", erisimKodu);
            xw.WriteEndElement(); //firmaKodu

            // recordData
            xw.WriteStartElement("recordData");

            // VERI_PAKETI_SILME and HASTA_TAKIP_BILGISI are sibling children of recordData.
            xw.WriteStartElement("VERI_PAKETI_SILME");
            xw.WriteStartElement("SILINECEK_VERI_PAKETI ");
            xw.WriteAttributeString("value", SILINECEK_VERI_PAKETI);
            xw.WriteAttributeString("code", SILINECEK_VERI_PAKETI_KODU);
            xw.WriteAttributeString("codeSystemGuid", "0a9ba485-e7e0-4abb-9c86-0a14fd364bb8");
            xw.WriteAttributeString("version", "1");
            xw.WriteEndElement(); //SILINECEK_VERI_PAKETI
            xw.WriteEndElement(); //VERI_PAKETI_SILME

            // HASTA_TAKIP_BILGISI
            xw.WriteStartElement("HASTA_TAKIP_BILGISI");

            xw.WriteStartElement("SYSTakipNo");
            xw.WriteAttributeString("value", SYSTakipNo);
            xw.WriteEndElement(); //SYSTakipNo
            xw.WriteEndElement(); //HASTA_TAKIP_BILGISI


            xw.WriteEndElement(); //recordData
            xw.WriteEndElement(); //SYSMessage
            // Close ends any open elements and the document before the text is read out of
            // stringWriter.
            xw.Close();
            xw.Flush();

            vpkt = stringWriter.ToString();

            XmlDocument doc = new XmlDocument();
            // Re-parsing the text means any XmlException is raised here, before the file is
            // touched.
            doc.LoadXml(vpkt);
            XmlSerializer serializer = new XmlSerializer(typeof(System.Xml.XmlDocument));
            // CreateDirectory does nothing if the folder already exists, and StreamWriter
            // overwrites the previous file on each call.
            Directory.CreateDirectory(@"c:\DorvinixV3");
            StreamWriter writer = new StreamWriter(@"c:\DorvinixV3\SysOnlineVeriPaketiSilme.xml");
            serializer.Serialize(writer, doc);
            writer.Close();
           

            // The caller receives the raw XML string, not the XmlSerializer form that was saved to
            // disk.
            return vpkt;
        }
    }
}
