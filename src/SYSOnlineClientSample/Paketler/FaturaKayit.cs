/*
 * Builds the invoice message (messageType code 104) from static fields and a static list of
 * per-item entries, and returns it as a string. All the state is static, so every caller shares
 * one set of values, and whatever one caller assigns stays in place for the next call. The header
 * matches the other message builders except that it has no firmaKodu element and uses a different
 * healthcareProvider codeSystemGuid. Inside recordData, HASTA_TAKIP_BILGISI is followed by
 * HASTA_FATURA_BILGILERI, and the item entries nest in that second element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
 

namespace SYSOnlineClientSample.Paketler
{
	class FaturaKayit
	{
		public static string KURUM_ADI = "";
		public static string KURUM_KODU = "";
		public static string FATURA_TARIHI = "";
		public static string FATURA_TUTARI = "";
		public static string MEDULA_TESLIM_NUMARASI = "";

		/// <summary>
		/// One item line. Both properties are plain strings, so no format or amount rule is checked
		/// before writing.
		/// </summary>
		public class ISLEM_FATURA_BILGISI
		{
			private string _ISLEM_REFERANS_NUMARASI;
			private string _ISLEM_FATURA_TUTARI;

			public string ISLEM_REFERANS_NUMARASI
			{
				get { return _ISLEM_REFERANS_NUMARASI; }
				set { _ISLEM_REFERANS_NUMARASI = value; }
			}
			public string ISLEM_FATURA_TUTARI
			{
				get { return _ISLEM_FATURA_TUTARI; }
				set { _ISLEM_FATURA_TUTARI = value; }
			}
		}

		/// <summary>
		/// PaketOlustur reads this list but never clears it. Entries added for one invoice
		/// therefore stay for the next call unless the caller empties the list. An empty list
		/// writes no ISLEM_FATURA_BILGISI elements.
		/// </summary>
		public static List<ISLEM_FATURA_BILGISI> islemFaturaList = new List<ISLEM_FATURA_BILGISI>();


		/// <summary>
		/// Shows a message box and returns "" when KURUM_ADI is null or empty. Otherwise it writes
		/// the header, the tracking number and the invoice block, and returns the text without
		/// saving it.
		/// </summary>
		public static string PaketOlustur(string SYSTakipNo)
		{
			if (KURUM_ADI == null || KURUM_ADI == "")
			{
				System.Windows.Forms.MessageBox.Show("Paketler içerisindeki değişkenlerin doldurulması gerekiyor.");
				return "";
			}

			string result = "";
			StringWriter sw = new StringWriter();

			XmlTextWriter xmlDoc = new XmlTextWriter(sw);
			xmlDoc.Formatting = Formatting.Indented;
			xmlDoc.WriteStartDocument();

			xmlDoc.WriteStartElement("SYSMessage");
			xmlDoc.WriteStartElement("messageGuid");
			xmlDoc.WriteAttributeString("value", System.Guid.NewGuid().ToString());
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("messageType");
			xmlDoc.WriteAttributeString("value", "Fatura Bilgisi Kayıt");
			xmlDoc.WriteAttributeString("code", "104");
			xmlDoc.WriteAttributeString("codeSystemGuid", "0a9ba485-e7e0-4abb-9c86-0a14fd364bb8");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("documentGenerationTime");
			xmlDoc.WriteAttributeString("value", DateTime.Now.ToString("yyyyMMddHHmm"));
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("author");
			xmlDoc.WriteStartElement("healthcareProvider");
			xmlDoc.WriteAttributeString("value", KURUM_ADI);
			xmlDoc.WriteAttributeString("code", KURUM_KODU);
			xmlDoc.WriteAttributeString("codeSystemGuid", "c9dbe1cb-57cb-48fb-bdd3-d622e0e304c6");
			xmlDoc.WriteAttributeString("version", "1");
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("recordData");

			xmlDoc.WriteStartElement("HASTA_TAKIP_BILGISI");
			xmlDoc.WriteStartElement("SYSTakipNo");
			xmlDoc.WriteAttributeString("value", SYSTakipNo);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();

			xmlDoc.WriteStartElement("HASTA_FATURA_BILGILERI");
			xmlDoc.WriteStartElement("FATURA_TARIHI");
			xmlDoc.WriteAttributeString("value", FATURA_TARIHI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("FATURA_TUTARI");
			xmlDoc.WriteAttributeString("value", FATURA_TUTARI);
			xmlDoc.WriteEndElement();
			xmlDoc.WriteStartElement("MEDULA_TESLIM_NUMARASI");
			xmlDoc.WriteAttributeString("value", MEDULA_TESLIM_NUMARASI);
			xmlDoc.WriteEndElement();
			// Each entry becomes its own ISLEM_FATURA_BILGISI element, in list order. Three
			// entries, for example, give three sibling elements after MEDULA_TESLIM_NUMARASI.
			foreach (ISLEM_FATURA_BILGISI item in islemFaturaList)
			{
				xmlDoc.WriteStartElement("ISLEM_FATURA_BILGISI");
				xmlDoc.WriteStartElement("ISLEM_REFERANS_NUMARASI");
				xmlDoc.WriteAttributeString("value", item.ISLEM_REFERANS_NUMARASI);
				xmlDoc.WriteEndElement();
				xmlDoc.WriteStartElement("ISLEM_FATURA_TUTARI");
				xmlDoc.WriteAttributeString("value", item.ISLEM_FATURA_TUTARI);
				xmlDoc.WriteEndElement();
				xmlDoc.WriteEndElement();
			}
			// This close ends HASTA_FATURA_BILGILERI only after the loop, which keeps the item
			// elements inside it.
			xmlDoc.WriteEndElement();

			xmlDoc.WriteEndElement();
			xmlDoc.WriteEndElement();
			xmlDoc.Close();
			xmlDoc.Flush();
			result = sw.ToString();
			return result;
		}
	}
}
