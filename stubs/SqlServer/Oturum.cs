// Stands in for SQL Server: runs the T-SQL batches of one session, statement by statement, translating
// each into SQLite. Variables and procedure parameters are put into the SQL as literals.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    class SqlHatasi : Exception
    {
        public readonly int No;
        public readonly bool Devam; // true: only the statement fails, the batch goes on
        public SqlHatasi(int no, string mesaj, bool devam = false) : base(mesaj) { No = no; Devam = devam; }
    }

    // What one statement sends back: a result set, a row count (-1: none) or an error.
    class Sonuc
    {
        public string[] Adlar; public List<object[]> Satirlar;
        public long Sayi = -1;
        public int HataNo; public string Mesaj;
    }

    class Degisken { public string Tip; public object Deger; }

    class Oturum
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly Dictionary<string, string> Fonksiyonlar = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "isnull", "ifnull" }, { "len", "length" }, { "substring", "substr" },
        };

        readonly Veritabani vt;
        Dictionary<string, Degisken> degiskenler = Yeni();
        List<Sonuc> sonuclar;
        long satirSayisi;
        int hata;

        public Oturum(Veritabani vt) { this.vt = vt; }

        static Dictionary<string, Degisken> Yeni() { return new Dictionary<string, Degisken>(StringComparer.OrdinalIgnoreCase); }

        public List<Sonuc> Calistir(string metin)
        {
            sonuclar = new List<Sonuc>();
            // Every session on the same Veritabani takes this lock, so batches run one at a time,
            // where SQL Server runs sessions side by side.
            lock (vt)
            {
                try { Toplu(metin); }
                catch (SqlHatasi h) { HataEkle(h); }
                catch (ArgumentOutOfRangeException) { HataEkle(new SqlHatasi(102, "Incorrect syntax near the end of the batch.")); }
                catch (Exception e) { HataEkle(new SqlHatasi(50000, e.Message)); }
            }
            return sonuclar;
        }

        void HataEkle(SqlHatasi h)
        {
            sonuclar.Add(new Sonuc { HataNo = h.No, Mesaj = h.Message });
            hata = h.No;
        }

        // A batch: checked as a whole first (undeclared variables), then run in its own variable scope.
        void Toplu(string metin)
        {
            var t = Parca.Parcala(metin);
            Denetle(t);
            var eski = degiskenler;
            degiskenler = Yeni();
            try { Blok(t, 0, t.Count); }
            finally { degiskenler = eski; }
        }

        void Blok(List<Parca> t, int a, int b)
        {
            for (int i = a; i < b; )
            {
                if (t[i].P(";")) { i++; continue; }
                int j = Bolum.Son(t, i, b);
                try { Komut(t, i, j); hata = 0; }
                catch (SqlHatasi h) when (h.Devam) { HataEkle(h); }
                i = j;
            }
        }

        // SQL Server compiles the whole batch first: a variable that is never declared fails it before
        // any statement runs (declarations are "declare @x", "declare ..., @y" and procedure parameters).
        static void Denetle(List<Parca> t)
        {
            var tanimli = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string durum = "";
            int derinlik = 0;
            for (int i = 0; i < t.Count; i++)
            {
                var p = t[i];
                if (p.P("(")) derinlik++;
                else if (p.P(")")) derinlik--;
                else if (derinlik == 0 && p.Is("create", "alter") && i + 1 < t.Count && t[i + 1].Is("proc", "procedure")) durum = "baslik";
                else if (derinlik == 0 && durum == "baslik" && p.Is("as")) durum = "";
                else if (derinlik == 0 && durum != "baslik" && p.Is(Bolum.Baslar)) durum = p.T.ToLowerInvariant();
                if (p.K != 'v' || p.T.StartsWith("@@")) continue;
                if (durum == "baslik" || durum == "declare" && derinlik == 0 && (t[i - 1].Is("declare") || t[i - 1].P(",")))
                    tanimli.Add(p.T);
                else if (durum.StartsWith("exec") && i + 1 < t.Count && t[i + 1].P("=")) { }
                else if (!tanimli.Contains(p.T))
                    throw DegiskenYok(p.T);
            }
        }

        static SqlHatasi DegiskenYok(string ad) { return new SqlHatasi(137, "Must declare the scalar variable \"" + ad + "\"."); }

        void Komut(List<Parca> t, int a, int b)
        {
            var p = t[a];
            // begin tran fails with error 102 here instead of opening a transaction as SQL Server
            // does; commit and rollback fail the same way in the default case below.
            if (b - a < 2 || p.Is("begin") && t[a + 1].Is("tran", "transaction"))
                throw new SqlHatasi(102, "Incorrect syntax near '" + p.T + "'.");
            switch (p.K == 'w' ? p.T.ToLowerInvariant() : "")
            {
                case "select": Secim(t, a, b); break;
                case "insert": case "update": case "delete": case "truncate": Degisim(t, a, b); break;
                case "create": case "alter": case "drop": Tanim(t, a, b); break;
                case "exec": case "execute": Yurutme(t, a, b); break;
                case "if": Eger(t, a, b); break;
                case "begin": Blok(t, a + 1, b - 1); break;
                case "declare": Bildir(t, a, b); break;
                case "set": Ata(t, a, b); break;
                default: throw new SqlHatasi(102, "Incorrect syntax near '" + p.T + "'.");
            }
        }

        void Secim(List<Parca> t, int a, int b)
        {
            int i = a + 1;
            string bas = "select ", limit = "";
            if (i < b && t[i].Is("distinct")) { bas += "distinct "; i++; }
            if (i + 1 < b && t[i].Is("top"))
            {
                int son = t[i + 1].P("(") ? Bolum.Kapanis(t, i + 1) + 1 : i + 2;
                limit = " limit " + Cevir(t, i + 1, son);
                i = son;
            }
            var s = Sorgu(bas + Cevir(t, i, b) + limit);
            sonuclar.Add(s);
            satirSayisi = s.Satirlar.Count;
        }

        void Degisim(List<Parca> t, int a, int b)
        {
            string sql;
            // truncate becomes delete from, which leaves SQLite's AUTOINCREMENT counter where it
            // was, where SQL Server's truncate resets the identity to its seed.
            if (t[a].Is("truncate")) sql = "delete from " + Cevir(t, a + 2, b);
            else if (t[a].Is("insert") && !t[a + 1].Is("into")) sql = "insert into " + Cevir(t, a + 1, b);
            else if (t[a].Is("delete") && !t[a + 1].Is("from")) sql = "delete from " + Cevir(t, a + 1, b);
            else sql = Cevir(t, a, b);
            long n = Yurut(sql);
            sonuclar.Add(new Sonuc { Sayi = n });
            satirSayisi = n;
        }

        // create / alter / drop of tables, procedures, views and indexes.
        void Tanim(List<Parca> t, int a, int b)
        {
            var nesne = t[a + 1];
            int adSonu = Bolum.AdSonu(t, a + 2);
            string ad = t[adSonu - 1].Ad;
            if (nesne.Is("proc", "procedure"))
            {
                if (t[a].Is("drop"))
                {
                    if (!vt.YordamSil(ad))
                        throw new SqlHatasi(3701, "Cannot drop the procedure '" + ad + "', because it does not exist or you do not have permission.");
                }
                else
                    vt.YordamKaydet(ad, Parca.Yaz(t, a, b), t[a].Is("alter"));
            }
            else if (nesne.Is("table") && t[a].Is("create"))
            {
                int ac = adSonu, kp = Bolum.Kapanis(t, ac);
                var kolonlar = Bolum.Virgul(t, ac + 1, kp).Select(r => Kolon(t, r[0], r[1]));
                Yurut("create table " + Cevir(t, a + 2, ac) + " (" + string.Join(", ", kolonlar) + ")");
            }
            else if (nesne.Is("table") && t[a].Is("alter") && adSonu < b && t[adSonu].Is("add"))
            {
                int i = adSonu + 1;
                if (i < b && t[i].Is("column")) i++;
                foreach (var r in Bolum.Virgul(t, i, b))
                    Yurut("alter table " + Cevir(t, a + 2, adSonu) + " add column " + Kolon(t, r[0], r[1]));
            }
            else
                Yurut(Cevir(t, a, b));
            sonuclar.Add(new Sonuc());
            satirSayisi = 0;
        }

        // A column of create table / alter table add: its type in SQLite's terms, identity as AUTOINCREMENT,
        // text compared without case as under SQL Server's default collation.
        string Kolon(List<Parca> t, int a, int b)
        {
            if (t[a].Is("constraint", "primary", "unique", "foreign", "check"))
                return Cevir(t, a, b);
            string tip;
            int i;
            if (!Tip(t, a + 1, b, out tip, out i)) { tip = ""; i = a + 1; }
            var geri = new List<Parca>();
            bool kimlik = false;
            for (; i < b; i++)
            {
                if (t[i].Is("identity")) { kimlik = true; if (i + 1 < b && t[i + 1].P("(")) i = Bolum.Kapanis(t, i + 1); }
                else geri.Add(t[i]);
            }
            if (kimlik)
            {
                // The seed and increment of identity(s, i) were skipped, so numbering starts at 1
                // and steps by 1; the column is also made the primary key, which SQL Server's
                // identity does not imply.
                tip = "INTEGER PRIMARY KEY AUTOINCREMENT";
                int k = geri.FindIndex(p => p.Is("primary"));
                if (k >= 0) geri.RemoveRange(k, 2);
            }
            else if (tip == "TEXT")
                tip += " COLLATE NOCASE";
            return t[a].Sql + " " + tip + " " + Cevir(geri, 0, geri.Count);
        }

        static readonly string[][] Tipler =
        {
            new[] { "INTEGER", "int", "bigint", "smallint", "tinyint", "bit" },
            new[] { "REAL", "decimal", "numeric", "float", "real", "money", "smallmoney" },
            new[] { "BLOB", "varbinary", "binary", "image" },
            new[] { "TEXT", "varchar", "nvarchar", "char", "nchar", "text", "ntext", "sysname", "uniqueidentifier",
                "date", "datetime", "datetime2", "smalldatetime", "time", "xml" },
        };

        // A T-SQL type at t[i] (with its (n), (max) or (p, s)); son is the index after it.
        static bool Tip(List<Parca> t, int i, int b, out string tip, out int son)
        {
            tip = null;
            son = i + 1;
            if (i >= b || t[i].K != 'w') return false;
            var grup = Tipler.FirstOrDefault(g => g.Skip(1).Contains(t[i].Ad.ToLowerInvariant()));
            if (grup == null) return false;
            tip = grup[0];
            if (son < b && t[son].P("(")) son = Bolum.Kapanis(t, son) + 1;
            return true;
        }

        // exec name args (positional or @name = value, defaults filled in) or exec (string expression).
        void Yurutme(List<Parca> t, int a, int b)
        {
            int i = a + 1;
            if (t[i].P("("))
            {
                Toplu(Metin(Tek(Cevir(t, i + 1, Bolum.Kapanis(t, i)))));
                return;
            }
            // The variable of exec @r = name is passed over and never gets the return status,
            // unlike SQL Server.
            if (t[i].K == 'v' && t[i + 1].P("=")) i += 2;
            int adSonu = Bolum.AdSonu(t, i);
            string ad = t[adSonu - 1].Ad;
            string metin = vt.Yordam(ad);
            if (metin == null) throw new SqlHatasi(2812, "Could not find stored procedure '" + ad + "'.");
            var y = Parca.Parcala(metin);
            int bas = Bolum.AdSonu(y, 2), govde = bas;
            while (!y[govde].Is("as"))
                govde = y[govde].P("(") ? Bolum.Kapanis(y, govde) + 1 : govde + 1;
            var parametreler = y[bas].P("(") && Bolum.Kapanis(y, bas) == govde - 1
                ? Bolum.Virgul(y, bas + 1, govde - 1) : Bolum.Virgul(y, bas, govde);

            var sirali = new List<int[]>();
            var adli = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase);
            foreach (var r in Bolum.Virgul(t, adSonu, b))
            {
                // A named argument that matches no parameter is dropped silently, where SQL Server
                // fails with error 8145.
                if (t[r[0]].K == 'v' && r[0] + 1 < r[1] && t[r[0] + 1].P("=")) adli[t[r[0]].T] = new[] { r[0] + 2, r[1] };
                else sirali.Add(r);
            }
            if (sirali.Count > parametreler.Count)
                throw new SqlHatasi(8144, "Procedure or function " + ad + " has too many arguments specified.");

            var kapsam = Yeni();
            for (int k = 0; k < parametreler.Count; k++)
            {
                int pa = parametreler[k][0], pb = parametreler[k][1];
                string pad = y[pa].T, tip;
                int ti;
                Tip(y, pa + 1, pb, out tip, out ti);
                int[] arg;
                object deger;
                if (k < sirali.Count || adli.TryGetValue(pad, out arg))
                {
                    arg = k < sirali.Count ? sirali[k] : adli[pad];
                    deger = Tek(Cevir(t, arg[0], arg[1]));
                }
                else if (ti < pb && y[ti].P("="))
                {
                    while (y[pb - 1].Is("output", "out", "readonly")) pb--;
                    deger = Tek(Cevir(y, ti + 1, pb));
                }
                else
                    throw new SqlHatasi(201, "Procedure or function '" + ad + "' expects parameter '" + pad + "', which was not supplied.");
                // OUTPUT parameters get only their input value; nothing is written back to the
                // caller's variables after the body, as SQL Server would do.
                kapsam[pad] = new Degisken { Tip = tip, Deger = Donustur(deger, tip) };
            }
            var eski = degiskenler;
            degiskenler = kapsam;
            try { Blok(y, govde + 1, y.Count); }
            finally { degiskenler = eski; }
        }

        void Eger(List<Parca> t, int a, int b)
        {
            int j = Bolum.Tara(t, a + 1, b, null);
            bool dogru = Convert.ToInt64(Tek("case when " + Cevir(t, a + 1, j) + " then 1 else 0 end")) == 1;
            int g = Bolum.Son(t, j, b);
            satirSayisi = 0;
            if (dogru) Komut(t, j, g);
            else if (g < b && t[g].Is("else")) Komut(t, g + 1, b);
        }

        void Bildir(List<Parca> t, int a, int b)
        {
            foreach (var r in Bolum.Virgul(t, a + 1, b))
            {
                int x = r[0], i;
                if (t[x + 1].Is("as")) x++;
                string tip;
                if (!Tip(t, x + 1, r[1], out tip, out i))
                    throw new SqlHatasi(2715, "Column, parameter, or variable: Cannot find data type " + t[x + 1].T + ".");
                object deger = i < r[1] && t[i].P("=") ? Donustur(Tek(Cevir(t, i + 1, r[1])), tip) : null;
                degiskenler[t[r[0]].T] = new Degisken { Tip = tip, Deger = deger };
            }
        }

        void Ata(List<Parca> t, int a, int b)
        {
            if (t[a + 1].K != 'v') return; // set nocount on and other options: nothing to do
            Degisken d;
            if (!degiskenler.TryGetValue(t[a + 1].T, out d)) throw DegiskenYok(t[a + 1].T);
            if (a + 2 >= b || !t[a + 2].P("=")) throw new SqlHatasi(102, "Incorrect syntax near '" + t[a + 1].T + "'.");
            // Unlike SQL Server, where a plain assignment sets @@ROWCOUNT to 1, satirSayisi keeps
            // its earlier value.
            d.Deger = Donustur(Tek(Cevir(t, a + 3, b)), d.Tip);
        }

        static object Donustur(object v, string tip)
        {
            if (v == null) return null;
            try
            {
                // Declared lengths are not kept, so text longer than varchar(n) stays whole where
                // SQL Server cuts it; Convert.ToInt64 rounds 2.7 to 3 and 2.5 to 2, while SQL
                // Server truncates both to 2.
                if (tip == "INTEGER") return v is string ? long.Parse(((string)v).Trim(), Inv) : Convert.ToInt64(v, Inv);
                if (tip == "REAL") return Convert.ToDouble(v, Inv);
                if (tip == "TEXT") return Metin(v);
            }
            catch (FormatException)
            {
                throw new SqlHatasi(245, "Conversion failed when converting the varchar value '" + v + "' to data type " + (tip == "INTEGER" ? "int" : "float") + ".");
            }
            return v;
        }

        object Deger(string ad)
        {
            switch (ad.ToLowerInvariant())
            {
                case "@@rowcount": return satirSayisi;
                case "@@error": return (long)hata;
                // last_insert_rowid() also moves on inserts into tables without an identity
                // column, which leave SQL Server's @@IDENTITY as it was.
                case "@@identity": return Tek("last_insert_rowid()");
            }
            Degisken d;
            if (degiskenler.TryGetValue(ad, out d)) return d.Deger;
            throw DegiskenYok(ad);
        }

        public static string Metin(object v)
        {
            if (v is double) return ((double)v).ToString("R", Inv);
            if (v is byte[]) return "0x" + BitConverter.ToString((byte[])v).Replace("-", "");
            return Convert.ToString(v, Inv);
        }

        static string Literal(object v)
        {
            if (v == null) return "NULL";
            if (v is string) return "'" + ((string)v).Replace("'", "''") + "'";
            if (v is byte[]) return "X'" + Metin(v).Substring(2) + "'";
            return Metin(v);
        }

        // T-SQL tokens to SQLite text: variables as literals, [names], N'..', + beside a string as ||,
        // dbo., with (nolock), clustered, cast(.. as T-SQL type) and a few function names.
        string Cevir(List<Parca> t, int a, int b)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = a; i < b; i++)
            {
                var p = t[i];
                string s = p.Sql;
                string tip;
                int son;
                if (p.K == 'v') s = Literal(Deger(p.T));
                else if (p.Is("dbo") && i + 1 < b && t[i + 1].P(".")) { i++; continue; }
                else if (p.Is("clustered", "nonclustered")) continue;
                else if (p.Is("with") && i + 2 < b && t[i + 1].P("(") && t[i + 2].Is("nolock")) { i = Bolum.Kapanis(t, i + 1); continue; }
                else if (p.K == 'w' && i + 1 < b && t[i + 1].P("(") && Fonksiyonlar.ContainsKey(p.T)) s = Fonksiyonlar[p.T];
                else if (p.P("+") && (Metinmi(t, i - 1, a, b) || Metinmi(t, i + 1, a, b))) s = "||";
                else if (i > a && t[i - 1].Is("as") && Tip(t, i, b, out tip, out son)) { s = tip; i = son - 1; }
                sb.Append(s).Append(' ');
            }
            return sb.ToString();
        }

        bool Metinmi(List<Parca> t, int i, int a, int b)
        {
            return i >= a && i < b && (t[i].K == 's' || t[i].K == 'v' && Deger(t[i].T) is string);
        }

        Sonuc Sorgu(string sql)
        {
            try
            {
                using (var k = new SqliteCommand(sql, vt.Baglanti))
                using (var r = k.ExecuteReader())
                {
                    var s = new Sonuc { Adlar = new string[r.FieldCount], Satirlar = new List<object[]>() };
                    for (int i = 0; i < s.Adlar.Length; i++)
                        s.Adlar[i] = Regex.IsMatch(r.GetName(i), @"^[\p{L}_#][\p{L}\p{N}_#@$]*$") ? r.GetName(i) : "";
                    while (r.Read())
                    {
                        var satir = new object[s.Adlar.Length];
                        for (int i = 0; i < satir.Length; i++)
                            satir[i] = Sade(r.GetValue(i));
                        s.Satirlar.Add(satir);
                    }
                    s.Sayi = s.Satirlar.Count;
                    return s;
                }
            }
            catch (SqliteException e) { throw Hata(e); }
        }

        // Values as long, double, string, byte[] or null.
        static object Sade(object v)
        {
            if (v is DBNull || v is string || v is byte[] || v is long || v is double) return v is DBNull ? null : v;
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
            return v is float || v is decimal ? Convert.ToDouble(v, Inv) : (object)Convert.ToInt64(v, Inv);
        }

        long Yurut(string sql)
        {
            try
            {
                using (var k = new SqliteCommand(sql, vt.Baglanti))
                    return k.ExecuteNonQuery();
            }
            catch (SqliteException e) { throw Hata(e); }
        }

        object Tek(string ifade)
        {
            var s = Sorgu("select " + ifade);
            return s.Satirlar.Count > 0 ? s.Satirlar[0][0] : null;
        }

        // SQLite's messages as SQL Server's errors; a constraint failure ends only its statement.
        static readonly string[][] Hatalar =
        {
            new[] { @"no such table: (?:\w+\.)?(.+)", "208", "Invalid object name '{0}'." },
            new[] { @"no such column: (?:.+\.)?(.+)", "207", "Invalid column name '{0}'." },
            new[] { @"(?:table|view|index) (.+) already exists", "2714", "There is already an object named '{0}' in the database." },
            new[] { @"duplicate column name: (.+)", "2705", "Column names in each table must be unique. Column name '{0}' is specified more than once." },
            new[] { @"(?:UNIQUE|PRIMARY KEY) constraint failed: (.+)", "2627", "Violation of PRIMARY KEY constraint. Cannot insert duplicate key ({0})." },
            new[] { @"NOT NULL constraint failed: (?:.+\.)?(.+)", "515", "Cannot insert the value NULL into column '{0}'; column does not allow nulls. INSERT fails." },
            new[] { @"(.*constraint failed.*)", "547", "The statement conflicted with a constraint: {0}" },
            new[] { @"near ""(.+)"": syntax error", "102", "Incorrect syntax near '{0}'." },
            new[] { @"no such function: (.+)", "195", "'{0}' is not a recognized built-in function name." },
            new[] { @"(.+)", "50000", "{0}" },
        };

        static SqlHatasi Hata(SqliteException e)
        {
            string m = e.Message.Trim();
            m = m.Substring(m.LastIndexOf('\n') + 1).Trim();
            foreach (var h in Hatalar)
            {
                var x = Regex.Match(m, h[0]);
                if (x.Success)
                    return new SqlHatasi(int.Parse(h[1]), string.Format(h[2], x.Groups[1].Value.Trim()), h[1] == "2627" || h[1] == "515" || h[1] == "547");
            }
            return new SqlHatasi(50000, m);
        }
    }
}
