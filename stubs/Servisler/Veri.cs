// Stand-in for the outside SKRS, Medula and Sağlık.Net services: the records they already hold, read
// from a plain text file, one record a line, fields split by '|', '#' starting a comment line:
//   sistem|<kodu>|<adi>                       an SKRS system
//   kod|<sistem kodu>|<kolon>=<değer>|...     one row of that system's code values
//   damarizi|<tckNo>|<islemTarihi>|<tesis>    a vein-ID verification (islemTarihi "dd.MM.yyyy HH:mm:ss")
//   sys|<SYSTakipNo>                          a SYS takip number that exists already
//   takip|<takipNo>|<tckNo>|<tesis>           a Medula admission that is open already
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Servisler
{
    class Veri
    {
        public List<string[]> Sistemler = new List<string[]>();
        public Dictionary<string, List<KeyValuePair<string, string>[]>> Kodlar = new Dictionary<string, List<KeyValuePair<string, string>[]>>();
        public List<string[]> DamarIzleri = new List<string[]>();
        public List<string> SysTakipNolari = new List<string>();
        public List<string[]> Takipler = new List<string[]>();

        public static Veri Oku(string dosya)
        {
            Veri veri = new Veri();
            foreach (string ham in File.ReadAllLines(dosya, Encoding.UTF8))
            {
                string satir = ham.Trim();
                if (satir == "" || satir.StartsWith("#"))
                    continue;
                string[] alan = satir.Split('|').Select(a => a.Trim()).ToArray();
                if (alan[0] == "sistem" && alan.Length == 3)
                    veri.Sistemler.Add(new[] { alan[1], alan[2] });
                else if (alan[0] == "kod" && alan.Length > 2 && alan.Skip(2).All(a => a.Contains("=")))
                {
                    if (!veri.Kodlar.ContainsKey(alan[1]))
                        veri.Kodlar[alan[1]] = new List<KeyValuePair<string, string>[]>();
                    veri.Kodlar[alan[1]].Add(alan.Skip(2).Select(a => new KeyValuePair<string, string>(
                        a.Substring(0, a.IndexOf('=')), a.Substring(a.IndexOf('=') + 1))).ToArray());
                }
                else if (alan[0] == "damarizi" && alan.Length == 4)
                    veri.DamarIzleri.Add(new[] { alan[1], alan[2], alan[3] });
                else if (alan[0] == "sys" && alan.Length == 2)
                    veri.SysTakipNolari.Add(alan[1]);
                else if (alan[0] == "takip" && alan.Length == 4)
                    veri.Takipler.Add(new[] { alan[1], alan[2], alan[3] });
                else
                    throw new FormatException(dosya + ": okunamayan satır: " + ham);
            }
            return veri;
        }
    }
}
