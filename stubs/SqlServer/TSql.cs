// Stand-in for SQL Server's T-SQL front end: splits a T-SQL batch into statements and rewrites the
// T-SQL the programs send (and the DDL of the setup scripts) into SQL that SQLite runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum TokKind { Word, Ident, Str, Num, Param, Punct }

    class Tok
    {
        public TokKind Kind;
        public string Raw;   // the T-SQL text of the token
        public string Text;  // the SQLite text of the token
        public string Pre = " ";

        public Tok(TokKind kind, string raw, string text) { Kind = kind; Raw = raw; Text = text; }
        public bool Is(string word) => Kind == TokKind.Word && string.Equals(Raw, word, StringComparison.OrdinalIgnoreCase);
        public bool IsP(string punct) => Kind == TokKind.Punct && Raw == punct;
        public string Upper => Raw.ToUpperInvariant();
        public override string ToString() => Raw;
    }

    class ProcDef
    {
        public string Name;
        public List<KeyValuePair<string, object>> Params = new List<KeyValuePair<string, object>>();
        public List<Tok> Body;
    }

    static class TSql
    {
        public static List<Tok> Tokenize(string sql)
        {
            var toks = new List<Tok>();
            var pre = new StringBuilder();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { pre.Append(c); i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    pre.Append(' ');
                    continue;
                }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? n : e + 2;
                    pre.Append(' ');
                    continue;
                }
                int start = i;
                Tok t;
                if (c == '\'')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == '\'')
                        {
                            if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(sql[i++]);
                    }
                    t = new Tok(TokKind.Str, sql.Substring(start, i - start), "'" + sb.ToString().Replace("'", "''") + "'");
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == close)
                        {
                            if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(sql[i++]);
                    }
                    t = new Tok(TokKind.Ident, sql.Substring(start, i - start), "\"" + sb.ToString().Replace("\"", "\"\"") + "\"");
                }
                else if (c == '@')
                {
                    i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    string raw = sql.Substring(start, i - start);
                    t = new Tok(TokKind.Param, raw, raw);
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                    {
                        i += 2;
                        while (i < n && char.IsDigit(sql[i])) i++;
                    }
                    string raw = sql.Substring(start, i - start);
                    t = new Tok(TokKind.Num, raw, raw);
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#')) i++;
                    string raw = sql.Substring(start, i - start);
                    t = new Tok(TokKind.Word, raw, raw);
                }
                else
                {
                    string two = i + 1 < n ? sql.Substring(i, 2) : "";
                    if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||") i += 2;
                    else i++;
                    string raw = sql.Substring(start, i - start);
                    t = new Tok(TokKind.Punct, raw, raw);
                }
                t.Pre = pre.ToString();
                pre.Clear();
                toks.Add(t);
            }
            return toks;
        }

        static readonly HashSet<string> StatementStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "TRUNCATE" };

        /// <summary>Splits a batch on ';' and where a statement keyword starts a new statement with no separator.</summary>
        public static List<List<Tok>> Split(List<Tok> toks)
        {
            var result = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            for (int i = 0; i < toks.Count; i++)
            {
                var t = toks[i];
                if (depth == 0 && t.IsP(";"))
                {
                    if (cur.Count > 0) result.Add(cur);
                    cur = new List<Tok>();
                    continue;
                }
                // T-SQL requires CREATE PROCEDURE to be the first statement of its batch; here one
                // is accepted at the batch start or after any ';' and cut out whole as one
                // statement.
                if (depth == 0 && cur.Count == 0 && t.Is("CREATE") && IsProcedureStart(toks, i))
                {
                    int end = ProcedureEnd(toks, i);
                    result.Add(toks.GetRange(i, end - i));
                    i = end - 1;
                    continue;
                }
                if (depth == 0 && cur.Count > 0 && t.Kind == TokKind.Word && StatementStarts.Contains(t.Raw) && StartsNew(cur, t))
                {
                    result.Add(cur);
                    cur = new List<Tok>();
                }
                if (t.IsP("(")) depth++;
                if (t.IsP(")")) depth--;
                cur.Add(t);
            }
            if (cur.Count > 0) result.Add(cur);
            return result;
        }

        static bool IsProcedureStart(List<Tok> toks, int i)
        {
            int j = i + 1;
            return j < toks.Count && (toks[j].Is("PROCEDURE") || toks[j].Is("PROC"));
        }

        // A procedure runs to the END that closes "AS BEGIN", or to the end of the batch.
        static int ProcedureEnd(List<Tok> toks, int i)
        {
            int depth = 0, j = i;
            for (; j < toks.Count; j++)
            {
                if (toks[j].IsP("(")) depth++;
                if (toks[j].IsP(")")) depth--;
                if (depth == 0 && toks[j].Is("AS")) break;
            }
            j++;
            if (j >= toks.Count || !toks[j].Is("BEGIN")) return toks.Count;
            int blocks = 0;
            for (; j < toks.Count; j++)
            {
                if (toks[j].Is("BEGIN") || toks[j].Is("CASE")) blocks++;
                else if (toks[j].Is("END") && --blocks == 0) return j + 1;
            }
            return toks.Count;
        }

        static bool StartsNew(List<Tok> cur, Tok kw)
        {
            var prev = cur[cur.Count - 1];
            if (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("ON") || prev.Is("AS"))
                return false;
            if (kw.Is("SELECT") && cur[0].Is("INSERT"))
            {
                int depth = 0;
                foreach (var t in cur)
                {
                    if (t.IsP("(")) depth++;
                    else if (t.IsP(")")) depth--;
                    else if (depth == 0 && (t.Is("VALUES") || t.Is("SELECT"))) return true;
                }
                return false;
            }
            return true;
        }

        public static ProcDef ParseProcedure(List<Tok> toks)
        {
            var p = new ProcDef();
            int i = 2;
            var name = new StringBuilder();
            while (i < toks.Count && (toks[i].Kind == TokKind.Word || toks[i].Kind == TokKind.Ident || toks[i].IsP(".")) && !toks[i].Is("AS"))
            {
                name.Append(toks[i].IsP(".") ? "." : Unquote(toks[i]));
                i++;
            }
            p.Name = LastPart(name.ToString());
            int depth = 0;
            for (; i < toks.Count; i++)
            {
                var t = toks[i];
                if (t.IsP("(")) depth++;
                else if (t.IsP(")")) depth--;
                else if (depth == 0 && t.Is("AS")) break;
                else if (t.Kind == TokKind.Param && depth <= 1)
                {
                    object def = null;
                    int k = i + 1, d = 0;
                    for (; k < toks.Count; k++)
                    {
                        if (toks[k].IsP("(")) d++;
                        else if (toks[k].IsP(")")) { if (d == 0) break; d--; }
                        else if (d == 0 && (toks[k].IsP(",") || toks[k].Is("AS") || toks[k].Kind == TokKind.Param)) break;
                        else if (d == 0 && toks[k].IsP("=") && k + 1 < toks.Count)
                        {
                            var v = toks[k + 1];
                            bool neg = v.IsP("-") && k + 2 < toks.Count;
                            if (neg) v = toks[k + 2];
                            if (v.Kind == TokKind.Str) def = v.Text.Substring(1, v.Text.Length - 2).Replace("''", "'");
                            else if (v.Kind == TokKind.Num) def = v.Raw.Contains('.') ? (object)((neg ? -1 : 1) * double.Parse(v.Raw, System.Globalization.CultureInfo.InvariantCulture)) : (neg ? -1 : 1) * long.Parse(v.Raw);
                        }
                    }
                    p.Params.Add(new KeyValuePair<string, object>(t.Raw.Substring(1), def));
                    i = k - 1;
                }
            }
            i++;
            if (i < toks.Count && toks[i].Is("BEGIN") && toks[toks.Count - 1].Is("END"))
                p.Body = toks.GetRange(i + 1, toks.Count - i - 2);
            else
                p.Body = toks.GetRange(i, toks.Count - i);
            return p;
        }

        public static string Unquote(Tok t) => t.Kind == TokKind.Ident ? t.Raw.Substring(1, t.Raw.Length - 2) : t.Raw;
        public static string LastPart(string name) { int d = name.LastIndexOf('.'); return d < 0 ? name : name.Substring(d + 1); }
        public static string Emit(IEnumerable<Tok> toks) => string.Concat(toks.Select(t => t.Pre + t.Text)).Trim();
        public static string EmitRaw(IEnumerable<Tok> toks) => string.Concat(toks.Select(t => t.Pre + t.Raw));

        static Tok W(string text) => new Tok(TokKind.Word, text, text);

        const string Now = "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";

        /// <summary>Rewrites one T-SQL statement into SQLite. stringParams: parameter names (no @) holding strings.</summary>
        public static string Translate(List<Tok> stmt, ISet<string> stringParams)
        {
            var t = new List<Tok>(stmt);
            // Functions and variables.
            for (int i = 0; i < t.Count; i++)
            {
                bool call = i + 2 < t.Count && t[i + 1].IsP("(") && t[i + 2].IsP(")");
                if (t[i].Kind == TokKind.Word && call && t[i].Is("GETDATE"))
                {
                    // GETDATE() becomes the local time as SQLite text, with seconds to three
                    // decimals, not a datetime value as in SQL Server.
                    t[i] = new Tok(TokKind.Word, t[i].Raw, Now) { Pre = t[i].Pre };
                    t.RemoveRange(i + 1, 2);
                }
                else if (t[i].Kind == TokKind.Word && call && t[i].Is("SCOPE_IDENTITY"))
                {
                    // When nothing has been inserted on the SQLite connection, last_insert_rowid()
                    // gives 0 where SCOPE_IDENTITY() gives NULL, and its result is an integer
                    // rather than SQL Server's numeric(38,0).
                    t[i] = new Tok(TokKind.Word, t[i].Raw, "last_insert_rowid()") { Pre = t[i].Pre };
                    t.RemoveRange(i + 1, 2);
                }
                else if (t[i].Kind == TokKind.Word && t[i].Is("ISNULL") && i + 1 < t.Count && t[i + 1].IsP("("))
                    t[i].Text = "IFNULL";
                else if (t[i].IsP("+"))
                {
                    // '+' becomes '||' only when a neighbouring token is a string literal or a
                    // parameter named in stringParams; two string columns joined with '+' stay an
                    // arithmetic sum in SQLite, while T-SQL concatenates them by type.
                    bool Stringy(Tok x) => x.Kind == TokKind.Str || (x.Kind == TokKind.Param && stringParams.Contains(x.Raw.Substring(1)));
                    if ((i > 0 && Stringy(t[i - 1])) || (i + 1 < t.Count && Stringy(t[i + 1])))
                        t[i] = new Tok(TokKind.Punct, "+", "||") { Pre = t[i].Pre };
                }
            }
            if (t.Count == 0) return "";
            // DELETE t WHERE -> DELETE FROM t WHERE
            if (t[0].Is("DELETE") && t.Count > 1 && !t[1].Is("FROM"))
                t.Insert(1, W("FROM"));
            // INSERT INTO t (cols) ( SELECT ... ) -> drop the parentheses round the SELECT
            if (t[0].Is("INSERT"))
            {
                int i = 1;
                if (i < t.Count && t[i].Is("INTO")) i++;
                while (i < t.Count && (t[i].Kind == TokKind.Word || t[i].Kind == TokKind.Ident || t[i].IsP("."))) i++;
                if (i < t.Count && t[i].IsP("(") && i + 1 < t.Count && !t[i + 1].Is("SELECT")) i = Match(t, i) + 1;
                if (i + 1 < t.Count && t[i].IsP("(") && t[i + 1].Is("SELECT"))
                {
                    int close = Match(t, i);
                    if (close < t.Count) t.RemoveAt(close);
                    t.RemoveAt(i);
                }
            }
            // TOP n -> LIMIT n
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("SELECT")) continue;
                int j = i + 1;
                if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) j++;
                if (j + 1 >= t.Count || !t[j].Is("TOP")) continue;
                string n;
                int after;
                if (t[j + 1].IsP("("))
                {
                    int close = Match(t, j + 1);
                    n = Emit(t.GetRange(j + 2, close - j - 2));
                    after = close + 1;
                }
                else { n = t[j + 1].Text; after = j + 2; }
                t.RemoveRange(j, after - j);
                int depth = 0, k = j;
                for (; k < t.Count; k++)
                {
                    if (t[k].IsP("(")) depth++;
                    else if (t[k].IsP(")")) { if (depth == 0) break; depth--; }
                    else if (depth == 0 && (t[k].Is("UNION") || t[k].Is("EXCEPT") || t[k].Is("INTERSECT"))) break;
                }
                t.Insert(k, W("LIMIT " + n));
            }
            if (t[0].Is("CREATE") && t.Count > 2 && t[1].Is("TABLE"))
                t = TranslateCreateTable(t);
            return Emit(t);
        }

        static int Match(List<Tok> t, int open)
        {
            int depth = 0;
            for (int k = open; k < t.Count; k++)
            {
                if (t[k].IsP("(")) depth++;
                else if (t[k].IsP(")") && --depth == 0) return k;
            }
            return t.Count;
        }

        static readonly HashSet<string> StringTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "char", "varchar", "text", "sysname", "character" };
        static readonly HashSet<string> ColumnConstraintWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "NOT", "NULL", "PRIMARY", "IDENTITY", "DEFAULT", "CONSTRAINT", "UNIQUE", "CHECK", "REFERENCES", "FOREIGN" };

        // CREATE TABLE: T-SQL types kept as the declared type (so results can carry them), IDENTITY -> INTEGER
        // PRIMARY KEY AUTOINCREMENT, string columns compared case-insensitively, (max) -> " max".
        static List<Tok> TranslateCreateTable(List<Tok> t)
        {
            int open = 2;
            while (open < t.Count && !t[open].IsP("(")) open++;
            int close = Match(t, open);
            if (open >= t.Count || close >= t.Count) return t;
            var segs = new List<List<Tok>>();
            var seg = new List<Tok>();
            int depth = 0;
            for (int k = open + 1; k < close; k++)
            {
                if (t[k].IsP("(")) depth++;
                if (t[k].IsP(")")) depth--;
                if (depth == 0 && t[k].IsP(",")) { segs.Add(seg); seg = new List<Tok>(); continue; }
                seg.Add(t[k]);
            }
            if (seg.Count > 0) segs.Add(seg);

            var outSegs = new List<List<Tok>>();
            foreach (var s in segs)
            {
                if (s.Count == 0) continue;
                var first = s[0];
                if (first.Is("CONSTRAINT") || first.Is("PRIMARY") || first.Is("UNIQUE") || first.Is("FOREIGN") || first.Is("CHECK"))
                {
                    outSegs.Add(s);
                    continue;
                }
                var o = new List<Tok> { s[0] };
                int k = 1;
                var typeName = new StringBuilder();
                while (k < s.Count && s[k].Kind == TokKind.Word && !ColumnConstraintWords.Contains(s[k].Raw))
                {
                    typeName.Append(typeName.Length > 0 ? " " : "").Append(s[k].Raw);
                    o.Add(s[k++]);
                }
                if (k < s.Count && s[k].IsP("("))
                {
                    int c = Match(s, k);
                    if (c == k + 2 && s[k + 1].Is("MAX")) o.Add(W("max"));
                    else o.AddRange(s.GetRange(k, Math.Min(c, s.Count - 1) - k + 1));
                    k = c + 1;
                }
                var rest = s.Skip(k).ToList();
                int id = rest.FindIndex(x => x.Is("IDENTITY"));
                if (id >= 0)
                {
                    // IDENTITY(seed, increment) and everything after the type, such as NOT NULL,
                    // are dropped. The column always counts from 1 in steps of 1, as SQLite
                    // AUTOINCREMENT does, and becomes the table's primary key even where T-SQL
                    // would not make it one.
                    outSegs.Add(new List<Tok> { s[0], W("INTEGER PRIMARY KEY AUTOINCREMENT") });
                    continue;
                }
                // NOCASE folds only ASCII letters, so 'É' and 'é' still differ, unlike under a
                // case-insensitive SQL Server collation. nchar and nvarchar are not in StringTypes
                // and compare case-sensitively.
                if (StringTypes.Contains(typeName.ToString().Split(' ')[0])) o.Add(W("COLLATE NOCASE"));
                o.AddRange(rest);
                outSegs.Add(o);
            }
            var result = t.Take(open + 1).ToList();
            for (int k = 0; k < outSegs.Count; k++)
            {
                if (k > 0) result.Add(new Tok(TokKind.Punct, ",", ","));
                result.AddRange(outSegs[k]);
            }
            result.Add(t[close]);   // anything after the column list (ON [PRIMARY] ...) is dropped
            return result;
        }
    }
}
