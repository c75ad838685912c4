// Stand-in for Microsoft SQL Server.
// It listens on 127.0.0.1, speaks TDS 7.4 to Mono's System.Data.SqlClient (PRELOGIN without
// encryption, LOGIN7 accepting any user, SQL batches, RPC: sp_executesql and stored procedures,
// transaction-manager requests) and runs each statement on PostgreSQL through Npgsql, one PostgreSQL
// connection per TDS connection, translating the T-SQL that this project sends (Translator.cs,
// compat.sql). It handles only what this project sends; it is not a general SQL Server.
//
//   dotnet SqlServer.dll --port 14330 --pg "Host=127.0.0.1;Port=15432;Username=postgres;Database=erp"
//                        [--schema db/schema.sql]
// At start it runs compat.sql (T-SQL built-ins, schema dbo; idempotent) and reads --schema for the
// written case of identifiers (result column names). Errors go to stderr, one line each; with
// SQLSTANDIN_LOG=1 every translated statement too.
//
// Client connection string: Data Source=127.0.0.1,14330;Initial Catalog=erp;User ID=sa;Password=x
// (user, password and database name are ignored: the --pg connection string decides).
// PostgreSQL errors become SqlException numbers: 2627 unique violation, 547 foreign key / check
// violation, 50000 otherwise (137 undeclared variable, 2812 unknown procedure).
//
// STORED PROCEDURES AND FUNCTIONS: the convention (db/schema.sql follows it)
// * Every sp_* procedure and fn* function is a PostgreSQL FUNCTION in schema dbo (search_path is
//   dbo, public). Names and parameter names are unquoted, so lower case: sp_CheckRight is
//   dbo.sp_checkright, @pWorkerNo is pworkerno. One function per name (no overloads).
// * A procedure call (RPC with CommandType.StoredProcedure, or `exec sp_X @a=1, ...` / `exec sp_X 1, 2`
//   in SQL text) may name the owner (dbo.sp_X, [dbo].[sp_X], storage.sp_X, db.dbo.sp_X): the owner is
//   dropped. It becomes  SELECT * FROM dbo.sp_x(pa => $1::type, pb => $2::type)  in named notation
//   with only the parameters the client sent, so PostgreSQL defaults (DEFAULT ...) apply to the rest;
//   positional `exec` arguments go to the IN/INOUT parameters in declared order. A parameter the
//   function does not have is an error (8145).
// * What the call returns is decided by the function's signature (read once from pg_proc, cached):
//   1. RETURNS TABLE(...) or RETURNS SETOF <type/record>: the rows are one result set; status 0.
//   2. Output parameters: declare them INOUT (with DEFAULT NULL if callers may omit them) or OUT; the
//      function then returns one row, whose columns are handled by name:
//        return_value (integer)  -> the return status (@RETURN_VALUE / ParameterDirection.ReturnValue);
//        a column of type refcursor -> a result set (FETCH ALL from the cursor; several allowed, in
//                                      order) -- this is how a procedure returns rows AND outputs;
//        any other column         -> the output parameter of that name (RETURNVALUE token).
//      Without a return_value column the return status is 0.
//   3. RETURNS integer (no OUT/INOUT): the value is the return status; no result set.
//   4. RETURNS refcursor / SETOF refcursor: each cursor is a result set, in order; status 0.
//   5. RETURNS void: nothing; status 0. Any other scalar type: a one-row, one-column result set.
//   A PostgreSQL PROCEDURE (CREATE PROCEDURE, INOUT parameters) is also accepted: it is CALLed and its
//   INOUT values are handled as in rule 2.
// * Scalar and table functions are called in SQL text (select storage.fnGetParentDeptStr(5),
//   myerp.dbo.fnX(..), from dbo.fnT(..)): the database and owner before a function name are dropped,
//   so dbo.fngetparentdeptstr is found through search_path.
// * Rows affected inside a function are not reported (ExecuteNonQuery returns -1 for procedures, as
//   with SET NOCOUNT ON).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;

namespace SqlServerStandIn
{
    static class Program
    {
        public static string PgConnString;
        public static Dictionary<string, string> SchemaNames = new Dictionary<string, string>();
        public static bool LogAll = Environment.GetEnvironmentVariable("SQLSTANDIN_LOG") == "1";
        static readonly object logLock = new object();
        static int nextId;

        public static void Log(string s)
        {
            lock (logLock) Console.Error.WriteLine("[sqlstandin] " + s.Replace("\r", " ").Replace("\n", " "));
        }

