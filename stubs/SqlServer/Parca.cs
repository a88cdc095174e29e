// Stands in for SQL Server: reads T-SQL into tokens and finds where its statements begin and end.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServer
{
    // One token. K: w word or [name], v @variable, s string (T holds its value), n number, p punctuation.
    class Parca
    {
        public readonly char K;
        public readonly string T;
        public Parca(char k, string t) { K = k; T = t; }

        public bool Is(params string[] kelimeler)
        {
            return K == 'w' && kelimeler.Any(k => string.Equals(T, k, StringComparison.OrdinalIgnoreCase));
        }

        public bool P(string s) { return K == 'p' && T == s; }

        public string Ad { get { return K == 'w' && T[0] == '[' ? T.Substring(1, T.Length - 2) : T; } }

        public string Sql
        {
            get
            {
                if (K == 's') return "'" + T.Replace("'", "''") + "'";
                if (K == 'w' && T[0] == '[') return "\"" + Ad.Replace("\"", "\"\"") + "\"";
                return T;
            }
        }

        // Tokens back into T-SQL text.
        public static string Yaz(List<Parca> t, int a, int b)
        {
            // Comments and the original spacing are lost, so the text stored for a procedure
            // differs from the source that SQL Server would keep.
            return string.Join(" ", t.Skip(a).Take(b - a).Select(p => p.K == 's' ? p.Sql : p.T));
        }

        public static List<Parca> Parcala(string s)
        {
            var l = new List<Parca>();
            int i = 0;
            Func<int, char> at = k => k < s.Length ? s[k] : '\0';
            while (i < s.Length)
            {
                char c = s[i];
                int j = i + 1;
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && at(i + 1) == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    continue;
                }
                if (c == '/' && at(i + 1) == '*')
                {
                    int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? s.Length : e + 2;
                    continue;
                }
                if (c == '\'' || (c == 'N' || c == 'n') && at(i + 1) == '\'')
                {
                    if (c != '\'') i++;
                    var sb = new StringBuilder();
                    for (i++; ; i++)
                    {
                        if (i >= s.Length) throw new SqlHatasi(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == '\'' && at(i + 1) == '\'') { sb.Append('\''); i++; }
                        else if (s[i] == '\'') break;
                        else sb.Append(s[i]);
                    }
                    l.Add(new Parca('s', sb.ToString()));
                    i++;
                    continue;
                }
                if (c == '[' || c == '"')
                {
                    // The first closing bracket ends the name: SQL Server reads ]] inside brackets
                    // as one ], while here the name is cut there.
                    j = s.IndexOf(c == '[' ? ']' : '"', i + 1);
                    if (j < 0) throw new SqlHatasi(105, "Unclosed quotation mark after the character string '" + s.Substring(i) + "'.");
                    l.Add(new Parca('w', "[" + s.Substring(i + 1, j - i - 1) + "]"));
                    i = j + 1;
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
                {
                    while (j < s.Length && (char.IsLetterOrDigit(s[j]) || "_#@$".IndexOf(s[j]) >= 0)) j++;
                    l.Add(new Parca(c == '@' ? 'v' : 'w', s.Substring(i, j - i)));
                }
                else if (char.IsDigit(c) || c == '.' && char.IsDigit(at(i + 1)))
                {
                    while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '.')) j++;
                    l.Add(new Parca('n', s.Substring(i, j - i)));
                }
                else
                {
                    string iki = s.Substring(i, Math.Min(2, s.Length - i));
                    if (iki == "<>" || iki == "!=" || iki == "<=" || iki == ">=" || iki == "||") j++;
                    l.Add(new Parca('p', s.Substring(i, j - i)));
                }
                i = j;
            }
            return l;
        }
    }

    // Where statements end: at the next statement keyword outside parentheses and case ... end.
    static class Bolum
    {
        public static readonly string[] Baslar =
        {
            "select", "insert", "update", "delete", "truncate", "create", "alter", "drop", "exec", "execute",
            "if", "else", "begin", "end", "declare", "set",
        };

        // The end (exclusive) of the statement that starts at t[i].
        public static int Son(List<Parca> t, int i, int b)
        {
            if (i >= b) throw new SqlHatasi(102, "Incorrect syntax near '" + (i > 0 ? t[i - 1].T : "") + "'.");
            var ilk = t[i];
            if (ilk.Is("create", "alter") && i + 1 < b && t[i + 1].Is("proc", "procedure", "view", "function", "trigger"))
                return b;
            if (ilk.Is("if"))
            {
                int j = Son(t, Tara(t, i + 1, b, null), b);
                return j < b && t[j].Is("else") ? Son(t, j + 1, b) : j;
            }
            if (ilk.Is("begin") && !(i + 1 < b && t[i + 1].Is("tran", "transaction")))
            {
                int j = i + 1;
                while (j < b && !t[j].Is("end"))
                    j = t[j].P(";") ? j + 1 : Son(t, j, b);
                if (j >= b) throw new SqlHatasi(102, "Incorrect syntax near '" + t[b - 1].T + "'.");
                return j + 1;
            }
            return Tara(t, i + 1, b, ilk);
        }

        // From t[j] on, the first statement keyword at the top level. A select after union / all / except /
        // intersect, the first select of an insert without values, the set of update and a delete or update
        // after "on" belong to the statement.
        public static int Tara(List<Parca> t, int j, int b, Parca ilk)
        {
            int derinlik = 0, kase = 0;
            bool values = false, set = false;
            for (; j < b; j++)
            {
                var p = t[j];
                if (p.P("(")) derinlik++;
                else if (p.P(")")) derinlik--;
                else if (derinlik > 0) continue;
                else if (p.P(";")) return j;
                else if (p.Is("case")) kase++;
                else if (p.Is("end") && kase > 0) kase--;
                else if (p.Is("values")) values = true;
                else if (kase == 0 && p.Is(Baslar))
                {
                    if (p.Is("select") && t[j - 1].Is("union", "all", "except", "intersect")) continue;
                    if (p.Is("select") && ilk != null && ilk.Is("insert") && !values) { values = true; continue; }
                    if (p.Is("set") && ilk != null && ilk.Is("update") && !set) { set = true; continue; }
                    if (p.Is("update", "delete") && t[j - 1].Is("on")) continue;
                    return j;
                }
            }
            return b;
        }

        public static int Kapanis(List<Parca> t, int ac)
        {
            int derinlik = 0;
            for (int i = ac; i < t.Count; i++)
            {
                if (t[i].P("(")) derinlik++;
                else if (t[i].P(")") && --derinlik == 0) return i;
            }
            throw new SqlHatasi(102, "Incorrect syntax near '" + t[t.Count - 1].T + "'.");
        }

        // The index after a name such as t, dbo.t or [dbo].[t].
        public static int AdSonu(List<Parca> t, int i)
        {
            if (i >= t.Count || t[i].K != 'w') throw new SqlHatasi(102, "Incorrect syntax near '" + (i < t.Count ? t[i].T : t[i - 1].T) + "'.");
            while (i + 2 < t.Count && t[i + 1].P(".") && t[i + 2].K == 'w') i += 2;
            return i + 1;
        }

        // t[a..b) split at top-level commas, as [start, end) pairs.
        public static List<int[]> Virgul(List<Parca> t, int a, int b)
        {
            var l = new List<int[]>();
            int derinlik = 0, bas = a;
            for (int i = a; i < b; i++)
            {
                if (t[i].P("(")) derinlik++;
                else if (t[i].P(")")) derinlik--;
                else if (derinlik == 0 && t[i].P(",")) { l.Add(new[] { bas, i }); bas = i + 1; }
            }
            if (b > bas) l.Add(new[] { bas, b });
            return l;
        }
    }
}
