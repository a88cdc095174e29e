/*
 * Provides static entry points for native and COM callers. SendMesajMethod sends a prepared
 * message, records it and the answer in files under a fixed folder, and reports the result through
 * sonuc and sonucMesaj. SKRSsistemKodGetir copies one code system's values into a database table,
 * creating the table and its columns as needed. cevapXML reduces an answer document to a
 * "code|message|tracking" string, and SendMesajMethod classifies that string. SistemKodlariGetir
 * fetches a code page directly with fixed credentials.
 */
namespace RenlaNo
{
    using System;
    using System.Runtime.InteropServices;
    using RenlaNo;
    using System.Xml;
    using System.IO;
    using System.Xml.Serialization;
    using System.Data;
    using System.Windows.Forms;

   public class fonksiyonlar
    {
        /// <summary>
        /// Both strings are marshalled as UTF-16 pointers in each direction. With C# concatenation
        /// a null argument counts as empty, so two nulls return "".
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static string Concatenate([MarshalAs(UnmanagedType.LPWStr)] string str1, [MarshalAs(UnmanagedType.LPWStr)] string str2)
        {

            return str1 + str2;
        }
    }

    public class SYSSaglikNetGonderimIslemleriClass
    {
        /// <summary>
        /// Kodlamalardan vs. paketlerden çağır,
        /// </summary>
        /// <param name="msj">İçeriğe SYSOnlineBeanleri'ne hazırlaığın mesajı ver</param>
        /// <param name="MesajTipi">bir tane paket için mesaj tipi gönder sonra değiştirirsin</param>
        /// <param name="sonuc">hata varsa 1 hata yoksa 0 hata için -1</param>
        /// <param name="sonucMesaj">Gelen sonuc xml'i yada problem hatası</param>
        /// <param name="kullaniciAdi">Online Sistem kullanıcı adı</param>
        /// <param name="sifre">Yine Online Sistem kullanicisi</param>
        /// <param name="_url_">Bu kısıma url adresi vermeye gerek yok  otomatik geliyor</param>
        /// <param name="HesapBilgisiOtomatik">Eğer girilen kullanıcı otomatik kullanıcı bielgileri "Evet" değilse "Hayır" olacak</param>
        public static void SendMesajMethod(
            [MarshalAs(UnmanagedType.LPWStr)] string msj,
            [MarshalAs(UnmanagedType.LPWStr)] string MesajTipi,
            [Out] out int sonuc,
            [Out] [MarshalAs(UnmanagedType.LPWStr)] out string sonucMesaj,
            [System.Runtime.InteropServices.OptionalAttribute] [MarshalAs(UnmanagedType.LPWStr)] string kullaniciAdi,
            [System.Runtime.InteropServices.OptionalAttribute] [MarshalAs(UnmanagedType.LPWStr)] string sifre,
            [System.Runtime.InteropServices.OptionalAttribute] [MarshalAs(UnmanagedType.LPWStr)] string _url_,
            [System.Runtime.InteropServices.OptionalAttribute] [MarshalAs(UnmanagedType.LPWStr)] string HesapBilgisiOtomatik
         )
        {
            // Only the exact string "Evet" selects the automatic account, which passes empty
            // strings to the client factory. Any other value, including null, uses the caller's
            // URL, user name and password.
            SYSSaglikNetServis saglikNetServis = new SYSSaglikNetServis(HesapBilgisiOtomatik);

            SYSOnlineWS.SYSWSWse sysServis;

            if (HesapBilgisiOtomatik == "Evet")
            {
                sysServis = saglikNetServis.SYSSaglikNetClient("", "", "");
            }
            else
            {
                sysServis = saglikNetServis.SYSSaglikNetClient(_url_, kullaniciAdi, sifre);
            }


            string gMsg;
            // Only an empty string triggers reading the fallback file. A null msj is sent as it
            // is.
            if (msj == "")
                gMsg = System.IO.File.ReadAllText("C:\\DorvinixV3\\sysOnlineMesaj.xml");
            else
                gMsg = msj;

            System.IO.Directory.CreateDirectory("C:\\DorvinixV3");
            // MesajTipi becomes the file name, so each message type keeps only its latest request.
            System.IO.File.WriteAllText("C:\\DorvinixV3\\" + MesajTipi +".xml",gMsg);

            // sonuc is 0 when the reduced answer starts with "S0000", 1 for any other answer, and
            // -1 when sending or processing throws. For example, "S0000|M|" gives 0, and "E123|M|"
            // gives 1.
            try
            {
                string gelenMesaj = sysServis.SYSSendMessage(gMsg);
                sysServis.Dispose();

                // A parse failure inside cevapXML comes back as text that does not start with
                // "S0000", so it is reported as 1 rather than -1.
                string cvp = cevapXML(gelenMesaj);
                sonucMesaj = cvp;

                // Cvp.txt holds the outcome of the most recent call only, whether an answer or an
                // exception message.
                System.IO.File.WriteAllText("C:\\DorvinixV3\\Cvp.txt", cvp);

                if (cvp.StartsWith("S0000"))
                {
                    sonuc = 0;
                }
                else
                    sonuc = 1; // Cevap olarak hata veya işlem tamamlanmadı geldi.
            }
            catch (Exception ex)
            {
                sonuc = -1;
                sonucMesaj = ex.Message;

                System.IO.File.WriteAllText("C:\\DorvinixV3\\Cvp.txt", ex.Message);
                sysServis.Dispose();
                // mesaj gönderilemedi. 
            }
        }

