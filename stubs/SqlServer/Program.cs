// Stands in for SQL Server: SqlServer.exe <port> <data folder> [<database>=<script.sql> ...]
// Runs the scripts (batches split at GO lines) on databases whose file is new, then listens on
// 127.0.0.1:<port>, one thread per connection.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Kullanım: SqlServer.exe <port> <veri klasörü> [<veritabanı>=<betik.sql> ...]");
                return 2;
            }
            int port = int.Parse(args[0]);
            Veritabani.Klasor = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(Veritabani.Klasor);

            var betikler = args.Skip(2).Select(a => a.Split(new[] { '=' }, 2)).ToList();
            var yanlis = betikler.FirstOrDefault(b => b.Length < 2 || !File.Exists(b[1]));
            if (yanlis != null)
            {
                Console.Error.WriteLine("Betik bulunamadı: " + string.Join("=", yanlis));
                return 2;
            }
            var yeniler = betikler.Select(b => b[0]).Distinct(StringComparer.OrdinalIgnoreCase)
                .Where(v => !File.Exists(Veritabani.Dosya(v))).ToList();
            foreach (var b in betikler)
            {
                if (!yeniler.Contains(b[0], StringComparer.OrdinalIgnoreCase))
                {
                    Console.WriteLine(b[0] + ".db zaten var, " + b[1] + " çalıştırılmadı");
                    continue;
                }
                if (!Betik(b[0], b[1]))
                {
                    Veritabani.HepsiniKapat();
                    foreach (var v in yeniler) File.Delete(Veritabani.Dosya(v));
                    return 1;
                }
            }

            var dinleyici = new TcpListener(IPAddress.Loopback, port);
            dinleyici.Start();
            Console.WriteLine("SqlServer dinliyor: " + port);
            while (true)
            {
                var istemci = dinleyici.AcceptTcpClient();
                new Thread(new TdsBaglanti(istemci).Calis) { IsBackground = true }.Start();
            }
        }

        static bool Betik(string veritabani, string dosya)
        {
            Oturum oturum;
            try { oturum = new Oturum(Veritabani.Ac(veritabani)); }
            catch (SqlHatasi h) { Console.Error.WriteLine(h.Message); return false; }
            // GO counts only when it stands alone on a line, so a repeat count such as GO 5, which
            // sqlcmd accepts, does not split the batch here.
            var parcalar = Regex.Split(File.ReadAllText(dosya), @"^[ \t]*go[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            foreach (var parca in parcalar)
            {
                var hata = oturum.Calistir(parca).FirstOrDefault(s => s.HataNo != 0);
                if (hata != null)
                {
                    Console.Error.WriteLine(dosya + ": Msg " + hata.HataNo + ": " + hata.Mesaj + Environment.NewLine + parca.Trim());
                    return false;
                }
            }
            return true;
        }
    }
}
