// Stands in for SQL Server: the TDS 7.4 side of one client connection (PRELOGIN without encryption,
// LOGIN7, SQL batches, attention).
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServer
{
    class TdsBaglanti
    {
        readonly TcpClient istemci;
        Stream ag;
        int paketBoyu = 4096;
        Oturum oturum;

        public TdsBaglanti(TcpClient istemci) { this.istemci = istemci; }

        public void Calis()
        {
            try
            {
                using (istemci)
                {
                    ag = istemci.GetStream();
                    byte tur;
                    byte[] ileti;
                    while ((ileti = Oku(out tur)) != null)
                    {
                        // An RPC request or any other unlisted message type gets error 50000 here
                        // once logged in, where SQL Server would run the RPC.
                        if (tur == 0x12) Gonder(OnGiris());
                        else if (tur == 0x10) Giris(ileti);
                        else if (tur == 0x01 && oturum != null) Gonder(Toplu(ileti));
                        else if (tur == 0x06) Gonder(new Yazici().Bitir(0x20));
                        else if (oturum != null) Gonder(new Yazici().Bitir(2, "Only SQL batches are supported."));
                        else return;
                    }
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is SocketException)) Console.Error.WriteLine(e);
            }
        }

        // One message: packets up to the one whose status has EOM.
        byte[] Oku(out byte tur)
        {
            var ms = new MemoryStream();
            var bas = new byte[8];
            tur = 0;
            while (true)
            {
                if (!Doldur(bas)) return null;
                tur = bas[0];
                var govde = new byte[(bas[2] << 8 | bas[3]) - 8];
                if (!Doldur(govde)) return null;
                ms.Write(govde, 0, govde.Length);
                if ((bas[1] & 1) != 0) return ms.ToArray();
            }
        }

        bool Doldur(byte[] b)
        {
            for (int i = 0, n; i < b.Length; i += n)
                if ((n = ag.Read(b, i, b.Length - i)) <= 0) return false;
            return true;
        }

        void Gonder(byte[] veri)
        {
            byte no = 1;
            int i = 0;
            do
            {
                int n = Math.Min(paketBoyu - 8, veri.Length - i);
                var p = new byte[n + 8];
                p[0] = 4;
                p[1] = (byte)(i + n >= veri.Length ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8);
                p[3] = (byte)(n + 8);
                p[5] = 51;
                p[6] = no++;
                Buffer.BlockCopy(veri, i, p, 8, n);
                ag.Write(p, 0, p.Length);
                i += n;
            } while (i < veri.Length);
        }

        /// <summary>
        /// The reply always says encryption is not supported, so the login is never wrapped in TLS,
        /// whereas SQL Server can offer or require encryption.
        /// </summary>
        static byte[] OnGiris()
        {
            return new byte[]
            {
                0, 0, 26, 0, 6,   // VERSION
                1, 0, 32, 0, 1,   // ENCRYPTION
                2, 0, 33, 0, 1,   // INSTOPT
                3, 0, 34, 0, 4,   // THREADID
                4, 0, 38, 0, 1,   // MARS
                0xFF,
                15, 0, 0x07, 0xD0, 0, 0,
                2,                // ENCRYPT_NOT_SUP
                0,
                0, 0, 0, 0,
                0,
            };
        }

        /// <summary>
        /// Only the packet size and database name are read from LOGIN7, and the user name and
        /// password are never checked, unlike SQL Server, which rejects a login it cannot
        /// authenticate.
        /// </summary>
        void Giris(byte[] m)
        {
            int boy = BitConverter.ToInt32(m, 8);
            if (boy < 512 || boy > 32767) boy = 4096;
            string vt = Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 68), 2 * BitConverter.ToUInt16(m, 70));
            if (vt == "") vt = "master";
            var y = new Yazici();
            try
            {
                oturum = new Oturum(Veritabani.Ac(vt));
            }
            catch (SqlHatasi h)
            {
                y.Hata(h.No, h.Message, 11);
                Gonder(y.Bitir(2));
                return;
            }
            y.EnvChange(1, vt, "master");
            y.Harmanlama();
            y.LoginAck();
            y.EnvChange(4, boy.ToString(), paketBoyu.ToString());
            y.Done(0, 0, -1);
            Gonder(y.Bitir());
            paketBoyu = boy;
        }

        byte[] Toplu(byte[] m)
        {
            int bas = BitConverter.ToInt32(m, 0); // ALL_HEADERS
            if (bas < 4 || bas > m.Length) bas = 0;
            var y = new Yazici();
            foreach (var s in oturum.Calistir(Encoding.Unicode.GetString(m, bas, m.Length - bas)))
                y.Yaz(s);
            return y.Bitir();
        }
    }

    // The tokens of one reply. Every DONE is written with DONE_MORE; Bitir clears it on the last one.
    class Yazici
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        readonly MemoryStream ms = new MemoryStream();
        readonly BinaryWriter w;
        int sonDone = -1;

        public Yazici() { w = new BinaryWriter(ms); }

        void BVarchar(string s)
        {
            if (s.Length > 255) s = s.Substring(0, 255);
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        public void EnvChange(byte tur, string yeni, string eski)
        {
            w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * yeni.Length + 2 * eski.Length)); w.Write(tur);
            BVarchar(yeni);
            BVarchar(eski);
        }

        public void Harmanlama()
        {
            w.Write(new byte[] { 0xE3, 8, 0, 7, 5 }); w.Write(Collation); w.Write((byte)0);
        }

        public void LoginAck()
        {
            const string ad = "Microsoft SQL Server";
            w.Write((byte)0xAD); w.Write((ushort)(10 + 2 * ad.Length)); w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
            BVarchar(ad);
            w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void Done(int durum, int komut, long sayi)
        {
            w.Write((byte)0xFD);
            sonDone = (int)ms.Position;
            w.Write((ushort)(durum | 1 | (sayi >= 0 ? 0x10 : 0))); w.Write((ushort)komut); w.Write(Math.Max(sayi, 0));
        }

        public void Hata(int no, string mesaj, byte sinif)
        {
            const string sunucu = "SqlServer";
            w.Write((byte)0xAA); w.Write((ushort)(14 + 2 * mesaj.Length + 2 * sunucu.Length));
            w.Write(no); w.Write((byte)1); w.Write(sinif);
            w.Write((ushort)mesaj.Length); w.Write(Encoding.Unicode.GetBytes(mesaj));
            BVarchar(sunucu);
            BVarchar("");
            w.Write(1);
        }

        // A column is INT (INT8 past int's range) when it has values and every one is an integer,
        // otherwise NVARCHAR(MAX).
        public void Yaz(Sonuc s)
        {
            if (s.HataNo != 0) { Hata(s.HataNo, s.Mesaj, 16); Done(2, 0, -1); return; }
            if (s.Adlar == null) { Done(0, 0, s.Sayi); return; }
            int n = s.Adlar.Length;
            var boy = new int[n];
            // Column types come from the returned values, not from the table's declared types, so
            // a column SQL Server would report as DATETIME or DECIMAL reaches the client as
            // NVARCHAR(MAX) or INT.
            for (int i = 0; i < n; i++)
            {
                bool hepsi = true, dolu = false, buyuk = false;
                foreach (var r in s.Satirlar)
                {
                    if (r[i] is long) { dolu = true; buyuk |= (long)r[i] < int.MinValue || (long)r[i] > int.MaxValue; }
                    else if (r[i] != null) hepsi = false;
                }
                boy[i] = hepsi && dolu ? (buyuk ? 8 : 4) : 0;
            }
            w.Write((byte)0x81); w.Write((ushort)n);
            for (int i = 0; i < n; i++)
            {
                w.Write(0); w.Write((ushort)1);
                if (boy[i] > 0) { w.Write((byte)0x26); w.Write((byte)boy[i]); }
                else { w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); }
                BVarchar(s.Adlar[i]);
            }
            foreach (var r in s.Satirlar)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < n; i++)
                {
                    if (boy[i] > 0 && r[i] == null) w.Write((byte)0);
                    else if (boy[i] == 8) { w.Write((byte)8); w.Write((long)r[i]); }
                    else if (boy[i] == 4) { w.Write((byte)4); w.Write((int)(long)r[i]); }
                    else if (r[i] == null) w.Write(ulong.MaxValue);
                    else
                    {
                        var b = Encoding.Unicode.GetBytes(Oturum.Metin(r[i]));
                        w.Write((ulong)b.Length);
                        if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                        w.Write(0);
                    }
                }
            }
            Done(0, 0xC1, s.Satirlar.Count);
        }

        public byte[] Bitir(int durum = 0, string hata = null)
        {
            if (hata != null) Hata(50000, hata, 16);
            if (sonDone < 0) Done(durum, 0, -1);
            var b = ms.ToArray();
            b[sonDone] &= 0xFE;
            return b;
        }
    }
}
