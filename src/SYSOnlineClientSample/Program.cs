/*
 * Uses reflection to fill a packet class named by the first argument. The packet's public static
 * fields hold its header values and its nested classes are item types. It then calls the static
 * PaketOlustur with the SYS takip number and sends the returned XML through
 * SYSSaglikNetGonderimIslemleri. An empty XML ends the program with exit code 1 before anything is
 * sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RenlaNo;

namespace SYSOnlineClientSample
{
    /// <summary>
    /// SYSOnlineClientSample.exe &lt;IslemKayit|LabSonucKayit|FaturaKayit&gt; &lt;SYSTakipNo&gt; &lt;veri dosyası&gt;
    /// Fills the packet from the NAME=value lines of the data file; a line holding only an item
    /// class's name starts a new item, added to the packet's list or to the last item's list.
    /// Builds the packet, sends it to SYS and prints the answer.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // Passing true makes an unknown packet name throw TypeLoadException instead of
            // returning null.
            Type paket = typeof(Program).Assembly.GetType("SYSOnlineClientSample.Paketler." + args[0], true);
            object ust = null;
            object kalem = null;
            foreach (string satir in File.ReadAllLines(args[2]).Select(s => s.Trim()).Where(s => s != ""))
            {
                int esittir = satir.IndexOf('=');
                if (esittir < 0)
                {
                    Type sinif = paket.GetNestedType(satir);
                    kalem = Activator.CreateInstance(sinif);
                    // Every generic-typed property of a new item gets a fresh instance, so later
                    // item lines can add to its lists.
                    foreach (PropertyInfo liste in sinif.GetProperties().Where(p => p.PropertyType.IsGenericType))
                        liste.SetValue(kalem, Activator.CreateInstance(liste.PropertyType));
                    Type listeTipi = typeof(List<>).MakeGenericType(sinif);
                    // A static List field of this item class on the packet marks a top-level item,
                    // which becomes ust, the parent for the next items. Example: with the lines A,
                    // B, B, where the packet holds a list of A and A holds a list of B, both B
                    // items go into that A.
                    FieldInfo paketListesi = paket.GetFields().FirstOrDefault(f => f.FieldType == listeTipi);
                    if (paketListesi != null)
                    {
                        ((IList)paketListesi.GetValue(null)).Add(kalem);
                        ust = kalem;
                    }
                    else
                        ((IList)ust.GetType().GetProperties().First(p => p.PropertyType == listeTipi).GetValue(ust)).Add(kalem);
                    continue;
                }
                string ad = satir.Substring(0, esittir).Trim();
                string deger = satir.Substring(esittir + 1).Trim();
                // A value line goes to a same-named property of the last item if one exists,
                // otherwise to the packet's static field. An unknown name throws, and every value
                // is stored as a string.
                PropertyInfo ozellik = kalem == null ? null : kalem.GetType().GetProperty(ad);
                if (ozellik != null)
                    ozellik.SetValue(kalem, deger);
                else
                    paket.GetField(ad).SetValue(null, deger);
            }

            string xml = (string)paket.GetMethod("PaketOlustur").Invoke(null, new object[] { args[1] });
            if (xml == "")
                return 1;
            Console.WriteLine(xml);
            // Any first argument other than the two named ones is labelled Fatura Kayıt.
            string paketAdi = args[0] == "IslemKayit" ? "İşlem Kayıt" : args[0] == "LabSonucKayit" ? "LabSonuç Kayıt" : "Fatura Kayıt";
            SYSSaglikNetGonderimIslemleri gonderim = new SYSSaglikNetGonderimIslemleri();
            Console.WriteLine(gonderim.SendMesaj(xml, paketAdi));
            gonderim.Dispose();
            return 0;
        }
    }
}