        /// <summary>
        /// Does the same work as the instance SKRSsistemKodGetir, with the download and insert loop
        /// inlined. It uses its own fixed credentials and a try block. Service, parse or empty-row
        /// errors set sonuc to -1 and write the exception to Cvp.txt. A failed insert only shows a
        /// message box and does not change sonuc.
        /// </summary>
        internal static void SKRSsistemKodGetir(
            [MarshalAs(UnmanagedType.LPWStr)] string kodu,
            int id,
            [Out] out int sonuc)
        {
            DateTime t;
            SQLISLEM sqlR = new SQLISLEM();

            // Bakıyoruz....
            String sql = "select * from sistemler where kodu = '" + (kodu == null ? null : kodu.Replace("'", "''")) + "'";
             
            DataTable dtSistem = sqlR.QuerySelectSKRS(sql);

            if (dtSistem.Rows.Count == 0)
            {
                sonuc = -1;
                sqlR.dispose();
                return;
            }

            DataRow drSistem = dtSistem.Rows[0];

            String tablo = drSistem["DbTablo"].ToString();

            String skrskodu = drSistem["kodu"].ToString();

            System.Windows.Forms.MessageBox.Show(tablo);

            String initsql = "if not EXISTS(SELECT * FROM sysobjects WHERE NAME = '" + tablo + "') EXEC sp_tabloCreate '" + tablo + "' select @@error";
            sqlR.QuerySelectSKRS(initsql);

            t = DateTime.Today;

            RenlaNo.SYSSaglikNetServis saglikNetServis = new RenlaNo.SYSSaglikNetServis("Evet");

            RenlaNo.SKRSSistemler.WSSKRSSistemlerServiceWse skrsServis = saglikNetServis.SaglikNetYSClient("", "KULLANICI_ADI_1", "SIFRE_1");

            try
            {
                // Requests a single page with "1" as the last argument, unlike the static
                // SistemKodlariGetir below, which passes "".
                RenlaNo.SKRSSistemler.kodDegerleriResponse kds
                    = skrsServis.SistemKodlariSayfaGetir(skrskodu,t,true,1,true,"1");

                foreach (RenlaNo.SKRSSistemler.kodDegeriKolonu[] kodDegeriKolonlari in kds.kodDegerleri)
                {
                    string values = "";
                    string col = "";
                     

                    foreach (RenlaNo.SKRSSistemler.kodDegeriKolonu kolon in kodDegeriKolonlari)
                    {

                        String kolonAdi = kolon.kolonAdi.Replace("'","");
                        String crt = "if not EXISTS(SELECT c.name,o.name FROM syscolumns c JOIN sysobjects o ON o.id = c.id WHERE o.name = '" 
                            + tablo  + "' AND c.name = '" + kolonAdi + "') ALTER TABLE "+ tablo + " ADD " + kolonAdi + " VARCHAR(MAX) select @@rowcount";

                        sqlR.QuerySelectSKRS(crt);

                        String kolonValue = "";
                        // Value RElated DATA KOLONU

                        if (kolon.kolonIcerigi.Value != null)
                        {
                           kolonValue = kolon.kolonIcerigi.Value.ToString().Replace("'", "");
                        } else
                        {
                            kolonValue = "";
                        }


                        col = col + "," + kolonAdi;

                        values = values + "','" + kolonValue;
                            
                    }

                    // Same trimming as the instance version. Columns A="1" and B="2" give "A,B"
                    // and "values('1','2')". A row with no columns makes Substring throw, which
                    // the outer catch turns into -1.
                    col = col.Substring(1, col.Length - 1);

                    values = values.Substring(2, values.Length - 2);

                    String skrsSistemKodInsert = "insert into " + tablo + "(" + col + ")";

                    values = "values(" + values + "')";

                    try
                    {
                        sqlR.QuerySelectSKRS(skrsSistemKodInsert + values + " select @@rowcount");
                    }
                    catch(Exception exw)
                    {
                        MessageBox.Show(exw.Message);
                    }


                }

                // Set to 1 even if some individual inserts failed and were only shown in message
                // boxes.
                sonuc = 1;
                saglikNetServis.Dispose();
            }
            catch (Exception ex)
            {
                
                sonuc = -1;
                System.IO.Directory.CreateDirectory("C:\\DorvinixV3");
                // Prefers the inner exception, which usually carries the underlying SOAP or
                // network error, and writes its full ToString.
                System.IO.File.WriteAllText("C:\\DorvinixV3\\Cvp.txt", (ex.InnerException ?? ex).ToString());
                
                saglikNetServis.Dispose();
            }

            // Runs on both paths. Only the early return at the top disposes sqlR separately.
            sqlR.dispose();
        }



