/*
 * Loads data from SQL Server through SqlDataAdapter. The constructor immediately runs one query on
 * the hospital connection and copies the first Tesis row into _tesis_. Fill opens a closed
 * connection for each call and closes it again, so no connection stays open between queries.
 * dispose releases both connection objects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using RenlaNo.Properties;

namespace RenlaNo
{
    /// <summary>
    /// Runs SQL on the hospital database and on the SKRS database. The facility record is read once,
    /// when the object is created.
    /// </summary>
    public class SQLISLEM
    {
        public Tesis _tesis_ = new Tesis();
        private SqlConnection baglanti;
        private SqlConnection skrsBaglanti;

        public SQLISLEM()
        {
            baglanti = new SqlConnection(Settings.Default.HastaneBaglanti);
            // Only the first row is used. With an empty table every field of _tesis_ keeps its
            // empty string, and a failing query throws out of the constructor.
            DataTable dt = QuerySelect("select tesisAdi, tesisKodu, saglikNetKullanici, saglikNetsifre from Tesis");
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                _tesis_.tesisAdi = row["tesisAdi"].ToString();
                _tesis_.tesisKodu = row["tesisKodu"].ToString();
                _tesis_.saglikNetKullanici = row["saglikNetKullanici"].ToString();
                _tesis_.saglikNetsifre = row["saglikNetsifre"].ToString();
            }
        }

        public DataTable QuerySelect(string sql)
        {
            DataSet ds = Doldur(baglanti, sql);
            // A statement that returns no result set, such as an UPDATE, gives an empty DataTable
            // rather than null.
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        public DataSet QuerySelectDS(string sql)
        {
            return Doldur(baglanti, sql);
        }

        public DataTable QuerySelectSKRS(string sql)
        {
            // The SKRS connection is created on the first SKRS query, so the SKRSBaglanti setting
            // is read only then.
            if (skrsBaglanti == null)
                skrsBaglanti = new SqlConnection(Settings.Default.SKRSBaglanti);
            DataSet ds = Doldur(skrsBaglanti, sql);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        private DataSet Doldur(SqlConnection con, string sql)
        {
            DataSet ds = new DataSet();
            using (SqlDataAdapter da = new SqlDataAdapter(sql, con))
            {
                da.Fill(ds);
            }
            return ds;
        }

        public void dispose()
        {
            baglanti.Dispose();
            if (skrsBaglanti != null)
                skrsBaglanti.Dispose();
        }
    }

    public class Tesis
    {
        public string tesisAdi = "";
        public string tesisKodu = "";
        public string saglikNetKullanici = "";
        public string saglikNetsifre = "";
    }
}
