// Stands in for SQL Server: one database is one SQLite file <folder>/<database>.db. Stored procedures
// are kept in its table __yordamlar; sysobjects and syscolumns are views over SQLite's own catalog.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServer
{
    class Veritabani
    {
        public static string Klasor;
        static readonly Dictionary<string, Veritabani> acik = new Dictionary<string, Veritabani>(StringComparer.OrdinalIgnoreCase);
        public readonly SqliteConnection Baglanti;

        static Veritabani()
        {
            SqliteFunction.RegisterFunction(typeof(Concat));
            SqliteFunction.RegisterFunction(typeof(GetDate));
        }

        public static string Dosya(string ad)
        {
            return Path.Combine(Klasor, ad + ".db");
        }

        public static Veritabani Ac(string ad)
        {
            if (ad.Length == 0 || ad.StartsWith(".") || ad.Any(c => !char.IsLetterOrDigit(c) && "_-. ".IndexOf(c) < 0))
                throw new SqlHatasi(4060, "Cannot open database \"" + ad + "\" requested by the login. The login failed.");
            lock (acik)
            {
                Veritabani v;
                // A name that passes the check but has no file gets a new empty database, since
                // SQLite creates the file when the connection opens, whereas SQL Server would fail
                // the login with 4060.
                if (!acik.TryGetValue(ad, out v))
                    acik[ad] = v = new Veritabani(ad);
                return v;
            }
        }

        public static void HepsiniKapat()
        {
            lock (acik)
            {
                foreach (var v in acik.Values)
                    v.Baglanti.Dispose();
                acik.Clear();
            }
        }

        Veritabani(string ad)
        {
            Baglanti = new SqliteConnection("Data Source=" + Dosya(ad));
            Baglanti.Open();
            Calistir("create table if not exists __yordamlar (ad text primary key collate nocase, metin text)");
            Calistir("create temp view sysobjects as"
                + " select name collate nocase as name, rowid as id, case type when 'view' then 'V' else 'U' end as xtype,"
                + " case type when 'view' then 'V' else 'U' end as type from main.sqlite_master"
                + " where type in ('table', 'view') and name not like 'sqlite%' and substr(name, 1, 2) <> '__'"
                + " union all select ad, 1000000 + rowid, 'P', 'P' from main.__yordamlar");
            Calistir("create temp view syscolumns as select p.name collate nocase as name, o.id as id, p.cid + 1 as colid"
                + " from sysobjects o join pragma_table_info(o.name) p where o.xtype <> 'P'");
        }

        void Calistir(string sql, params object[] degerler)
        {
            using (var k = Komut(sql, degerler))
                k.ExecuteNonQuery();
        }

        SqliteCommand Komut(string sql, object[] degerler)
        {
            var k = new SqliteCommand(sql, Baglanti);
            for (int i = 0; i < degerler.Length; i++)
                k.Parameters.AddWithValue("@p" + i, degerler[i]);
            return k;
        }

        public string Yordam(string ad)
        {
            using (var k = Komut("select metin from __yordamlar where ad = @p0", new object[] { ad }))
                return k.ExecuteScalar() as string;
        }

        public void YordamKaydet(string ad, string metin, bool degistir)
        {
            if (!degistir && Yordam(ad) != null)
                throw new SqlHatasi(2714, "There is already an object named '" + ad + "' in the database.");
            Calistir("insert or replace into __yordamlar (ad, metin) values (@p0, @p1)", ad, metin);
        }

        public bool YordamSil(string ad)
        {
            using (var k = Komut("delete from __yordamlar where ad = @p0", new object[] { ad }))
                return k.ExecuteNonQuery() > 0;
        }
    }

    // T-SQL's concat: NULL counts as an empty string, numbers are written out.
    [SqliteFunction(Name = "concat", Arguments = -1, FuncType = FunctionType.Scalar)]
    class Concat : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return string.Concat(args.Select(a => a is DBNull ? "" : Oturum.Metin(a)));
        }
    }

    [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
    class GetDate : SqliteFunction
    {
        /// <summary>
        /// Returns text in an invariant format, not a datetime value as SQL Server's GETDATE does.
        /// </summary>
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }
    }
}