        static int Main(string[] args)
        {
            int port = 14330;
            string pg = null, schema = "db/schema.sql";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--pg": pg = args[i + 1]; break;
                    case "--schema": schema = args[i + 1]; break;
                    default: Console.Error.WriteLine("usage: SqlServer --port N --pg \"npgsql connection string\" [--schema db/schema.sql]"); return 2;
                }
            }
            if (pg == null) { Console.Error.WriteLine("--pg is required"); return 2; }
            AppContext.SetSwitch("Npgsql.EnableSqlRewriting", false);
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var csb = new NpgsqlConnectionStringBuilder(pg) { CommandTimeout = 300, Enlist = false, IncludeErrorDetail = true };
            PgConnString = csb.ConnectionString;

            LoadSchemaNames(schema);
            if (!InstallCompat()) return 1;

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start(100);
            Log("listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); }
                catch (Exception e) { Log("accept: " + e.Message); continue; }
                int id = Interlocked.Increment(ref nextId);
                var t = new Thread(() => new Session(c, id).Run()) { IsBackground = true, Name = "tds" + id };
                t.Start();
            }
        }

        // compat.sql is run at start; PostgreSQL may still be starting, so retry for a while.
        static bool InstallCompat()
        {
            string sql;
            using (var s = typeof(Program).Assembly.GetManifestResourceStream("compat.sql"))
            using (var r = new StreamReader(s)) sql = r.ReadToEnd();
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using var conn = new NpgsqlConnection(PgConnString);
                    conn.Open();
                    using (var lk = new NpgsqlCommand("SELECT pg_advisory_lock(71400330)", conn)) lk.ExecuteNonQuery();
                    foreach (var stmt in SplitScript(sql))
                        using (var cmd = new NpgsqlCommand(stmt, conn)) { cmd.CommandTimeout = 120; cmd.ExecuteNonQuery(); }
                    using (var ul = new NpgsqlCommand("SELECT pg_advisory_unlock(71400330)", conn)) ul.ExecuteNonQuery();
                    return true;
                }
                catch (PostgresException e)
                {
                    Log("compat.sql failed: " + e.MessageText + " " + e.Where);
                    return false;
                }
                catch (Exception e)
                {
                    if (attempt >= 60) { Log("cannot reach PostgreSQL: " + e.Message); return false; }
                    Thread.Sleep(1000);
                }
            }
        }

        // Splits a PostgreSQL script on ';' outside quotes, comments and $tag$ bodies.
        static List<string> SplitScript(string sql)
        {
            var r = new List<string>();
            int start = 0, i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'') { i = sql.IndexOf('\'', i + 1) + 1; if (i == 0) break; continue; }
                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { i = sql.IndexOf('\n', i); if (i < 0) break; continue; }
                if (c == '$')
                {
                    var m = Regex.Match(sql.Substring(i), @"^\$[A-Za-z_]*\$");
                    if (m.Success) { int end = sql.IndexOf(m.Value, i + m.Length); i = end < 0 ? sql.Length : end + m.Length; continue; }
                }
                if (c == ';') { r.Add(sql.Substring(start, i - start)); start = i + 1; }
                i++;
            }
            if (start < sql.Length) r.Add(sql.Substring(start));
            return r.Where(x => Regex.Replace(x, @"--[^\n]*", "").Trim().Length > 0).ToList();
        }

        // Written case of every identifier in db/schema.sql (a mixed-case form wins over lower case).
        static void LoadSchemaNames(string path)
        {
            if (!File.Exists(path)) return;
            var counts = new Dictionary<string, Dictionary<string, int>>();
            foreach (Match m in Regex.Matches(File.ReadAllText(path), @"[A-Za-z_][A-Za-z0-9_]*"))
            {
                string w = m.Value, l = w.ToLowerInvariant();
                if (!counts.TryGetValue(l, out var forms)) counts[l] = forms = new Dictionary<string, int>();
                forms[w] = forms.TryGetValue(w, out var n) ? n + 1 : 1;
            }
            foreach (var kv in counts)
            {
                var best = kv.Value.Where(f => f.Key != kv.Key && f.Key != f.Key.ToUpperInvariant()).OrderByDescending(f => f.Value).Select(f => f.Key).FirstOrDefault()
                        ?? kv.Value.Where(f => f.Key != kv.Key).OrderByDescending(f => f.Value).Select(f => f.Key).FirstOrDefault()
                        ?? kv.Key;
                SchemaNames[kv.Key] = best;
            }
            Log("schema names: " + SchemaNames.Count + " from " + path);
        }
    }
}