        /// <summary>
        /// Cevap XML'i içinden sonuc kodu, sonuc mesaji, SYSTakipNO yakalıyor ve "|" caracter'i ile birleştirior.
        /// Boş ise "" basıyor.
        /// </summary>
        /// <param name="xmlMesaj"></param>
        /// <returns></returns>
        public static string cevapXML(string xmlMesaj)
        {

            // Always returns the three parts joined by "|". Missing elements give empty parts, so
            // an answer with none of them yields "||". A parse error yields the exception message
            // instead.
            string cevapString = "";

            try
            {
                XmlDocument doc_cvp = new XmlDocument();
                doc_cvp.LoadXml(xmlMesaj);

                string SonucKodu = "";
                string SonucMesajı = "";
                string SysTakipNo = "";

                XmlNodeList elemList = doc_cvp.GetElementsByTagName("sonucKodu");
                if (elemList.Count > 0)
                    SonucKodu = elemList[0].Attributes["value"].InnerText;

                XmlNodeList elemList_ = doc_cvp.GetElementsByTagName("sonucMesaji");
                if (elemList_.Count > 0)
                    SonucMesajı = elemList_[0].Attributes["value"].InnerText;

                XmlNodeList elemList_2 = doc_cvp.GetElementsByTagName("SYSTakipNo");
                if (elemList_2.Count > 0)
                {
                    String SYSTakipNo = elemList_2[0].Attributes["value"].InnerText;

                    if (SYSTakipNo != "NULL")
                    {
                        SysTakipNo = SYSTakipNo;
                    }

                }

                cevapString = SonucKodu + "|" + SonucMesajı + "|" + SysTakipNo;
               

            }
            catch (Exception ex)
            {
                cevapString = ex.Message;
            }

            return cevapString;
        }

        /// <summary>
        /// Unlike the instance method, it passes "" as the last argument. Like it, it creates a new
        /// service object on each call.
        /// </summary>
        public static RenlaNo.SKRSSistemler.kodDegerleriResponse SistemKodlariGetir(String kod, DateTime t)
        {            
            RenlaNo.SYSSaglikNetServis saglikNetServis = new RenlaNo.SYSSaglikNetServis("Evet");

            RenlaNo.SKRSSistemler.WSSKRSSistemlerServiceWse skrsServis = saglikNetServis.SaglikNetYSClient("", "KULLANICI_ADI_1", "SIFRE_1");

            return skrsServis.SistemKodlariSayfaGetir(kod, t, true, 1, true, "");
          
        }
    }
}
