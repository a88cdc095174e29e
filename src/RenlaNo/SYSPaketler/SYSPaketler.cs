/*
 * Builds SYS XML messages as strings from values that callers first assign to public fields, with
 * one class per message type. BulasiciHastalikBidirimKayit.PaketOlustur writes a notification
 * message and also saves a copy to a fixed file path. CikisKayit.PaketOlustur writes a message
 * that carries the tracking number it is passed and only returns the text. Both methods write the
 * same header of messageGuid, messageType, documentGenerationTime, author and firmaKodu, then a
 * recordData element. Both refuse to build anything while KURUM_ADI is null or empty.
 */
using System;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Runtime;
using System.Xml.Schema;
using System.Runtime.InteropServices;



namespace RenlaNo.SYSPaketler
{
	/// <summary>
	/// AutoDual plus ComVisible exposes the public fields and PaketOlustur to COM clients as a dual
	/// interface. A client sets the fields and then calls PaketOlustur, and nothing else changes
	/// the fields between those steps.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class BulasiciHastalikBidirimKayit
	{
		/// <summary>
		/// KURUM_ADI is the only field PaketOlustur checks. Every other field may stay at its ""
		/// default, and it is then written as an empty value attribute.
		/// </summary>
		public string KURUM_ADI = "";
		public string KURUM_KODU = "";
		public string VAKA_TIPI = "";
		public string VAKA_TIPI_KODU = "";
		public string KLINIK_BELIRTILERIN_BASLADIGI_TARIH = "";
		/// <summary>
		/// In each coded pair the plain field goes into the element's value attribute and the _KODU
		/// field goes into its code attribute, beside a fixed codeSystemGuid and version "1". For
		/// example, BUCAK_KODU fills value and BUCAK_KODU_KODU fills code.
		/// </summary>
		public string ADRES_TIPI = "";
		public string ADRES_TIPI_KODU = "";
		public string BUCAK_KODU = "";
		public string BUCAK_KODU_KODU = "";
		/// <summary>
		/// CSBM_KODU, DIS_KAPI and IC_KAPI have no code partner, so they are written as a value
		/// attribute alone.
		/// </summary>
		public string CSBM_KODU = "";
		public string DIS_KAPI = "";
		public string IC_KAPI = "";
		public string ILCE_KODU = "";
		public string ILCE_KODU_KODU = "";
		public string IL_KODU = "";
		public string IL_KODU_KODU = "";
		public string KOY_KODU = "";
		public string KOY_KODU_KODU = "";
		public string MAHALLE_KODU = "";
		public string MAHALLE_KODU_KODU = "";
		/// <summary>
		/// The fields ending in 2 fill a second BILDIRIM_ADRES_BILGISI block. That block is written
		/// only when ADRES_TIPI_KODU2 is non-empty, so setting only ADRES_TIPI2 or IL_KODU2 has no
		/// effect on the output.
		/// </summary>
		public string ADRES_TIPI2 = "";
		public string ADRES_TIPI_KODU2 = "";
		public string BUCAK_KODU2 = "";
		public string BUCAK_KODU_KODU2 = "";
		public string CSBM_KODU2 = "";
		public string DIS_KAPI2 = "";
		public string IC_KAPI2 = "";
		public string ILCE_KODU2 = "";
		public string ILCE_KODU_KODU2 = "";
		public string IL_KODU2 = "";
		public string IL_KODU_KODU2 = "";
		public string KOY_KODU2 = "";
		public string KOY_KODU_KODU2 = "";
		public string MAHALLE_KODU2 = "";
		public string MAHALLE_KODU_KODU2 = "";
		public string TELEFON_NUMARASI = "";
		public string TELEFON_TIPI = "";
		public string TELEFON_TIPI_KODU = "";
		/// <summary>
		/// The second TELEFON_BILGISI block depends on TELEFON_NUMARASI2 alone. With an empty
		/// number, TELEFON_TIPI2 and TELEFON_TIPI_KODU2 are ignored.
		/// </summary>
		public string TELEFON_NUMARASI2 = "";
		public string TELEFON_TIPI2 = "";
		public string TELEFON_TIPI_KODU2 = "";
		/// <summary>
		/// All identity fields are written on every call, whether they are filled or empty.
		/// </summary>
		public string HASTA_KIMLIK_NUMARASI = "";
		public string AD = "";
		public string SOYAD = "";
		public string DOGUM_TARIHI = "";
		public string CINSIYET = "";
		public string CINSIYET_KODU = "";
		public string UYRUK = "";
		public string UYRUK_KODU = "";
		public string ANNE_KIMLIK_NUMARASI = "";
		public string DOGUM_SIRASI = "";
		public string YABANCI_HASTA_KIMLIK_NUMARASI = "";
		public string PASAPORT_NO = "";
		public string KIMLIKSIZ_HASTA_BILGISI = "";
		public string SYSTakipNo = "";
		/// <summary>
		/// This value is sent in the header as the firmaKodu element's value attribute.
		/// </summary>
		public string erisimKodu = "YOUR_FIRM_ACCESS_CODE";


		/// <summary>
		/// Writes the whole message into a StringWriter in one pass and re-parses the text into an
		/// XmlDocument. It serializes that document to disk and then returns the text. If the guard
		/// fails it returns "" after showing a message box, and no file is touched.
		/// </summary>
		public string PaketOlustur()
		{
			if (this.KURUM_ADI == null || this.KURUM_ADI == "")
			{
				MessageBox.Show("Paketler içerisindeki değişkenlerin doldurulması gerekiyor.");
				return "";
			}
			string result = "";
			// XmlTextWriter takes its encoding from the StringWriter, so the declaration from
			// WriteStartDocument names utf-16.
			StringWriter sw = new StringWriter();

			XmlTextWriter xmlDoc = new XmlTextWriter(sw);
			xmlDoc.Formatting = Formatting.Indented;
			xmlDoc.WriteStartDocument();

			xmlDoc.WriteStartElement("SYSMessage");
			xmlDoc.WriteStartElement("messageGuid");
			// A new GUID is made on every call, so two calls with identical fields still produce
			// different messages.
			xmlDoc.WriteAttributeString("value", System.Guid.NewGuid().ToString());
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("messageType");
			// The message is identified by code 214 under a codeSystemGuid that CikisKayit (106)
			// and FaturaKayit (104) also use for their message types.
			xmlDoc.WriteAttributeString("value", "Bulasici Hastalik Bildirim Veri Seti");
			xmlDoc.WriteAttributeString("code", "214");
			xmlDoc.WriteAttributeString("codeSystemGuid", "0a9ba485-e7e0-4abb-9c86-0a14fd364bb8");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("documentGenerationTime");
			// Local time formatted as 12 digits: year, month, day, hour in 24-hour form, then
			// minute, all zero-padded, with no seconds.
			xmlDoc.WriteAttributeString("value", DateTime.Now.ToString("yyyyMMddHHmm"));
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("author");
			xmlDoc.WriteStartElement("healthcareProvider");
			xmlDoc.WriteAttributeString("value", this.KURUM_ADI);
			xmlDoc.WriteAttributeString("code", this.KURUM_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "c3eade04-4f91-5dab-e043-14031b0ac9f9");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("firmaKodu");
			xmlDoc.WriteAttributeString("value", this.erisimKodu);
			xmlDoc.WriteEndElement();
			// recordData holds two siblings: BULASICI_HASTALIK_BILDIRIM, then HASTA_TAKIP_BILGISI.
			// Each WriteStartElement below must meet its own WriteEndElement, or later elements
			// nest one level off.
			xmlDoc.WriteStartElement("recordData");
			xmlDoc.WriteStartElement("BULASICI_HASTALIK_BILDIRIM");
			xmlDoc.WriteStartElement("VAKA_TIPI");
			xmlDoc.WriteAttributeString("value", this.VAKA_TIPI);
			xmlDoc.WriteAttributeString("code", this.VAKA_TIPI_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "663db642-20db-4160-bd77-c9be99c7f496");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("KLINIK_BELIRTILERIN_BASLADIGI_TARIH");
			xmlDoc.WriteAttributeString("value", this.KLINIK_BELIRTILERIN_BASLADIGI_TARIH);
			xmlDoc.WriteEndElement();
			// The first address block is written unconditionally, even when all its fields are
			// empty.
			xmlDoc.WriteStartElement("BILDIRIM_ADRES_BILGISI");
			xmlDoc.WriteStartElement("ADRES_TIPI");
			xmlDoc.WriteAttributeString("value", this.ADRES_TIPI);
			xmlDoc.WriteAttributeString("code", this.ADRES_TIPI_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "35f4968a-3e72-41ce-9ae4-f4d22f90ea2e");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("BUCAK_KODU");
			xmlDoc.WriteAttributeString("value", this.BUCAK_KODU);
			xmlDoc.WriteAttributeString("code", this.BUCAK_KODU_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "822af824-4163-46f8-b028-3741259b8471");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("CSBM_KODU");
			xmlDoc.WriteAttributeString("value", this.CSBM_KODU);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("DIS_KAPI");
			xmlDoc.WriteAttributeString("value", this.DIS_KAPI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("IC_KAPI");
			xmlDoc.WriteAttributeString("value", this.IC_KAPI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("ILCE_KODU");
			xmlDoc.WriteAttributeString("value", this.ILCE_KODU);
			xmlDoc.WriteAttributeString("code", this.ILCE_KODU_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "96184a9e-537c-4a70-8b3a-27a7a170355b");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("IL_KODU");
			xmlDoc.WriteAttributeString("value", this.IL_KODU);
			xmlDoc.WriteAttributeString("code", this.IL_KODU_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "5bc508fa-782a-4d75-831f-34948e350e72");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("KOY_KODU");
			xmlDoc.WriteAttributeString("value", this.KOY_KODU);
			xmlDoc.WriteAttributeString("code", this.KOY_KODU_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "186585bf-70b6-4db4-805e-22177714d12e");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("MAHALLE_KODU");
			xmlDoc.WriteAttributeString("value", this.MAHALLE_KODU);
			xmlDoc.WriteAttributeString("code", this.MAHALLE_KODU_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "8462635e-5253-4e7b-8010-6020fd1501df");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			// Closes the first BILDIRIM_ADRES_BILGISI, so a second block is written as its sibling
			// and not as its child.
			xmlDoc.WriteEndElement();
			// The check is on the code of the second address type, not on its value.
			if (!(string.IsNullOrEmpty(this.ADRES_TIPI_KODU2)))
			{
				xmlDoc.WriteStartElement("BILDIRIM_ADRES_BILGISI");
				xmlDoc.WriteStartElement("ADRES_TIPI");
				xmlDoc.WriteAttributeString("value", this.ADRES_TIPI2);
				xmlDoc.WriteAttributeString("code", this.ADRES_TIPI_KODU2);
				xmlDoc.WriteAttributeString("codeSystemGuid", "35f4968a-3e72-41ce-9ae4-f4d22f90ea2e");
				xmlDoc.WriteAttributeString("version", "1");
				xmlDoc.WriteEndElement();
				xmlDoc.WriteStartElement("BUCAK_KODU");
				xmlDoc.WriteAttributeString("value", this.BUCAK_KODU2);
				xmlDoc.WriteAttributeString("code", this.BUCAK_KODU_KODU2);
				xmlDoc.WriteAttributeString("codeSystemGuid", "822af824-4163-46f8-b028-3741259b8471");
				xmlDoc.WriteAttributeString("version", "1");
				xmlDoc.WriteEndElement();
				xmlDoc.WriteStartElement("CSBM_KODU");
				xmlDoc.WriteAttributeString("value", this.CSBM_KODU2);
				xmlDoc.WriteEndElement();
				xmlDoc.WriteStartElement("DIS_KAPI");
				xmlDoc.WriteAttributeString("value", this.DIS_KAPI2);
				xmlDoc.WriteEndElement();
				xmlDoc.WriteStartElement("IC_KAPI");
				xmlDoc.WriteAttributeString("value", this.IC_KAPI2);
				xmlDoc.WriteEndElement();
				xmlDoc.WriteStartElement("ILCE_KODU");
				xmlDoc.WriteAttributeString("value", this.ILCE_KODU2);
				xmlDoc.WriteAttributeString("code", this.ILCE_KODU_KODU2);
				xmlDoc.WriteAttributeString("codeSystemGuid", "96184a9e-537c-4a70-8b3a-27a7a170355b");
				xmlDoc.WriteAttributeString("version", "1");
				xmlDoc.WriteEndElement();
				xmlDoc.WriteStartElement("IL_KODU");
				xmlDoc.WriteAttributeString("value", this.IL_KODU2);
				xmlDoc.WriteAttributeString("code", this.IL_KODU_KODU2);
				xmlDoc.WriteAttributeString("codeSystemGuid", "5bc508fa-782a-4d75-831f-34948e350e72");
				xmlDoc.WriteAttributeString("version", "1");
				xmlDoc.WriteEndElement();
				xmlDoc.WriteStartElement("KOY_KODU");
				xmlDoc.WriteAttributeString("value", this.KOY_KODU2);
				xmlDoc.WriteAttributeString("code", this.KOY_KODU_KODU2);
				xmlDoc.WriteAttributeString("codeSystemGuid", "186585bf-70b6-4db4-805e-22177714d12e");
				xmlDoc.WriteAttributeString("version", "1");
				xmlDoc.WriteEndElement();
				xmlDoc.WriteStartElement("MAHALLE_KODU");
				xmlDoc.WriteAttributeString("value", this.MAHALLE_KODU2);
				xmlDoc.WriteAttributeString("code", this.MAHALLE_KODU_KODU2);
				xmlDoc.WriteAttributeString("codeSystemGuid", "8462635e-5253-4e7b-8010-6020fd1501df");
				xmlDoc.WriteAttributeString("version", "1");
				xmlDoc.WriteEndElement();
				xmlDoc.WriteEndElement();
			}
			// The first phone block is always written, unlike the optional second one below.
			xmlDoc.WriteStartElement("TELEFON_BILGISI");
			xmlDoc.WriteStartElement("TELEFON_NUMARASI");
			xmlDoc.WriteAttributeString("value", this.TELEFON_NUMARASI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("TELEFON_TIPI");
			xmlDoc.WriteAttributeString("value", this.TELEFON_TIPI);
			xmlDoc.WriteAttributeString("code", this.TELEFON_TIPI_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "e387c902-9062-4406-85ef-63e085754f9e");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			if (!(string.IsNullOrEmpty(this.TELEFON_NUMARASI2)))
			{
				xmlDoc.WriteStartElement("TELEFON_BILGISI");
				xmlDoc.WriteStartElement("TELEFON_NUMARASI");
				xmlDoc.WriteAttributeString("value", this.TELEFON_NUMARASI2);
				xmlDoc.WriteEndElement();
				xmlDoc.WriteStartElement("TELEFON_TIPI");
				xmlDoc.WriteAttributeString("value", this.TELEFON_TIPI2);
				xmlDoc.WriteAttributeString("code", this.TELEFON_TIPI_KODU2);
				xmlDoc.WriteAttributeString("codeSystemGuid", "e387c902-9062-4406-85ef-63e085754f9e");
				xmlDoc.WriteAttributeString("version", "1");
				xmlDoc.WriteEndElement();
				xmlDoc.WriteEndElement();
			}
			xmlDoc.WriteStartElement("BILDIRIM_KIMLIK_BILGISI");
			xmlDoc.WriteStartElement("HASTA_KIMLIK_NUMARASI");
			xmlDoc.WriteAttributeString("value", this.HASTA_KIMLIK_NUMARASI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("AD");
			xmlDoc.WriteAttributeString("value", this.AD);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("SOYAD");
			xmlDoc.WriteAttributeString("value", this.SOYAD);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("DOGUM_TARIHI");
			xmlDoc.WriteAttributeString("value", this.DOGUM_TARIHI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("CINSIYET");
			xmlDoc.WriteAttributeString("value", this.CINSIYET);
			xmlDoc.WriteAttributeString("code", this.CINSIYET_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "784d0f4f-0603-4425-937f-1a3941fc3a1f");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("UYRUK");
			xmlDoc.WriteAttributeString("value", this.UYRUK);
			xmlDoc.WriteAttributeString("code", this.UYRUK_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "d650777a-3d4d-a259-e040-7c0a01167a83");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("ANNE_KIMLIK_NUMARASI");
			xmlDoc.WriteAttributeString("value", this.ANNE_KIMLIK_NUMARASI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("DOGUM_SIRASI");
			xmlDoc.WriteAttributeString("value", this.DOGUM_SIRASI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("YABANCI_HASTA_KIMLIK_NUMARASI");
			xmlDoc.WriteAttributeString("value", this.YABANCI_HASTA_KIMLIK_NUMARASI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("PASAPORT_NO");
			xmlDoc.WriteAttributeString("value", this.PASAPORT_NO);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("KIMLIKSIZ_HASTA_BILGISI");
			xmlDoc.WriteAttributeString("value", this.KIMLIKSIZ_HASTA_BILGISI);
			xmlDoc.WriteEndElement();
			// The first close ends BILDIRIM_KIMLIK_BILGISI and the second ends
			// BULASICI_HASTALIK_BILDIRIM. HASTA_TAKIP_BILGISI therefore sits directly under
			// recordData.
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("HASTA_TAKIP_BILGISI");
			xmlDoc.WriteStartElement("SYSTakipNo");
			xmlDoc.WriteAttributeString("value", this.SYSTakipNo);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			// These two closes end recordData and then the SYSMessage root.
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			// Closing the writer completes the output in the StringWriter before its text is read.
			xmlDoc.Close();
			xmlDoc.Flush();
			result = sw.ToString();
			// LoadXml throws an XmlException on text that is not well-formed. In that case the
			// exception leaves the method before anything is written to disk.
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(result);
			// The document itself is serialized by XmlSerializer, so the saved file holds the
			// serializer's rendering of the XML and not a byte-for-byte copy of result.
			XmlSerializer xmlser = new XmlSerializer(typeof(XmlDocument));
			// The file is overwritten on each call, so only the most recent notification stays on
			// disk; the directory is created when it is missing.
			Directory.CreateDirectory(@"c:\DorvinixV3");
			StreamWriter streamser = new StreamWriter(@"c:\DorvinixV3\SysOnlineBulasiciHastalikBildirimKayit.xml");
			xmlser.Serialize(streamser, doc);
			streamser.Close();
			// The caller receives the text built by XmlTextWriter, not the file contents.
			return result;
		}
	}


	/// <summary>
	/// A COM-visible builder for the message carrying CIKIS_ZAMANI and CIKIS_SEKLI. Unlike the
	/// class above, it takes the tracking number as an argument.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class CikisKayit
	{
		public string KURUM_ADI = "";
		public string KURUM_KODU = "";
		public string CIKIS_SEKLI_ADI = "";
		public string CIKIS_SEKLI = "";
		public string CIKIS_ZAMANI = "";
		public string erisimKodu = "YOUR_FIRM_ACCESS_CODE";


		/// <summary>
		/// Uses the same guard and header as the class above, but writes no file and has no
		/// optional blocks. A null or empty SYSTakipNo still yields a SYSTakipNo element.
		/// </summary>
		public string PaketOlustur(string SYSTakipNo)
		{
			if (this.KURUM_ADI == null || this.KURUM_ADI == "")
			{
				MessageBox.Show("Paketler içerisindeki değişkenlerin doldurulması gerekiyor.");
				return "";
			}
			string result = "";
			StringWriter sw = new StringWriter();

			XmlTextWriter xmlDoc = new XmlTextWriter(sw);
			xmlDoc.Formatting = Formatting.Indented;
			xmlDoc.WriteStartDocument();

			xmlDoc.WriteStartElement("SYSMessage");
			xmlDoc.WriteStartElement("messageGuid");
			xmlDoc.WriteAttributeString("value", Guid.NewGuid().ToString());
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("messageType");
			xmlDoc.WriteAttributeString("value", "Çıkış Bilgisi Kayıt");
			xmlDoc.WriteAttributeString("code", "106");
			xmlDoc.WriteAttributeString("codeSystemGuid", "0a9ba485-e7e0-4abb-9c86-0a14fd364bb8");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("documentGenerationTime");
			xmlDoc.WriteAttributeString("value", DateTime.Now.ToString("yyyyMMddHHmm"));
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("author");
			xmlDoc.WriteStartElement("healthcareProvider");
			xmlDoc.WriteAttributeString("value", this.KURUM_ADI);
			xmlDoc.WriteAttributeString("code", this.KURUM_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "c3eade04-4f91-5dab-e043-14031b0ac9f9");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("firmaKodu");
			xmlDoc.WriteAttributeString("value", this.erisimKodu);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("recordData");
			// Here HASTA_TAKIP_BILGISI comes first inside recordData, before the data block. This
			// is the reverse of the order in the notification message.
			xmlDoc.WriteStartElement("HASTA_TAKIP_BILGISI");
			xmlDoc.WriteStartElement("SYSTakipNo");
			xmlDoc.WriteAttributeString("value", SYSTakipNo);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("HASTA_CIKIS_BILGILERI");
			xmlDoc.WriteStartElement("CIKIS_ZAMANI");
			xmlDoc.WriteAttributeString("value", this.CIKIS_ZAMANI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("CIKIS_SEKLI");
			// CIKIS_SEKLI_ADI fills value and CIKIS_SEKLI fills code, the reverse of the _KODU
			// naming used elsewhere.
			xmlDoc.WriteAttributeString("value", this.CIKIS_SEKLI_ADI);
			xmlDoc.WriteAttributeString("code", this.CIKIS_SEKLI);
			xmlDoc.WriteAttributeString("codeSystemGuid", "e8fba324-ae10-49a9-9178-e2c5ad0b57e9");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			xmlDoc.Close();
			xmlDoc.Flush();
			result = sw.ToString();
			// The text is returned without being parsed or saved.
			return result;
		}
	}
}
