/*
 * Provides the fixture that xUnit creates once for the "Sunucular" collection and disposes after
 * that collection's last test, with parallel test runs turned off for the whole assembly. The
 * constructor copies this assembly's settings into the library, makes a fresh temp data folder and
 * starts two executables under mono, one on 11433 given the SQL scripts and one on 18080 given the
 * services file. Each start waits for the first line of output before returning. Dispose kills
 * both processes and deletes the folder. MesajKutusu lets a test run code that opens message boxes
 * by closing them as they appear.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenlaNo.Tests
{
    /// <summary>
    /// Starts the SQL Server and services stand-ins from stubs/ on the ports that App.config names,
    /// with the schema and the seed data loaded.
    /// </summary>
    public class Sunucular : IDisposable
    {
        /// <summary>
        /// Repository root, found by walking up from the test output folder; every script and data
        /// path is resolved against it.
        /// </summary>
        public static readonly string Kok = KokuBul(AppDomain.CurrentDomain.BaseDirectory);
        private readonly Process sqlServer;
        private readonly Process servisler;
        /// <summary>
        /// A GUID in "N" form gives each run its own folder, which Dispose deletes recursively.
        /// </summary>
        private readonly string veriKlasoru = Path.Combine(Path.GetTempPath(), "renlano-" + Guid.NewGuid().ToString("N"));

        public Sunucular()
        {
            // Under Mono the settings provider reads the test host's config, not this assembly's, so
            // the values that RenlaNo.Tests.dll.config gives are set on the library's settings here.
            XmlDocument ayarlar = new XmlDocument();
            ayarlar.Load(typeof(Sunucular).Assembly.Location + ".config");
            // Reaches Settings.Default in the assembly that holds SQLISLEM by reflection, then
            // copies each setting element's name and text into it.
            SettingsBase varsayilan = (SettingsBase)typeof(SQLISLEM).Assembly.GetType("RenlaNo.Properties.Settings").GetProperty("Default").GetValue(null);
            foreach (XmlElement ayar in ayarlar.SelectNodes("//RenlaNo.Properties.Settings/setting"))
                varsayilan[ayar.GetAttribute("name")] = ayar.InnerText;
            Directory.CreateDirectory(veriKlasoru);
            // The arguments are the port, the quoted data folder, then quoted database=path pairs,
            // with the src schema scripts listed ahead of the tests seed scripts.
            sqlServer = Baslat("SqlServer.exe", "11433 \"" + veriKlasoru + "\""
                + Betik("Hastane", "src/RenlaNo/Veritabani/Hastane.sql") + Betik("SKRS", "src/RenlaNo/Veritabani/SKRS.sql")
                + Betik("Hastane", "tests/RenlaNo.Tests/Veri/Hastane.sql") + Betik("SKRS", "tests/RenlaNo.Tests/Veri/SKRS.sql"));
            servisler = Baslat("Servisler.exe", "18080 \"" + Path.Combine(Kok, "tests/RenlaNo.Tests/Veri/servisler.txt") + "\"");
        }

        private static string Betik(string veritabani, string yol)
        {
            // For example, Betik("SKRS", "src/RenlaNo/Veritabani/SKRS.sql") gives a leading space
            // followed by "SKRS=<root>/src/RenlaNo/Veritabani/SKRS.sql" in quotes.
            return " \"" + veritabani + "=" + Path.Combine(Kok, yol) + "\"";
        }

        private static Process Baslat(string exe, string argumanlar)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + argumanlar);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            Process p = Process.Start(psi);
            // Stderr is read asynchronously before blocking on stdout, so a full error pipe cannot
            // stall the child. If stdout closes before any line (null), the collected error text
            // goes into the exception.
            var hatalar = p.StandardError.ReadToEndAsync();
            if (p.StandardOutput.ReadLine() == null)
                throw new InvalidOperationException(exe + ": " + hatalar.Result);
            // Keeps draining stdout after the first line, so later output cannot fill the pipe and
            // block the process.
            p.StandardOutput.ReadToEndAsync();
            return p;
        }

        private static string KokuBul(string klasor)
        {
            // TrimEnd drops a trailing separator so GetDirectoryName returns the parent. If no
            // ancestor holds RenlaNo.sln, the climb reaches null and Path.Combine throws.
            while (!File.Exists(Path.Combine(klasor, "RenlaNo.sln")))
                klasor = Path.GetDirectoryName(klasor.TrimEnd(Path.DirectorySeparatorChar));
            return klasor;
        }

        public void Dispose()
        {
            // WaitForExit makes sure both processes have ended before their data folder is
            // deleted.
            foreach (Process p in new[] { servisler, sqlServer })
            {
                p.Kill();
                p.WaitForExit();
            }
            Directory.Delete(veriKlasoru, true);
        }
    }

    [CollectionDefinition("Sunucular")]
    public class SunucularKoleksiyonu : ICollectionFixture<Sunucular>
    {
    }

    /// <summary>
    /// Runs a call that shows message boxes, closing each one and keeping its text.
    /// </summary>
    public static class MesajKutusu
    {
        /// <summary>
        /// A WinForms Timer ticks on the thread that pumps messages, so its ticks keep firing
        /// inside the modal loop of a shown message box. Every 50 ms it matches message box forms
        /// by type name, reads their text from a non-public field, and closes them. Texts are kept
        /// in the order the boxes were closed. ToList copies the matches first because closing a
        /// form changes OpenForms. The finally block stops the timer even when islem throws.
        /// </summary>
        public static List<string> Kapat(Action islem)
        {
            List<string> metinler = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    FieldInfo metin = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    metinler.Add((string)metin.GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                islem();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return metinler;
        }
    }
}
