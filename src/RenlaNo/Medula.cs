/*
 * Drives one patient's requests to the insurance web services and moves data between them and the
 * local database. Callers fill a request property and then call the matching method:
 * ProvizyonGiris for TakipAl, TakipSilGrs for TakipSil, TakipOkuGrs for TakipOku, and TakipNo plus
 * SeansSiraNo for HizmetGonder. Each method stores the reply in the paired response property and
 * returns a code or message string. HizmetGonder calls hizmetKayitDoldur to load services from
 * stored-procedure results and sends them in batches capped at 20. After each accepted batch,
 * hizmetKayitSonucYaz writes the returned islemSiraNo values back to the database.
 */
using RenlaNo;
using RenlaNo.yardimciIslemler;
using RenlaNo.HastaKabul;
using System;
using System.Collections.Generic;
using RenlaNo.hizmetKayitIslemleri;
using System.Xml.Serialization;
using System.IO;
using System.Data;
using RenlaNo.Properties;

namespace RenlaNo
{
    /// <summary>
    /// Wraps one patient's exchanges with the insurance services. Each call creates its own service
    /// client and disposes it at the end. Request and response copies go to fixed files under
    /// C:\DorvinixV3, created when missing, and each call overwrites the previous copy.
    /// </summary>
    public class Medula
    {


        #region Tanımlamalar
        /// <summary>
        /// Only TakipOku sets this, and it assigns a new form on each call, so the field keeps the
        /// last form shown.
        /// </summary>
        private HastaKabulForm KabulForm;
        private hizmetKayitGirisDVO hizmetler;
        private hizmetKayitCevapDVO hizmetlerCvp;
        private provizyonGirisDVO provizyonGiris;
        private provizyonCevapDVO provizyonCvp;
        private takipSilGirisDVO takipSilGrs;
        private takipSilCevapDVO takipSilCvp;
        private takipOkuGirisDVO takipOkuGrs;
        private takipDVO takipOkuCvp;
        /// <summary>
        /// Goes into the stored-procedure text with its quotes doubled. It is also copied unchanged
        /// into the takipNo of each request that hizmetKayitDoldur builds.
        /// </summary>
        private string takipNo;
        /// <summary>
        /// With 0, the constructor's value, hizmetKayitDoldur also loads tahlil rows. Above 0, it
        /// loads only the Diger rows for that session number.
        /// </summary>
        private int seansSiraNo;
        public hizmetKayitGirisDVO Hizmetler
        {
            get
            {
                return hizmetler;
            }
            set
            {
                hizmetler = value;
            }
        }
        public hizmetKayitCevapDVO HizmetCvp
        {
            get
            {
                return hizmetlerCvp;
            }
            set
            {
                hizmetlerCvp = value;
            }
        }
        public provizyonGirisDVO ProvizyonGiris
        {
            get
            {
                return provizyonGiris;
            }
            set
            {
                provizyonGiris = value;
            }
        }
        public provizyonCevapDVO ProvizyonCvp
        {
            get
            {
                return provizyonCvp;
            }
            set
            {
                provizyonCvp = value;
            }
        }
        public takipSilGirisDVO TakipSilGrs
        {
            get
            {
                return takipSilGrs;
            }
            set
            {
                takipSilGrs = value;
            }
        }
        public takipSilCevapDVO TakipSilCvp
        {
            get
            {
                return takipSilCvp;
            }
            set
            {
                takipSilCvp = value;
            }
        }
        public takipOkuGirisDVO TakipOkuGrs
        {
            get
            {
                return takipOkuGrs;
            }
            set
            {
                takipOkuGrs = value;
            }
        }
        public takipDVO TakipOkuCvp
        {
            get
            {
                return takipOkuCvp;
            }
            set
            {
                takipOkuCvp = value;
            }
        }
        public string TakipNo { get { return takipNo; } set { takipNo = value; } }
        public int SeansSiraNo
        {
            get
            {
                return seansSiraNo;
            }
            set
            {
                seansSiraNo = value;
            }
        }
        /// <summary>
        /// Holds no state of its own. Every method asks it for a fresh client, which that method
        /// then disposes.
        /// </summary>
        MedulaIslemleri servis = new MedulaIslemleri();
        #endregion

