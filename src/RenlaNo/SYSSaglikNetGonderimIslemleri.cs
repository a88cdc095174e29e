/*
 * Wraps several remote health-service calls for COM callers and holds the login used by most of
 * them. The constructor loads the user name and password from the local settings table.
 * protokolAL, protokolSil, HastaMesajGonder, DoktorEHRErisimi and SKRSsistemKodGetir share the
 * single servis instance, which Dispose releases. SendMesaj and the SKRS lookups create their own
 * service objects instead. SendMesaj logs the request and the answer to files and reduces the
 * answer to a short string through cevapXML. SKRSsistemKodGetir looks up a code system in the
 * local sistemler table, then has SKRSsistemKod download its codes and insert them into a database
 * table, adding any missing columns first.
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

    // ClassInterface seçenekleri: None, AutoDispatch, AutoDual
    // ComVisible öğenin "COM için nesneyi görünür kılıp kılmamak" için
    //	kullanılır.
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class SYSSaglikNetGonderimIslemleri
    {
        /// <summary>
        /// Default endpoint taken from application settings. Only SendMesaj uses it.
        /// </summary>
        public string Url = RenlaNo.Properties.Settings.Default.RenlaNo_SYSOnlineWS_SYSWS;
        public string Kullanici;   
        public string Sifre;

        /// <summary>
        /// Holds the most recent result of cevapXML and is overwritten on every call.
        /// </summary>
        String cvp;
        static String erisimKodu = "ERISIM_KODU";

        /// <summary>
        /// Created with "Evet" when the object is built. It is shared by the protocol and e-Nabız
        /// calls and released only by Dispose.
        /// </summary>
        SYSSaglikNetServis servis = new SYSSaglikNetServis("Evet");
        DateTime t;
        private SQLISLEM sqlR = new SQLISLEM();
        /// <summary>
        /// Scratch fields used by SKRSsistemKod while it builds each insert. Because they live on
        /// the instance, two concurrent SKRSsistemKod calls on the same object would overwrite each
        /// other.
        /// </summary>
        private string values;
        private string col;
        private string kolonValue;


        /// <summary>
        /// Reads the credentials through a temporary SQLISLEM and disposes it at once. Only
        /// Kullanici and Sifre keep the values.
        /// </summary>
        public SYSSaglikNetGonderimIslemleri()
        {
            SQLISLEM sql = new SQLISLEM();
            Kullanici = sql._tesis_.saglikNetKullanici;
            Sifre = sql._tesis_.saglikNetsifre;
            sql.dispose();
        }

        /// <summary>
        /// Disposes only servis. Service objects created inside individual methods are not tracked
        /// here.
        /// </summary>
        public void Dispose()
        {
            servis.Dispose();
        }


        /// <summary>
        /// Parses the answer and reads the value attribute of the first sonucKodu, sonucMesaji and
        /// SYSTakipNo elements. A literal "NULL" tracking number is treated as empty. paketAdi
        /// decides the shape of the result: "İşlem Kayıt" and "LabSonuç Kayıt" give "code,message",
        /// "Fatura Kayıt" gives only the message, and every other name gives
        /// "code|message|tracking". For example, code S0000 with message M and no tracking number
        /// returns "S0000|M|".
        /// </summary>
        private string cevapXML(String xmlMesaj, String paketAdi)
        {
            try
            {
                XmlDocument doc_cvp = new XmlDocument();
                doc_cvp.LoadXml(xmlMesaj);

                string SonucKodu = "";
                string SonucMesajı ="";
                string SysTakipNo = "";

                XmlNodeList elemList = doc_cvp.GetElementsByTagName("sonucKodu");
                // If the element exists but has no value attribute, the indexer returns null. The
                // resulting NullReferenceException is turned into the returned text by the catch
                // below.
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

                if (paketAdi == "Hasta Kayıt")
                {
                    cvp = SonucKodu + "|" + SonucMesajı + "|" + SysTakipNo;
                } else if (paketAdi == "İşlem Kayıt")
                {
                    cvp = SonucKodu + "," + SonucMesajı;
                }
                else if (paketAdi == "LabSonuç Kayıt")
                {
                    cvp = SonucKodu + "," + SonucMesajı;
                }

                else if (paketAdi == "Muayene Kayıt")
                {
                    cvp = SonucKodu + "|" + SonucMesajı + "|" + SysTakipNo;
                }

                else if (paketAdi == "Çıkış Kayıt")
                {
                    cvp = SonucKodu + "|" + SonucMesajı + "|" + SysTakipNo;
                }

                else if (paketAdi == "Bulaşıcı Hastalık")
                {
                    cvp = SonucKodu + "|" + SonucMesajı + "|" + SysTakipNo;
                }

                else if (paketAdi == "Diyaliz Bildirim")
                {
                    cvp = SonucKodu + "|" + SonucMesajı + "|" + SysTakipNo;
                }

                else if (paketAdi == "Diyaliz İzlem")
                {
                    cvp = SonucKodu + "|" + SonucMesajı + "|" + SysTakipNo;
                }

                else if (paketAdi == "Fatura Kayıt")
                {
                    cvp = SonucMesajı;
                }
                else if (paketAdi == "Hasta Kayıt Silme")
                {
                    cvp = SonucKodu + "|" + SonucMesajı + "|" + SysTakipNo;
                }
                else
                {
                    cvp = SonucKodu + "|" + SonucMesajı + "|" + SysTakipNo;
                }


            }
            catch (Exception ex)
            {
                // Any parse or lookup error is returned as its message text. Callers can only tell
                // it apart from a real answer by its shape.
                cvp = ex.Message;
            }

            return cvp;

        }


        /// <summary>
        /// Builds the login from the static access code and the instance credentials, then passes
        /// empty strings when it asks servis for the protocol client.
        /// </summary>
        public RenlaNo.sagliknetOP.cevap protokolAL(RenlaNo.sagliknetOP.protokol p)
        {
            RenlaNo.sagliknetOP.kullanici kll = new RenlaNo.sagliknetOP.kullanici();
            kll.erisimKodu = erisimKodu;
            kll.kullaniciAdi = Kullanici;
            kll.kullaniciSifre = Sifre;

            return servis.OnlineProtokolClient("", "", "").protokolVer(kll, p);
        }

        /// <summary>
        /// Uses the same login construction as protokolAL. The protocol number and the reason code
        /// are forwarded unchanged.
        /// </summary>
        public RenlaNo.sagliknetOP.cevap protokolSil(String protokol,int neden)
        {
            RenlaNo.sagliknetOP.kullanici kll = new RenlaNo.sagliknetOP.kullanici();
            kll.erisimKodu = erisimKodu;
            kll.kullaniciAdi = Kullanici;
            kll.kullaniciSifre = Sifre;

            return servis.OnlineProtokolClient("", "", "").protokolSil(protokol,neden, kll);
        }


        /// <summary>
        /// Creates a fresh service object with fixed credentials on every call instead of using
        /// servis or Kullanici/Sifre.
        /// </summary>
        public RenlaNo.SKRSSistemler.wsskrsSistemlerResponse SKRSSistemlerGetir()
        {
            RenlaNo.SYSSaglikNetServis saglikNetServis = new RenlaNo.SYSSaglikNetServis("Evet");

            RenlaNo.SKRSSistemler.WSSKRSSistemlerServiceWse skrsServis = saglikNetServis.SaglikNetYSClient("", "KULLANICI_ADI_2", "SIFRE_2");

            return skrsServis.Sistemler();

        }

        /// <summary>
        /// Passes true for both Specified flags so that the date and the value 1 are actually
        /// serialized. It always requests that page with "1" as the last argument, whereas the
        /// static version in SYSSaglikNetGonderimIslemleriClass passes "".
        /// </summary>
        public RenlaNo.SKRSSistemler.kodDegerleriResponse SistemKodlariGetir(String kod, DateTime t)
        {

            RenlaNo.SYSSaglikNetServis saglikNetServis = new RenlaNo.SYSSaglikNetServis("Evet");

            RenlaNo.SKRSSistemler.WSSKRSSistemlerServiceWse skrsServis = saglikNetServis.SaglikNetYSClient("", "KULLANICI_ADI_2", "SIFRE_2");

            return skrsServis.SistemKodlariSayfaGetir(kod, t, true, 1, true, "1");

        }

        /// <summary>
        /// Returns "0000" on success and "Hata : " followed by the service message on failure. If
        /// the call throws, it returns the bare exception message instead.
        /// </summary>
        public String HastaMesajGonder(RenlaNo.NabizHBYS.HastaMesajGonderTalep Talep)
        {
            RenlaNo.NabizHBYS.HastaMesajGonderCevap cevap = new RenlaNo.NabizHBYS.HastaMesajGonderCevap();
          

            try
            {
                cevap = servis.eNabizClient("",Kullanici, Sifre).HastaMesajGonder(Talep);
            }
            catch (Exception e)
            {
                return e.Message;
            }

            String Msg;
            if (cevap.IslemBasarisi)
                Msg = "0000";
            else
                Msg = "Hata : " + cevap.ServisMesaji;

            return Msg;

        }


        /// <summary>
        /// The request is written to a fixed file before the call, so a failed call still leaves
        /// the request on disk. On success it returns the access key rather than a status code.
        /// </summary>
        public String DoktorEHRErisimi(RenlaNo.NabizHBYS.DoktorErisimTalep Talep)
        {
            RenlaNo.NabizHBYS.DoktorErisimCevap cevap = new RenlaNo.NabizHBYS.DoktorErisimCevap();

            XmlSerializer serializer = new XmlSerializer(typeof(RenlaNo.NabizHBYS.DoktorErisimTalep));
            Directory.CreateDirectory(@"c:\DorvinixV3");
            StreamWriter writer = new StreamWriter(@"c:\DorvinixV3\SysOnlineENabiz.xml");
            serializer.Serialize(writer, Talep);
            writer.Close();


            try
            {
                cevap = servis.eNabizClient("", Kullanici, Sifre).DoktorEHRErisimi(Talep);
            }
            catch (Exception e)
            {
                return e.Message;
            }

            String Msg;
            if (cevap.IslemBasarisi)
                Msg = cevap.AccessKey;
            else
                Msg = "Hata : " + cevap.ServisMesaji;

            return Msg;

        }


        /// <summary>
        /// The outgoing message must be well-formed XML, because LoadXml throws otherwise. Nothing
        /// here catches that, so the exception reaches the caller and no request is sent.
        /// </summary>
        public String SendMesaj(String mesaj, String method)
        {
            SYSSaglikNetServis saglikNetServis = new SYSSaglikNetServis("Evet");

            XmlDocument doc_msg = new XmlDocument();
            doc_msg.LoadXml(mesaj);
            XmlSerializer serializer = new XmlSerializer(typeof(System.Xml.XmlDocument));
            Directory.CreateDirectory(@"c:\DorvinixV3");
            StreamWriter writer = new StreamWriter(@"c:\DorvinixV3\SysOnlineSendMesaj.xml");
            serializer.Serialize(writer, doc_msg);
            writer.Close();

            // Uses the instance Url and credentials, not the empty-string defaults used by the
            // static SendMesajMethod.
            RenlaNo.SYSOnlineWS.SYSWSWse sysServis = saglikNetServis.SYSSaglikNetClient(Url, Kullanici, Sifre);
            string onlineMsg = sysServis.SYSSendMessage(mesaj);

            XmlDocument doc = new XmlDocument();
            // The answer is parsed here as well, so a malformed answer throws at this point
            // instead of being turned into text by cevapXML.
            doc.LoadXml(onlineMsg);
            StreamWriter writer_ = new StreamWriter(@"c:\DorvinixV3\SysOnlineCvpMesaj.xml");
            serializer.Serialize(writer_, doc);
            writer_.Close();

            sysServis.Dispose();

            // method selects the answer format described on cevapXML.
            return cevapXML(onlineMsg, method);
        }

        /// <summary>
        /// Creates tablo through sp_tabloCreate if it does not exist, then downloads the codes for
        /// kod. For each row it adds any missing column as VARCHAR(MAX) and inserts the row. Single
        /// quotes are stripped from column names and values. It uses the field sqlR, not the local
        /// one in SKRSsistemKodGetir. A null kodDegerleri or a row with no columns throws outside
        /// the inner try, and that exception reaches the caller.
        /// </summary>
        private void SKRSsistemKod(string kod, String tablo)
        {

            String initsql = "if not EXISTS(SELECT * FROM sysobjects WHERE NAME = '" + tablo + "') EXEC sp_tabloCreate '" + tablo + "' select @@error";
            sqlR.QuerySelectSKRS(initsql);

            t = DateTime.Today;
            // A separate instance is used, so its constructor reads the credentials from the
            // database again.
            RenlaNo.SYSSaglikNetGonderimIslemleri gonderim = new RenlaNo.SYSSaglikNetGonderimIslemleri();


            RenlaNo.SKRSSistemler.kodDegerleriResponse kds = gonderim.SistemKodlariGetir(kod, t);

            foreach (RenlaNo.SKRSSistemler.kodDegeriKolonu[] kodDegeriKolonlari in kds.kodDegerleri)
            {
                values = "";
                col = "";

                foreach (RenlaNo.SKRSSistemler.kodDegeriKolonu kolon in kodDegeriKolonlari)
                {

                    String kolonAdi = kolon.kolonAdi.Replace("'", "");
                    String crt = "if not EXISTS(SELECT c.name,o.name FROM syscolumns c JOIN sysobjects o ON o.id = c.id WHERE o.name = '"
                        + tablo + "' AND c.name = '" + kolonAdi + "') ALTER TABLE " + tablo + " ADD " + kolonAdi + " VARCHAR(MAX) select @@rowcount";

                    sqlR.QuerySelectSKRS(crt);

                    // Value RElated DATA KOLONU

                    if (kolon.kolonIcerigi.Value != null)
                    {
                        kolonValue = kolon.kolonIcerigi.Value.ToString().Replace("'", "");
                    }
                    else
                    {
                        kolonValue = "";
                    }

                    col = col + "," + kolonAdi;
                    values = values + "','" + kolonValue;

                }

                col = col.Substring(1, col.Length - 1);
                values = values.Substring(2, values.Length - 2);

                this.col = "insert into " + tablo + "(" + col + ")";
                values = "values(" + values + "')";

                // Only a failed insert is caught. It is shown in a message box, and the loop
                // continues with the next row.
                try
                {
                    sqlR.QuerySelectSKRS(col + values + " select @@rowcount");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            }
        }

        /// <summary>
        /// Returns sonuc -1 when kodu has no row in sistemler, otherwise 1 after SKRSsistemKod
        /// finishes. kodu has its quotes doubled for the lookup, and the table name and code then
        /// come from the stored row. id is not read.
        /// </summary>
        public void SKRSsistemKodGetir(
        String kodu,
        int id,
        [Out] out int sonuc)
        {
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

            MessageBox.Show("a");
            RenlaNo.SKRSSistemler.WSSKRSSistemlerServiceWse skrsServis = servis.SaglikNetYSClient("", "", "");
            MessageBox.Show("b");

            // Uses skrskodu from the stored row, not the kodu argument.
            SKRSsistemKod(skrskodu, tablo);

            sonuc = 1;
            sqlR.dispose();

        }

    }
}
