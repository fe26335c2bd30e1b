// Stand-in for SQL Server's query engine: runs translated T-SQL batches and stored procedures on one
// SQLite database and returns fully read result sets typed as SQL Server would type them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    enum SqlType { Int, BigInt, SmallInt, TinyInt, Bit, Float, DateTime, Numeric, VarChar }

    class Column
    {
        public string Name;
        public SqlType Type;
        public int Scale;
        public bool Max;   // sent as (max), a PLP type
    }

    class ResultSet
    {
        public List<Column> Columns = new List<Column>();
        public List<object[]> Rows = new List<object[]>();
    }

    class StatementResult
    {
        public ResultSet Set;      // null when the statement returns no rows
        public long Count;
        public bool HasCount;
        public ushort Command;     // TDS CurCmd
    }

    class Param
    {
        public object Value;       // long, double, string or null
        public bool IsString;
    }

    class SqlError : Exception
    {
        public int Number;
        public SqlError(string message, int number = 50000) : base(message) { Number = number; }
    }

    class Engine
    {
        readonly SqliteConnection connection;
        readonly sqlite3 db;
        public static readonly Encoding Ansi;

        static Engine()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Ansi = Encoding.GetEncoding(1252);
        }

        public Engine(string file)
        {
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
            connection.Open();
            db = connection.Handle;
            Exec("PRAGMA journal_mode=WAL");
            Exec("PRAGMA synchronous=OFF");
            Exec("CREATE TABLE IF NOT EXISTS __procedures (NAME TEXT PRIMARY KEY COLLATE NOCASE, DEFINITION TEXT)");
        }

        void Exec(string sql)
        {
            using (var c = connection.CreateCommand()) { c.CommandText = sql; c.ExecuteNonQuery(); }
        }

        /// <summary>Runs a T-SQL batch. Results of the statements before a failing one are kept in results.</summary>
        public List<StatementResult> ExecuteBatch(string sql, Dictionary<string, Param> ps, out SqlError error)
        {
            var results = new List<StatementResult>();
            error = null;
            // Every batch and procedure call on an Engine runs one at a time under this lock,
            // while SQL Server runs sessions side by side.
            lock (this)
            {
                // Any error ends the batch at the failing statement, and no later statement runs;
                // SQL Server goes on to the next statement after many statement-level errors, such
                // as a constraint violation, unless XACT_ABORT is on.
                try
                {
                    RunStatements(TSql.Split(TSql.Tokenize(sql)), ps ?? new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase), results);
                }
                catch (SqlError e) { error = e; }
            }
            return results;
        }

        /// <summary>Runs a stored procedure by name; only the last SELECT's rows come back.</summary>
        public List<StatementResult> ExecuteProcedure(string name, Dictionary<string, Param> args, out SqlError error)
        {
            var results = new List<StatementResult>();
            error = null;
            lock (this)
            {
                try
                {
                    string def = null;
                    using (var c = connection.CreateCommand())
                    {
                        c.CommandText = "SELECT DEFINITION FROM __procedures WHERE NAME = $n";
                        c.Parameters.AddWithValue("$n", TSql.LastPart(name.Replace("[", "").Replace("]", "")));
                        def = c.ExecuteScalar() as string;
                    }
                    if (def == null) throw new SqlError("Could not find stored procedure '" + name + "'.", 2812);
                    var proc = TSql.ParseProcedure(TSql.Tokenize(def));
                    var ps = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
                    // Arguments that the procedure does not declare are silently dropped here,
                    // where SQL Server fails the call with an "is not a parameter for procedure"
                    // error.
                    foreach (var p in proc.Params)
                        ps[p.Key] = args.TryGetValue(p.Key, out var v) ? v : new Param { Value = p.Value, IsString = p.Value is string };
                    var all = new List<StatementResult>();
                    RunStatements(TSql.Split(proc.Body), ps, all);
                    // Only the last result set the procedure produced comes back, along with the
                    // row counts of statements without rows; SQL Server returns every SELECT's
                    // rows in order.
                    var last = all.LastOrDefault(r => r.Set != null);
                    results.AddRange(all.Where(r => r.Set == null || r == last));
                }
                catch (SqlError e) { error = e; }
            }
            return results;
        }

        void RunStatements(List<List<Tok>> statements, Dictionary<string, Param> ps, List<StatementResult> results)
        {
            var stringParams = new HashSet<string>(ps.Where(p => p.Value.IsString).Select(p => p.Key), StringComparer.OrdinalIgnoreCase);
            foreach (var st in statements)
            {
                if (st.Count == 0) continue;
                if (st[0].Is("CREATE") && st.Count > 1 && (st[1].Is("PROC") || st[1].Is("PROCEDURE")))
                {
                    var proc = TSql.ParseProcedure(st);
                    using (var c = connection.CreateCommand())
                    {
                        // A CREATE PROCEDURE for a name that already exists replaces the stored
                        // definition here; SQL Server refuses it with an error that an object of
                        // that name already exists, and needs ALTER PROCEDURE instead.
                        c.CommandText = "INSERT OR REPLACE INTO __procedures (NAME, DEFINITION) VALUES ($n, $d)";
                        c.Parameters.AddWithValue("$n", proc.Name);
                        c.Parameters.AddWithValue("$d", TSql.EmitRaw(st));
                        c.ExecuteNonQuery();
                    }
                    results.Add(new StatementResult());
                    continue;
                }
                string sql = TSql.Translate(st, stringParams);
                ushort cmd = st[0].Is("SELECT") ? (ushort)0xC1 : st[0].Is("INSERT") ? (ushort)0xC3 : st[0].Is("DELETE") ? (ushort)0xC4 : st[0].Is("UPDATE") ? (ushort)0xC5 : (ushort)0;
                while (!string.IsNullOrWhiteSpace(sql))
                {
                    string tail;
                    int rc = raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt, out tail);
                    if (rc != raw.SQLITE_OK) throw Error(sql);
                    if (stmt == null || stmt.IsInvalid) { sql = tail; continue; }
                    try { results.Add(Step(stmt, ps, cmd, sql)); }
                    finally { stmt.Dispose(); }
                    sql = tail;
                }
            }
        }

        SqlError Error(string sql)
        {
            string msg = raw.sqlite3_errmsg(db).utf8_to_string();
            Console.Error.WriteLine("sql error: " + msg + " in: " + sql);
            // A SQLite failure reaches the client as number 50000 with SQLite's own text, not with
            // SQL Server's error number and message.
            return new SqlError(msg);
        }

        StatementResult Step(sqlite3_stmt stmt, Dictionary<string, Param> ps, ushort cmd, string sql)
        {
            int n = raw.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= n; i++)
            {
                string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                if (name == null || name.Length < 2 || !ps.TryGetValue(name.Substring(1), out var p))
                    throw new SqlError("Must declare the scalar variable \"" + name + "\".", 137);
                switch (p.Value)
                {
                    case null: raw.sqlite3_bind_null(stmt, i); break;
                    case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
                    case double d: raw.sqlite3_bind_double(stmt, i, d); break;
                    default: raw.sqlite3_bind_text(stmt, i, p.Value.ToString()); break;
                }
            }
            int cols = raw.sqlite3_column_count(stmt);
            var result = new StatementResult { Command = cmd };
            var rows = new List<object[]>();
            int rc;
            while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
            {
                var row = new object[cols];
                for (int c = 0; c < cols; c++)
                {
                    switch (raw.sqlite3_column_type(stmt, c))
                    {
                        case raw.SQLITE_INTEGER: row[c] = raw.sqlite3_column_int64(stmt, c); break;
                        case raw.SQLITE_FLOAT: row[c] = raw.sqlite3_column_double(stmt, c); break;
                        case raw.SQLITE_TEXT: row[c] = raw.sqlite3_column_text(stmt, c).utf8_to_string(); break;
                        default: row[c] = null; break;
                    }
                }
                rows.Add(row);
            }
            if (rc != raw.SQLITE_DONE) throw Error(sql);
            if (cols == 0)
            {
                if (cmd == 0xC3 || cmd == 0xC4 || cmd == 0xC5) { result.Count = raw.sqlite3_changes(db); result.HasCount = true; }
                return result;
            }
            var set = new ResultSet();
            for (int c = 0; c < cols; c++)
            {
                var col = new Column { Name = raw.sqlite3_column_name(stmt, c).utf8_to_string() ?? "" };
                string decl = raw.sqlite3_column_decltype(stmt, c).utf8_to_string();
                if (col.Name.Equals("last_insert_rowid()", StringComparison.OrdinalIgnoreCase) && decl == null)
                {
                    col.Name = "";
                    col.Type = SqlType.Numeric;
                }
                else if (!FromDeclared(decl, col))
                    FromValues(rows.Select(r => r[c]), col);
                set.Columns.Add(col);
            }
            for (int c = 0; c < cols; c++)
                foreach (var r in rows) r[c] = Convert(r[c], set.Columns[c]);
            foreach (var col in set.Columns)
            {
                int i = set.Columns.IndexOf(col);
                // The (max) of a declared type is not kept: a column is sent as varchar(max) only
                // when some value in this result is over 8000 bytes, while SQL Server reports the
                // declared type whatever the rows hold.
                if (col.Type == SqlType.VarChar) col.Max = rows.Any(r => r[i] is string s && Ansi.GetByteCount(s) > 8000);
                if (col.Type == SqlType.Numeric && col.Scale == 0)
                    col.Scale = Math.Min(10, rows.Select(r => r[i] is decimal d ? (int)((decimal.GetBits(d)[3] >> 16) & 0xFF) : 0).DefaultIfEmpty(0).Max());
            }
            set.Rows = rows;
            result.Set = set;
            result.Count = rows.Count;
            result.HasCount = true;
            result.Command = 0xC1;
            return result;
        }

        // The SQL Server type declared for a table column (kept verbatim as the SQLite declared type).
        static bool FromDeclared(string decl, Column col)
        {
            if (decl == null) return false;
            string d = decl.Trim().ToLowerInvariant();
            int paren = d.IndexOf('(');
            string args = paren >= 0 ? d.Substring(paren + 1).TrimEnd(')') : "";
            string name = (paren >= 0 ? d.Substring(0, paren) : d).Trim();
            bool max = name.EndsWith(" max");
            if (max) name = name.Substring(0, name.Length - 4).Trim();
            switch (name)
            {
                case "int": case "integer": col.Type = SqlType.Int; break;
                case "smallint": col.Type = SqlType.SmallInt; break;
                case "tinyint": col.Type = SqlType.TinyInt; break;
                case "bit": col.Type = SqlType.Bit; break;
                case "float": case "double": case "double precision": col.Type = SqlType.Float; break;
                case "datetime": case "smalldatetime": case "datetime2": case "date": col.Type = SqlType.DateTime; break;
                case "numeric": case "decimal":
                    col.Type = SqlType.Numeric;
                    var parts = args.Split(',');
                    if (parts.Length == 2 && int.TryParse(parts[1].Trim(), out int scale)) col.Scale = scale;
                    break;
                case "char": case "varchar": case "text": case "character": case "sysname": col.Type = SqlType.VarChar; break;
                default: return false;
            }
            return true;
        }

        // An expression column: typed by the values it holds (strings win, integers are int).
        static void FromValues(IEnumerable<object> values, Column col)
        {
            // An expression column that holds only NULLs, or has no rows, comes out as varchar
            // here whatever the expression is; SQL Server types it from the expression itself.
            var vs = values.Where(v => v != null).ToList();
            if (vs.Count == 0 || vs.Any(v => v is string)) col.Type = SqlType.VarChar;
            else if (vs.Any(v => v is double)) col.Type = SqlType.Float;
            else col.Type = vs.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? SqlType.Int : SqlType.BigInt;
        }

        static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyyMMdd", "yyyyMMdd HH:mm:ss" };

        static object Convert(object v, Column col)
        {
            if (v == null) return null;
            try
            {
                switch (col.Type)
                {
                    case SqlType.Int: return checked((int)AsLong(v));
                    case SqlType.BigInt: return AsLong(v);
                    case SqlType.SmallInt: return checked((short)AsLong(v));
                    case SqlType.TinyInt: return checked((byte)AsLong(v));
                    case SqlType.Bit:
                        if (v is string bs && bool.TryParse(bs, out bool b)) return b;
                        return AsDouble(v) != 0;
                    case SqlType.Float: return AsDouble(v);
                    case SqlType.Numeric: return v is string ns ? decimal.Parse(ns, NumberStyles.Float, CultureInfo.InvariantCulture) : v is long nl ? (decimal)nl : (decimal)(double)v;
                    case SqlType.DateTime:
                        if (v is string ds)
                        {
                            if (DateTime.TryParseExact(ds.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)) return dt;
                            return DateTime.Parse(ds, CultureInfo.InvariantCulture);
                        }
                        return new DateTime(1900, 1, 1).AddDays(AsDouble(v));
                    default: return Text(v);
                }
            }
            catch (Exception e) when (!(e is SqlError))
            {
                // Every failed conversion, an out-of-range number included, gives error 245 here;
                // SQL Server reports a value out of range as an arithmetic overflow (8115) and a
                // bad date string as error 241.
                throw new SqlError("Conversion failed when converting the value '" + Text(v) + "' to data type " + col.Type.ToString().ToLowerInvariant() + ".", 245);
            }
        }

        static string Text(object v) => v is double d ? d.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(v, CultureInfo.InvariantCulture);
        static long AsLong(object v) => checked(v is long l ? l : v is double d ? (long)d : long.Parse(((string)v).Trim(), CultureInfo.InvariantCulture));
        static double AsDouble(object v) => v is long l ? l : v is double d ? d : double.Parse(((string)v).Trim(), CultureInfo.InvariantCulture);

        /// <summary>How a datetime is stored in SQLite.</summary>
        public static string DateText(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }
}