        /// <summary>
        /// The constructor starts with SeansSiraNo at 0, which selects the full load in
        /// hizmetKayitDoldur.
        /// </summary>
        public Medula()
        {
            SeansSiraNo = 0;
        }
        /// <summary>
        /// Writes the current Hizmetler to C:\DorvinixV3\&lt;filename&gt;.xml, replacing any earlier
        /// file of that name. HizmetGonder gives each batch its own name, so one call keeps a copy
        /// of every batch it sent.
        /// </summary>
        public void hizmetKayitToXML(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(hizmetKayitGirisDVO));
            // CreateDirectory does nothing when the folder exists, so it can run before every
            // write.
            Directory.CreateDirectory("c:\\DorvinixV3");
            StreamWriter hizmetKayitGiris = new StreamWriter("c:\\DorvinixV3\\" + filename + ".xml");
            serializer.Serialize(hizmetKayitGiris, Hizmetler);
            hizmetKayitGiris.Close();
        }
        /// <summary>
        /// Serializes the provizyonGiris field, the same value ProvizyonGiris exposes, to the fixed
        /// file hastaKabul.xml.
        /// </summary>
        public void hastaKabulToXML()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(provizyonGirisDVO));
            Directory.CreateDirectory("c:\\DorvinixV3");
            StreamWriter hKabul = new StreamWriter("c:\\DorvinixV3\\hastaKabul.xml");
            serializer.Serialize(hKabul, provizyonGiris);
            hKabul.Close();
        }
        /// <summary>
        /// Sends ProvizyonGiris to hastaKabul. It returns takipNo when the reply code is 0000 and
        /// sonucMesaji otherwise, so the caller gets a string either way. The same text goes to
        /// hastaKabulCvp.txt.
        /// </summary>
        public string TakipAl()
        {
            string TakipAlmaKodu;
            HastaKabulIslemleriServiceWse MedulaServisHastaKabul = servis.MedulaServisHastaKabul(Settings.Default.RenlaNo_HastaKabul_HastaKabulIslemleriService, Settings.Default.MedulaKullanici, Settings.Default.MedulaSifre);
            // The request copy is written before the call, so it exists even if hastaKabul throws.
            // This call also creates the folder used by the File.WriteAllText calls below.
            hastaKabulToXML();
            ProvizyonCvp = MedulaServisHastaKabul.hastaKabul(ProvizyonGiris);

            if (ProvizyonCvp.sonucKodu == "0000")
            {
                File.WriteAllText("C:\\DorvinixV3\\hastaKabulCvp.txt", ProvizyonCvp.takipNo);
                TakipAlmaKodu = ProvizyonCvp.takipNo;
            }
            else
            {
                File.WriteAllText("C:\\DorvinixV3\\hastaKabulCvp.txt", ProvizyonCvp.sonucMesaji);
                TakipAlmaKodu = ProvizyonCvp.sonucMesaji;
            }
            MedulaServisHastaKabul.Dispose();
            return TakipAlmaKodu;
        }
        /// <summary>
        /// Sends TakipSilGrs to hastaKabulIptal. On success it returns sonucKodu, not takipNo,
        /// although takipNo is what gets written. It writes to the same hastaKabulCvp.txt that
        /// TakipAl uses, replacing that content.
        /// </summary>
        public string TakipSil()
        {
            string TakipSilKodu;
            HastaKabulIslemleriServiceWse MedulaServisHastaKabul = servis.MedulaServisHastaKabul(Settings.Default.RenlaNo_HastaKabul_HastaKabulIslemleriService, Settings.Default.MedulaKullanici, Settings.Default.MedulaSifre);
            TakipSilCvp = MedulaServisHastaKabul.hastaKabulIptal(TakipSilGrs);
            // Here the folder is created after the service call, just before the first file write.
            Directory.CreateDirectory("C:\\DorvinixV3");

            if (TakipSilCvp.sonucKodu == "0000")
            {
                
                File.WriteAllText("C:\\DorvinixV3\\hastaKabulCvp.txt", TakipSilCvp.takipNo);
                TakipSilKodu = TakipSilCvp.sonucKodu;
            }
            else
            {
                File.WriteAllText("C:\\DorvinixV3\\hastaKabulCvp.txt", TakipSilCvp.sonucMesaji);
                TakipSilKodu = TakipSilCvp.sonucMesaji;
            }
            MedulaServisHastaKabul.Dispose();
            return TakipSilKodu;
        }
        /// <summary>
        /// Runs damarIziDogrulamaSorgu for one TC number, date and facility. It uses the caller's
        /// user name and password instead of the Settings credentials the other methods use.
        /// </summary>
        public Boolean KimlikDogrula(string KullaniciAdi, string sifre, string tc, string tarih, Int32 tesis)
        {
            RenlaNo.yardimciIslemler.YardimciIslemlerServiceWse MedulaServisYardimciIslem = servis.MedulaServisYardimciIslem(Settings.Default.RenlaNo_yardimciIslemler_YardimciIslemlerService, KullaniciAdi, sifre);
            RenlaNo.yardimciIslemler.damarIziDogrulamaSorguGirisDVO sorguGiris = new RenlaNo.yardimciIslemler.damarIziDogrulamaSorguGirisDVO();
            sorguGiris.islemTarihi = tarih;
            sorguGiris.saglikTesisKodu = tesis;
            sorguGiris.tckNo = tc;
            RenlaNo.yardimciIslemler.damarIziDogrulamaSorguCevapDVO sorguCvp = MedulaServisYardimciIslem.damarIziDogrulamaSorgu(sorguGiris);

            XmlSerializer serializer = new XmlSerializer(typeof(RenlaNo.yardimciIslemler.damarIziDogrulamaSorguCevapDVO));
            Directory.CreateDirectory("c:\\DorvinixV3");
            // The reply is serialized whatever its result, before the check below.
            StreamWriter kimlikDogrulaCvp = new StreamWriter("c:\\DorvinixV3\\KimlikDogrulaCvp.xml");
            serializer.Serialize(kimlikDogrulaCvp, sorguCvp);
            kimlikDogrulaCvp.Close();
            MedulaServisYardimciIslem.Dispose();

            // Both conditions must hold. A reply with code 0000 but an empty damarIziSorguDetay
            // array still returns false.
            if (sorguCvp.sonucKodu == "0000" && sorguCvp.damarIziSorguDetay.Length>0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Shows a new HastaKabulForm with the requested takipNo and then reads that takip. It
        /// returns sonucKodu on success and sonucMesaji otherwise.
        /// </summary>
        public string TakipOku()
        {
            string TakipOkuKodu="";
            HastaKabulIslemleriServiceWse MedulaServisHastaKabul = servis.MedulaServisHastaKabul(Settings.Default.RenlaNo_HastaKabul_HastaKabulIslemleriService, Settings.Default.MedulaKullanici, Settings.Default.MedulaSifre);
            // textBox1 is the form's one public control, which lets this line fill it.
            KabulForm = new HastaKabulForm();

            KabulForm.textBox1.Text = TakipOkuGrs.takipNo;
            // Show is modeless, so the form appears before the hastaKabulOku request goes out and
            // stays open after this method returns.
            KabulForm.Show();
            
            TakipOkuCvp = MedulaServisHastaKabul.hastaKabulOku(TakipOkuGrs);

            // TakipOku.xml is written only for a successful reply. On failure, no file is touched
            // and the message is returned.
            if (TakipOkuCvp.sonucKodu == "0000")
            {
                XmlSerializer serializer = new XmlSerializer(typeof(takipDVO));
                Directory.CreateDirectory("c:\\DorvinixV3");
                StreamWriter takipOku = new StreamWriter("c:\\DorvinixV3\\TakipOku.xml");
                serializer.Serialize(takipOku, TakipOkuCvp);
                takipOku.Close();
                TakipOkuKodu = TakipOkuCvp.sonucKodu;
            }
            else
            {
            TakipOkuKodu = TakipOkuCvp.sonucMesaji;

            }
            MedulaServisHastaKabul.Dispose();
            return TakipOkuKodu;
        }
        /// <summary>
        /// Returns 0 if every request sent got code 0000, otherwise 1. Every request goes
        /// through the one client disposed at the end.
        /// </summary>
        public int HizmetGonder()
        {
            // Starts at 0 and becomes 1 after any rejected request. A later successful batch does
            // not set it back to 0.
            int hataVarmi = 0;

            HizmetKayitIslemleriServiceServiceWse MedulaServisHizmetKayit = servis.MedulaServisHizmetKayit(Settings.Default.RenlaNo_hizmetKayitIslemleri_HizmetKayitIslemleriServiceService, Settings.Default.MedulaKullanici, Settings.Default.MedulaSifre);
            // Hizmetler must be filled before its list lengths can be summed.
            hizmetKayitDoldur();
            // Adds up all four lists. For example, 5 diger, 10 tahlil, 3 malzeme and 2 tanilar
            // give 20 and go in one request, while 21 entries take the split path below.
            int toplam = Hizmetler.digerIslemBilgileri.Length + Hizmetler.tahlilBilgileri.Length + Hizmetler.malzemeBilgileri.Length + Hizmetler.tanilar.Length;
            if (toplam <= 20)
            {
                hizmetKayitToXML("HizmetKayit");
                HizmetCvp = MedulaServisHizmetKayit.hizmetKayit(Hizmetler);
                if (HizmetCvp.sonucKodu == "0000")
                {
                    hizmetKayitSonucYaz();
                    File.WriteAllText("C:\\DorvinixV3\\hizmetKayitCvp.txt", HizmetCvp.sonucKodu);
                    hataVarmi = 0;
                }
                else
                {
                    hataVarmi = 1;
                    File.WriteAllText("C:\\DorvinixV3\\hizmetKayitCvp.txt", HizmetCvp.sonucMesaji);
                }
            }
            else
            {
                // The first split request carries only the diger and tanilar entries. Tahlil and
                // malzeme are cleared on Hizmetler itself and sent separately later.
                Hizmetler.tahlilBilgileri = null;
                Hizmetler.malzemeBilgileri = null;
                hizmetKayitToXML("HizmetKayitTani_Diger");
                HizmetCvp = MedulaServisHizmetKayit.hizmetKayit(Hizmetler);
                if (HizmetCvp.sonucKodu == "0000")
                {
                    hizmetKayitSonucYaz();
                    File.WriteAllText("C:\\DorvinixV3\\HizmetKayitTani_DigerCvp.txt", HizmetCvp.sonucKodu);
                }
                else
                {
                    hataVarmi = 1;
                    File.WriteAllText("C:\\DorvinixV3\\HizmetKayitTani_DigerCvp.txt", HizmetCvp.sonucMesaji);
                }


                // The previous step cleared lists on Hizmetler, so it is rebuilt from the database
                // before each further request, and the lists already sent are cleared again.
                hizmetKayitDoldur();
                // Malzeme entries go alone in a single request whatever their count. The request
                // is skipped when there are none.
                if (Hizmetler.malzemeBilgileri.Length > 0)
                {
                    Hizmetler.digerIslemBilgileri = null;
                    Hizmetler.tanilar = null;
                    Hizmetler.tahlilBilgileri = null;
                    hizmetKayitToXML("HizmetKayitMalzeme");
                    HizmetCvp = MedulaServisHizmetKayit.hizmetKayit(Hizmetler);
                    if (HizmetCvp.sonucKodu == "0000")
                    {
                        hizmetKayitSonucYaz();
                        File.WriteAllText("C:\\DorvinixV3\\HizmetKayitMalzemeCvp.txt", HizmetCvp.sonucKodu);
                    }
                    else
                    {
                        hataVarmi = 1;
                        File.WriteAllText("C:\\DorvinixV3\\HizmetKayitMalzemeCvp.txt", HizmetCvp.sonucMesaji);
                    }
                }


                hizmetKayitDoldur();
                // Counted after the rebuild, because the malzeme step cleared tahlilBilgileri.
                int tahlilSayisi = Hizmetler.tahlilBilgileri.Length;
                if (tahlilSayisi > 0)
                { 
                    RenlaNo.hizmetKayitIslemleri.tahlilBilgisiDVO[] tahlil = Hizmetler.tahlilBilgileri;
                    // Array.Resize gives tahlil a new array holding the first min(n, 20) entries.
                    // For example, 27 tahlil rows put 20 in this request and 7 in the second.
                    Array.Resize(ref tahlil, Math.Min(tahlilSayisi, 20));
                    Hizmetler.digerIslemBilgileri = null;
                    Hizmetler.malzemeBilgileri = null;
                    Hizmetler.tanilar = null;
                    Hizmetler.tahlilBilgileri = tahlil;
                    hizmetKayitToXML("HizmetKayitTahlil1");
                    HizmetCvp = MedulaServisHizmetKayit.hizmetKayit(Hizmetler);
                    if (HizmetCvp.sonucKodu == "0000")
                    {
                        hizmetKayitSonucYaz();
                        File.WriteAllText("C:\\DorvinixV3\\HizmetKayitTahlil1Cvp.txt", HizmetCvp.sonucKodu);
                    }
                    else
                    {
                        hataVarmi = 1;
                        File.WriteAllText("C:\\DorvinixV3\\HizmetKayitTahlil1Cvp.txt", HizmetCvp.sonucMesaji);
                    }
                    // The second request copies every entry from index 20 onward. With 45 rows, it
                    // carries 25.
                    if (tahlilSayisi > 20)
                    {
                        // The rebuild restores the full tahlil list, because tahlilBilgileri now
                        // holds the shortened array.
                        hizmetKayitDoldur();
                        tahlil = new RenlaNo.hizmetKayitIslemleri.tahlilBilgisiDVO[tahlilSayisi - 20];
                        Array.Copy(Hizmetler.tahlilBilgileri, 20, tahlil, 0, tahlil.Length);
                        Hizmetler.digerIslemBilgileri = null;
                        Hizmetler.malzemeBilgileri = null;
                        Hizmetler.tanilar = null;
                        Hizmetler.tahlilBilgileri = tahlil;
                        hizmetKayitToXML("HizmetKayitTahlil2");
                        HizmetCvp = MedulaServisHizmetKayit.hizmetKayit(Hizmetler);
                        if (HizmetCvp.sonucKodu == "0000")
                        {
                            hizmetKayitSonucYaz();
                            File.WriteAllText("C:\\DorvinixV3\\HizmetKayitTahlil2Cvp.txt", HizmetCvp.sonucKodu);
                        }
                        else
                        {
                            hataVarmi = 1;
                            File.WriteAllText("C:\\DorvinixV3\\HizmetKayitTahlil2Cvp.txt", HizmetCvp.sonucMesaji);
                        }
                    }
                }


            }




            // The one client serves every batch sent above and is released only here.
            MedulaServisHizmetKayit.Dispose();
            return hataVarmi;
        }
        /// <summary>
        /// Reads islemBilgileri from the latest HizmetCvp. For each entry, the second character of
        /// hizmetSunucuRefNo picks the table, and the rest of the string is the key of the row to
        /// update.
        /// </summary>
        public void hizmetKayitSonucYaz()
        {
            SQLISLEM sqlsave = new SQLISLEM();
            foreach (RenlaNo.hizmetKayitIslemleri.kayitliIslemBilgisiDVO dvo in HizmetCvp.islemBilgileri)
            {
                // Doubling single quotes keeps the value inside its quoted SQL literal.
                string siraNo = dvo.islemSiraNo.Replace("'", "''");
                // Remove(1, 1) drops the marker character. For example, "5L12" becomes "5124"? No:
                // "5L12" becomes "512", which then goes to hareketler. A value shorter than two
                // characters makes Remove throw.
                string refNo = dvo.hizmetSunucuRefNo.Remove(1, 1).Replace("'", "''");
                if (dvo.hizmetSunucuRefNo[1].ToString() == "L")
                {
                    sqlsave.QuerySelect("update hareketler set islemSiraNo = '" + siraNo + "' where SIRANO = '" + refNo + "' select @@rowcount");
                }
                else if (dvo.hizmetSunucuRefNo[1].ToString() == "T")
                {
                    // T entries are keyed by ID in Anamnez_Icd, not by SIRANO.
                    sqlsave.QuerySelect("update Anamnez_Icd set islemSiraNo = '" + siraNo + "' where ID = '" + refNo + "' select @@rowcount");
                }
                else if (dvo.hizmetSunucuRefNo[1].ToString() == "M")
                {
                    sqlsave.QuerySelect("update hareketlerIS set islemSiraNo = '" + siraNo + "' where SIRANO = '" + refNo + "' select @@rowcount");
                }
                else
                {
                    // Any other marker writes TalepSira in gelisDetay rather than islemSiraNo.
                    sqlsave.QuerySelect("update gelisDetay set TalepSira = '" + siraNo + "' where SIRANO = '" + refNo + "' select @@rowcount");
                }
            }
            sqlsave.dispose();
        }
        /// <summary>
        /// Replaces Hizmetler with a newly built request each time it runs, so earlier changes to
        /// the old object are discarded. HizmetGonder relies on this to restore its lists between
        /// batches.
        /// </summary>
        public void hizmetKayitDoldur()
        {
            RenlaNo.hizmetKayitIslemleri.hizmetKayitGirisDVO hKayit = new hizmetKayitGirisDVO();

            SQLISLEM sqlsave = new SQLISLEM();
            // A null TakipNo becomes an empty string in the query only. hKayit.takipNo below still
            // receives null.
            string takip = (TakipNo ?? "").Replace("'", "''");

            // SeansSiraNo is appended unquoted as a number. The procedure's Diger result supplies
            // one digerIslemBilgisiDVO per row.
            DataTable dt = sqlsave.QuerySelect("exec sp_MedulaDataset_KL_M3 '" + takip + "','Diger','1'," + SeansSiraNo.ToString());

            // Zero rows yield an empty array, not null.
            RenlaNo.hizmetKayitIslemleri.digerIslemBilgisiDVO[] digerBilgileri = new RenlaNo.hizmetKayitIslemleri.digerIslemBilgisiDVO[dt.Rows.Count];
            int k = 0;
            foreach (DataRow row in dt.Rows)
            {
                RenlaNo.hizmetKayitIslemleri.digerIslemBilgisiDVO digerDVO = new RenlaNo.hizmetKayitIslemleri.digerIslemBilgisiDVO();
                digerDVO.aciklama = "";
                // int.Parse throws on an empty or non-integer adet value.
                digerDVO.adet = int.Parse(row["adet"].ToString());
                digerDVO.ayniFarkliKesi = "";
                digerDVO.bransKodu = row["bransKodu"].ToString();
                digerDVO.drTescilNo = row["drTescilNo"].ToString();
                digerDVO.hizmetSunucuRefNo = row["hizmetSunucuRefNo"].ToString();
                digerDVO.islemSiraNo = "";
                digerDVO.islemTarihi = row["islemTarihi"].ToString();
                digerDVO.ozelDurum = "";
                digerDVO.raporTakipNo = row["raporTakipNo"].ToString();
                // sutKodu is filled from the butKodu column.
                digerDVO.sutKodu = row["butKodu"].ToString();
                digerBilgileri[k++] = digerDVO;
            }
            hKayit.digerIslemBilgileri = digerBilgileri;
            hKayit.takipNo = TakipNo;


            // A session number above 0 returns before the tahlil query, so the request carries
            // only Diger rows.
            if (SeansSiraNo > 0)
            {
                Hizmetler = hKayit;
                sqlsave.dispose();
                return;
            }
            // This is the two-argument form of the same procedure, asking for the Tahlil rows of
            // the takip.
            DataTable dt2 = sqlsave.QuerySelect("exec sp_MedulaDataset_KL_M3 '" + takip + "','Tahlil'");
            RenlaNo.hizmetKayitIslemleri.tahlilBilgisiDVO[] tahlilBilgileri = new RenlaNo.hizmetKayitIslemleri.tahlilBilgisiDVO[dt2.Rows.Count];
            k = 0;
            foreach (DataRow row in dt2.Rows)
            {
                RenlaNo.hizmetKayitIslemleri.tahlilBilgisiDVO tahlilDVO = new RenlaNo.hizmetKayitIslemleri.tahlilBilgisiDVO();
                tahlilDVO.adet = int.Parse(row["adet"].ToString());
                tahlilDVO.bransKodu = row["bransKodu"].ToString();
                tahlilDVO.drTescilNo = row["drTescilNo"].ToString();
                tahlilDVO.hizmetSunucuRefNo = row["hizmetSunucuRefNo"].ToString();
                tahlilDVO.islemSiraNo = "";
                tahlilDVO.islemTarihi = row["islemTarihi"].ToString();
                tahlilDVO.ozelDurum = "";
                tahlilDVO.sutKodu = row["butKodu"].ToString();
                tahlilBilgileri[k++] = tahlilDVO;
            }
            hKayit.tahlilBilgileri = tahlilBilgileri;

            Hizmetler = hKayit;
            sqlsave.dispose();
            return;
        }
    }
}
