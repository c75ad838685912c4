// Stand-in for Microsoft SQL Server: one TDS connection, backed by one PostgreSQL connection.
// Runs batches (with a small interpreter for IF/DECLARE/SET/EXEC), sp_executesql, stored procedures
// (see the convention in Program.cs) and transaction-manager requests; sends results as TDS tokens.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    sealed class Var { public string Name; public string Type; public object Value; }

    sealed class RpcParam { public string Name; public bool Output; public TdsType Type; public object Value; public int Ordinal; }

    sealed class ProcParam { public string Name; public char Mode; public string Type; }

    sealed class ProcInfo
    {
        public string Name; public char Kind; public bool RetSet; public string RetType;
        public List<ProcParam> Params = new List<ProcParam>();
        public bool UsesCursor => RetType == "refcursor" || Params.Any(p => p.Type == "refcursor" && p.Mode != 'i');
    }

    enum Flow { Next, Return, Abort }

    sealed class Session : ITranslateContext
    {
        static readonly ConcurrentDictionary<string, ProcInfo> procCache = new ConcurrentDictionary<string, ProcInfo>();
        static HashSet<string> bigintColumns;
        static DateTime bigintRead;
        static readonly object bigintLock = new object();

        readonly TcpClient client;
        readonly int id;
        NetworkStream net;
        int packetSize = 4096;
        NpgsqlConnection pg;
        bool inTran, nocount;
        long tranDesc, tranCounter;
        int rowCount, lastError;
        Dictionary<string, Var> vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        List<NpgsqlParameter> curParams = new List<NpgsqlParameter>();
        Dictionary<string, int> curIndex = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        string curSql = "";

        public Session(TcpClient c, int id) { client = c; this.id = id; }

        public void Run()
        {
            try
            {
                client.NoDelay = true;
                net = client.GetStream();
                while (true)
                {
                    var m = Tds.ReadMessage(net);
                    if (m == null) break;
                    byte[] resp;
                    try
                    {
                        if ((m.Status & 0x18) != 0 && pg != null) Reset();
                        resp = Handle(m);
                    }
                    catch (Exception e) when (!(e is IOException))
                    {
                        Program.Log("#" + id + " internal error: " + e.GetType().Name + ": " + e.Message + " | " + curSql);
                        var w = new TdsWriter();
                        w.Message(true, 50000, 16, "SQL Server stand-in: " + e.Message);
                        w.Done(Tds.TokDone, Tds.DoneError, 0, 0);
                        resp = w.ToArray();
                        if (pg != null && pg.FullState.HasFlag(System.Data.ConnectionState.Broken))
                        { Tds.WriteMessage(net, Tds.Reply, resp, packetSize); break; }
                    }
                    if (resp != null) Tds.WriteMessage(net, Tds.Reply, resp, m.Type == Tds.Login7 ? 4096 : packetSize);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Program.Log("#" + id + " connection error: " + e.Message); }
            finally
            {
                try { pg?.Dispose(); } catch { }
                try { client.Close(); } catch { }
            }
        }

        byte[] Handle(TdsMessage m)
        {
            switch (m.Type)
            {
                case Tds.PreLogin: return Tds.PreLoginResponse();
                case Tds.Login7: return Login(m.Data);
                case Tds.Attention:
                    {
                        var w = new TdsWriter();
                        w.Done(Tds.TokDone, Tds.DoneAttn, 0, 0);
                        return w.ToArray();
                    }
            }
            if (pg == null)
            {
                var w = new TdsWriter();
                w.Message(true, 18456, 14, "Login required.");
                w.Done(Tds.TokDone, Tds.DoneError, 0, 0);
                return w.ToArray();
            }
            switch (m.Type)
            {
                case Tds.SqlBatch: return Batch(m.Data);
                case Tds.Rpc: return Rpc(m.Data);
                case Tds.TransMgr: return TransMgr(m.Data);
            }
            var e = new TdsWriter();
            e.Message(true, 50000, 16, "Unsupported TDS request type " + m.Type);
            e.Done(Tds.TokDone, Tds.DoneError, 0, 0);
            return e.ToArray();
        }

        // ---------------- login ----------------
        byte[] Login(byte[] d)
        {
            int req = BitConverter.ToInt32(d, 8);
            packetSize = req <= 0 ? 4096 : Math.Clamp(req, 512, 32767);
            int dbOff = BitConverter.ToUInt16(d, 68), dbLen = BitConverter.ToUInt16(d, 70);
            string db = dbLen > 0 && dbOff + dbLen * 2 <= d.Length ? Encoding.Unicode.GetString(d, dbOff, dbLen * 2) : "erp";
            var w = new TdsWriter();
            try
            {
                pg = new NpgsqlConnection(Program.PgConnString);
                pg.Open();
                Exec("SET search_path = dbo, public");
            }
            catch (Exception e)
            {
                Program.Log("#" + id + " cannot open PostgreSQL: " + e.Message);
                pg = null;
                w.Message(true, 4060, 11, "Cannot open database \"" + db + "\" requested by the login. " + e.Message);
                w.Done(Tds.TokDone, Tds.DoneError, 0, 0);
                return w.ToArray();
            }
            w.EnvChangeStr(1, db, "master");
            w.EnvChange(7, Tds.Collation, new byte[0], true);
            w.EnvChangeStr(2, "us_english", "");
            w.LoginAck();
            w.EnvChangeStr(4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            w.Done(Tds.TokDone, Tds.DoneFinal, 0, 0);
            return w.ToArray();
        }

        void Exec(string sql)
        {
            using var cmd = new NpgsqlCommand(sql, pg);
            cmd.ExecuteNonQuery();
        }

        void Reset()
        {
            try
            {
                if (inTran) { inTran = false; Exec("ROLLBACK"); }
                Exec("DISCARD TEMP");
            }
            catch (PostgresException e) { Program.Log("#" + id + " reset: " + e.MessageText); }
            nocount = false;
        }

        // ---------------- SQL batch ----------------
        byte[] Batch(byte[] d)
        {
            int p = Tds.SkipAllHeaders(d, out _);
            string sql = Encoding.Unicode.GetString(d, p, d.Length - p);
            var w = new TdsWriter();
            vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
            RunText(sql, w, false);
            w.FinalizeLastDone();
            return w.ToArray();
        }

        Flow RunText(string sql, TdsWriter w, bool inProc)
        {
            curSql = sql;
            List<Stmt> stmts;
            try { stmts = BatchParser.ParseBatch(sql); }
            catch (TsqlException e) { Error(w, e.Number, e.Message, inProc, sql); return Flow.Abort; }
            return ExecList(stmts, w, inProc);
        }

        Flow ExecList(List<Stmt> stmts, TdsWriter w, bool inProc)
        {
            foreach (var s in stmts)
            {
                var f = ExecStmt(s, w, inProc);
                if (f != Flow.Next) return f;
            }
            return Flow.Next;
        }

        byte DoneTok(bool inProc) => inProc ? Tds.TokDoneInProc : Tds.TokDone;

        void Error(TdsWriter w, int number, string msg, bool inProc, string sql, byte cls = 16)
        {
            Program.Log("#" + id + " error " + number + ": " + msg + " | " + sql);
            w.Message(true, number, cls, msg);
            w.Done(DoneTok(inProc), Tds.DoneError | Tds.DoneMore, 0, 0);
            lastError = number;
        }

        // Reports a PostgreSQL error; returns whether the batch goes on (statement-level errors do).
        Flow PgError(TdsWriter w, PostgresException e, bool inProc, string sql)
        {
            int number = 50000;
            string msg = e.MessageText;
            switch (e.SqlState)
            {
                case "23505":
                    number = 2627;
                    msg = "Violation of UNIQUE KEY constraint '" + e.ConstraintName + "'. Cannot insert duplicate key in object 'dbo." + e.TableName + "'. " + e.Detail;
                    break;
                case "23503":
                    number = 547;
                    msg = "The statement conflicted with the FOREIGN KEY constraint \"" + e.ConstraintName + "\". The conflict occurred in table \"dbo." + e.TableName + "\". " + e.MessageText + ". " + e.Detail;
                    break;
                case "23514":
                    number = 547;
                    msg = "The statement conflicted with the CHECK constraint \"" + e.ConstraintName + "\". The conflict occurred in table \"dbo." + e.TableName + "\".";
                    break;
                default:
                    if (!string.IsNullOrEmpty(e.Detail)) msg += " (" + e.Detail + ")";
                    break;
            }
            Error(w, number, msg, inProc, sql);
            if (e.SqlState == "42883" || e.SqlState == "42P13") procCache.Clear();
            return e.SqlState.StartsWith("23") ? Flow.Next : Flow.Abort;
        }

        // Runs f; inside an explicit transaction, under a savepoint so that a failed statement
        // does not abort the PostgreSQL transaction.
        T Guarded<T>(Func<T> f)
        {
            if (!inTran) return f();
            Exec("SAVEPOINT tsql_sp");
            try
            {
                var r = f();
                Exec("RELEASE SAVEPOINT tsql_sp");
                return r;
            }
            catch (Exception)
            {
                try { Exec("ROLLBACK TO SAVEPOINT tsql_sp"); Exec("RELEASE SAVEPOINT tsql_sp"); } catch (PostgresException) { }
                throw;
            }
        }

        NpgsqlCommand Command(string sql)
        {
            var cmd = new NpgsqlCommand(sql, pg);
            foreach (var p in curParams) cmd.Parameters.Add(p);
            if (Program.LogAll) Program.Log("#" + id + " " + sql + (curParams.Count > 0 ? "  -- " + string.Join(", ", curParams.Select(p => p.Value is DBNull ? "NULL" : TdsWriter.ToText(p.Value))) : ""));
            return cmd;
        }

        void BeginParams()
        {
            curParams = new List<NpgsqlParameter>();
            curIndex = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        }

        Flow ExecStmt(Stmt s, TdsWriter w, bool inProc)
        {
            try
            {
                switch (s)
                {
                    case SqlStmt q: return ExecSql(q, w, inProc);
                    case IfStmt i:
                        {
                            var st = EvalCond(i.Cond) ? i.Then : i.Else;
                            return st == null ? Flow.Next : ExecStmt(st, w, inProc);
                        }
                    case BlockStmt b: return ExecList(b.Body, w, inProc);
                    case DeclareStmt d:
                        foreach (var v in d.Vars)
                        {
                            var nv = new Var { Name = v.Name, Type = v.Type };
                            vars[v.Name] = nv;
                            if (v.Init != null) nv.Value = ConvertTo(nv.Type, EvalScalar(v.Init));
                        }
                        return Flow.Next;
                    case SetVarStmt sv:
                        {
                            if (!vars.TryGetValue(sv.Var, out var v)) throw new TsqlException("Must declare the scalar variable \"" + sv.Var + "\".", 137);
                            v.Value = ConvertTo(v.Type, EvalScalar(sv.Expr));
                            return Flow.Next;
                        }
                    case SetOptStmt so:
                        if (so.Option == "nocount") nocount = so.Value == "on";
                        return Flow.Next;
                    case ExecStmt e: return ExecProcText(e, w, inProc);
                    case TranStmt t:
                        if (t.Op == "begin") BeginTran(w, 0);
                        else if (t.Op == "commit") CommitTran(w);
                        else RollbackTran(w);
                        w.Done(DoneTok(inProc), Tds.DoneMore, (ushort)(t.Op == "begin" ? 0xD4 : 0xD5), 0);
                        return Flow.Next;
                    case ReturnStmt _: return Flow.Return;
                    case RaiseStmt r:
                        {
                            BeginParams();
                            var args = SplitArgs(r.Args);
                            string msg = args.Count > 0 ? Convert.ToString(EvalScalar(args[0]), CultureInfo.InvariantCulture) : "";
                            int sev = args.Count > 1 ? Convert.ToInt32(EvalScalar(args[1])) : 16;
                            if (sev > 10) Error(w, 50000, msg, inProc, curSql, (byte)Math.Min(sev, 16));
                            else { w.Message(false, 50000, (byte)sev, msg); }
                            return Flow.Next;
                        }
                }
                return Flow.Next;
            }
            catch (PostgresException e) { return PgError(w, e, inProc, curSql); }
            catch (TsqlException e) { Error(w, e.Number, e.Message, inProc, curSql); return Flow.Abort; }
            catch (InvalidCastException e) { Error(w, 245, "Conversion failed: " + e.Message, inProc, curSql); return Flow.Abort; }
            catch (FormatException e) { Error(w, 245, "Conversion failed: " + e.Message, inProc, curSql); return Flow.Abort; }
            catch (OverflowException e) { Error(w, 8115, "Arithmetic overflow error: " + e.Message, inProc, curSql); return Flow.Abort; }
        }

        static List<List<Node>> SplitArgs(List<Node> ns)
        {
            var r = new List<List<Node>>(); var cur = new List<Node>();
            foreach (var n in ns)
            {
                if (!n.IsGroup && n.Tok.K == TK.Comma) { r.Add(cur); cur = new List<Node>(); }
                else if (BatchParser.Sig(n)) cur.Add(n);
            }
            if (cur.Count > 0) r.Add(cur);
            return r;
        }

        bool EvalCond(List<Node> cond)
        {
            BeginParams();
            string sql = "SELECT CASE WHEN " + Translator.Expr(cond, this) + " THEN 1 ELSE 0 END";
            return Convert.ToInt32(Scalar(sql)) == 1;
        }

        object EvalScalar(List<Node> expr)
        {
            BeginParams();
            return Scalar("SELECT " + Translator.Expr(expr, this));
        }

        object Scalar(string sql)
        {
            return Guarded(() =>
            {
                using var cmd = Command(sql);
                using var r = cmd.ExecuteReader();
                object v = null;
                if (r.Read() && r.FieldCount > 0) v = r.IsDBNull(0) ? null : ReadVal(r, 0);
                return v;
            });
        }

        Flow ExecSql(SqlStmt s, TdsWriter w, bool inProc)
        {
            ushort curCmd = s.Kind switch { "insert" => Tds.CmdInsert, "update" => Tds.CmdUpdate, "delete" => Tds.CmdDelete, "select" => Tds.CmdSelect, _ => (ushort)0 };
            bool ddl = s.Kind == "create" || s.Kind == "drop" || s.Kind == "alter" || s.Kind == "truncate";
            // translation may read the catalog, so it runs under the savepoint too
            Guarded(() =>
            {
                BeginParams();
                var tr = Translator.Translate(s.Nodes, s.Kind, this);
                if (tr.Sql.Length == 0) return 0;
                curSql = tr.Sql;
                using var cmd = Command(tr.Sql);
                using var r = cmd.ExecuteReader();
                if (tr.AssignVars != null)
                {
                    object[] last = null; int n = 0;
                    while (r.Read()) { last = new object[r.FieldCount]; for (int i = 0; i < r.FieldCount; i++) last[i] = r.IsDBNull(i) ? null : ReadVal(r, i); n++; }
                    if (last != null)
                        for (int i = 0; i < tr.AssignVars.Count && i < last.Length; i++)
                        {
                            if (!vars.TryGetValue(tr.AssignVars[i], out var v)) throw new TsqlException("Must declare the scalar variable \"" + tr.AssignVars[i] + "\".", 137);
                            v.Value = ConvertTo(v.Type, last[i]);
                        }
                    rowCount = n;
                }
                else if (r.FieldCount > 0) SendResult(r, w, tr, DoneTok(inProc));
                else
                {
                    rowCount = Math.Max(0, r.RecordsAffected);
                    if (!ddl) w.Done(DoneTok(inProc), (ushort)(Tds.DoneMore | (nocount ? 0 : Tds.DoneCount)), curCmd == Tds.CmdSelect ? (ushort)0xC2 : curCmd, rowCount);
                }
                return 0;
            });
            lastError = 0;
            return Flow.Next;
        }

        // ---------------- results ----------------
        static object ReadVal(NpgsqlDataReader r, int i)
        {
            if (r.IsDBNull(i)) return DBNull.Value;
            try
            {
                var v = r.GetValue(i);
                if (v == null) return DBNull.Value;
                if (v is DateOnly d) return d.ToDateTime(TimeOnly.MinValue);
                if (v is TimeOnly t) return t.ToTimeSpan();
                return v;
            }
            catch (Exception)
            {
                try { return r.GetFieldValue<string>(i); } catch { return DBNull.Value; }
            }
        }

        HashSet<string> BigintColumns()
        {
            lock (bigintLock)
            {
                if (bigintColumns != null && (DateTime.UtcNow - bigintRead).TotalSeconds < 60) return bigintColumns;
            }
            var set = new HashSet<string>();
            using (var cmd = new NpgsqlCommand(@"SELECT DISTINCT lower(a.attname) FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid
                JOIN pg_namespace n ON n.oid = c.relnamespace WHERE a.atttypid = 20 AND a.attnum > 0 AND NOT a.attisdropped
                AND n.nspname NOT IN ('pg_catalog', 'information_schema') AND c.relkind IN ('r', 'v', 'm', 'p')", pg))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) set.Add(r.GetString(0));
            lock (bigintLock) { bigintColumns = set; bigintRead = DateTime.UtcNow; }
            return set;
        }

        static string MapName(string pgName, Translation tr)
        {
            if (pgName == "?column?") return "";
            if (pgName != pgName.ToLowerInvariant()) return pgName;
            string v;
            if (tr != null && tr.Names.TryGetValue(pgName, out v)) return v;
            if (tr != null && tr.Aliases.TryGetValue(pgName, out v)) return v;
            if (Program.SchemaNames.TryGetValue(pgName, out v)) return v;
            if (tr != null && tr.Others.TryGetValue(pgName, out v)) return v;
            return pgName;
        }

        void SendResult(NpgsqlDataReader r, TdsWriter w, Translation tr, byte doneTok)
        {
            int n = r.FieldCount;
            var rows = new List<object[]>();
            while (r.Read())
            {
                var vals = new object[n];
                for (int i = 0; i < n; i++) vals[i] = ReadVal(r, i);
                rows.Add(vals);
            }
            var fts = new Type[n]; var dtns = new string[n]; var names = new string[n];
            for (int i = 0; i < n; i++)
            {
                try { fts[i] = r.GetFieldType(i); } catch { fts[i] = typeof(string); }
                dtns[i] = r.GetDataTypeName(i);
                names[i] = r.GetName(i);
            }
            r.Close();
            var cols = new List<ColInfo>();
            for (int i = 0; i < n; i++)
            {
                Type ft = fts[i];
                string dtn = dtns[i];
                var c = new ColInfo { Name = tr?.ItemNames != null && tr.ItemNames.Count == n ? tr.ItemNames[i] : MapName(names[i], tr) };
                var nonNull = rows.Select(x => x[i]).Where(x => !(x is DBNull)).ToList();
                if (ft == typeof(bool)) c.Kind = ColKind.Bit;
                else if (ft == typeof(short)) c.Kind = ColKind.Int2;
                else if (ft == typeof(int)) c.Kind = ColKind.Int4;
                else if (ft == typeof(long))
                {
                    bool fits = nonNull.All(x => x is long l && l >= int.MinValue && l <= int.MaxValue);
                    c.Kind = fits && !BigintColumns().Contains(names[i].ToLowerInvariant()) ? ColKind.Int4 : ColKind.Int8;
                }
                else if (ft == typeof(byte) || ft == typeof(sbyte)) c.Kind = ColKind.Int2;
                else if (ft == typeof(float)) c.Kind = ColKind.Float4;
                else if (ft == typeof(double)) c.Kind = ColKind.Float8;
                else if (ft == typeof(decimal)) { c.Kind = ColKind.Decimal; c.Scale = DecimalScale(dtn, nonNull); }
                else if (ft == typeof(DateTime) || ft == typeof(DateTimeOffset) || ft == typeof(DateOnly)) c.Kind = ColKind.DateTime;
                else if (ft == typeof(byte[])) c.Kind = nonNull.Any(x => x is byte[] b && b.Length > 8000) ? ColKind.VarBinaryMax : ColKind.VarBinary;
                else if (ft == typeof(Guid)) c.Kind = ColKind.Guid;
                else
                {
                    foreach (var row in rows) if (!(row[i] is DBNull) && !(row[i] is string)) row[i] = ToDisplay(row[i]);
                    c.Kind = nonNull.Any(x => (x as string ?? ToDisplay(x)).Length > 4000) ? ColKind.NVarCharMax : ColKind.NVarChar;
                }
                cols.Add(c);
            }
            w.ColMetadata(cols);
            foreach (var row in rows) w.Row(cols, row);
            rowCount = rows.Count;
            w.Done(doneTok, (ushort)(Tds.DoneMore | (nocount ? 0 : Tds.DoneCount)), Tds.CmdSelect, rows.Count);
        }

        static string ToDisplay(object v)
        {
            if (v is TimeSpan ts) return ts.ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture);
            if (v is Array a && !(v is byte[])) return "{" + string.Join(",", a.Cast<object>().Select(x => TdsWriter.ToText(x))) + "}";
            return TdsWriter.ToText(v);
        }

        static int DecimalScale(string dtn, List<object> vals)
        {
            int s = -1;
            int p = dtn.IndexOf(',');
            if (p > 0 && dtn.EndsWith(")") && int.TryParse(dtn.Substring(p + 1, dtn.Length - p - 2), out var ds)) s = ds;
            if (s < 0)
            {
                s = 0;
                foreach (var v in vals) if (v is decimal d) s = Math.Max(s, (decimal.GetBits(d)[3] >> 16) & 0xFF);
            }
            s = Math.Min(s, 28);
            var max = System.Numerics.BigInteger.Pow(2, 96);
            while (s > 0 && vals.Any(v => v is decimal d && System.Numerics.BigInteger.Abs(TdsWriter.ScaledMantissa(d, s)) >= max)) s--;
            return s;
        }

        // ---------------- variables and parameters ----------------
        public int ParamFor(string variable)
        {
            if (!vars.TryGetValue(variable, out var v)) throw new TsqlException("Must declare the scalar variable \"" + variable + "\".", 137);
            if (curIndex.TryGetValue(v.Name, out var idx)) return idx;
            curParams.Add(MakeParam(v.Type, v.Value));
            idx = curParams.Count;
            curIndex[v.Name] = idx;
            return idx;
        }

        public string SysVar(string name)
        {
            switch (name)
            {
                case "identity": return "dbo.tsql_identity()";
                case "rowcount": return rowCount.ToString(CultureInfo.InvariantCulture);
                case "error": return lastError.ToString(CultureInfo.InvariantCulture);
                case "trancount": return inTran ? "1" : "0";
                case "spid": return (50 + id).ToString(CultureInfo.InvariantCulture);
                case "version": return "'Microsoft SQL Server 2019 (stand-in on PostgreSQL)'";
                case "servername": return "'standin'";
                case "fetch_status": return "-1";
            }
            return "NULL";
        }

        public List<string> InsertColumns(string table)
        {
            var cols = new List<string>();
            using var cmd = new NpgsqlCommand(@"SELECT a.attname FROM pg_attribute a WHERE a.attrelid = to_regclass($1) AND a.attnum > 0
                AND NOT a.attisdropped AND a.attidentity = '' AND a.attgenerated = ''
                AND NOT EXISTS (SELECT 1 FROM pg_attrdef d WHERE d.adrelid = a.attrelid AND d.adnum = a.attnum AND pg_get_expr(d.adbin, d.adrelid) LIKE 'nextval(%')
                ORDER BY a.attnum", pg);
            cmd.Parameters.Add(new NpgsqlParameter { Value = table, NpgsqlDbType = NpgsqlDbType.Text });
            using var r = cmd.ExecuteReader();
            while (r.Read()) cols.Add(r.GetString(0));
            return cols.Count > 0 ? cols : null;
        }

        readonly Dictionary<string, Dictionary<string, string>> colTypes = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public string ColumnType(string table, string column)
        {
            if (!colTypes.TryGetValue(table, out var d))
            {
                d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                using (var cmd = new NpgsqlCommand(@"SELECT a.attname, format_type(a.atttypid, NULL) FROM pg_attribute a
                    WHERE a.attrelid = to_regclass($1) AND a.attnum > 0 AND NOT a.attisdropped", pg))
                {
                    cmd.Parameters.Add(new NpgsqlParameter { Value = table, NpgsqlDbType = NpgsqlDbType.Text });
                    using var r = cmd.ExecuteReader();
                    while (r.Read()) d[r.GetString(0)] = r.GetString(1);
                }
                if (!table.StartsWith("\"#")) colTypes[table] = d;
            }
            return d.TryGetValue(column.Trim('"'), out var t) ? t : null;
        }

        public bool IsBlankString(string variable) =>
            vars.TryGetValue(variable, out var v) && Category(v.Type) == "str" && v.Value is string sv && sv.Length == 0;

        static string BaseType(string t)
        {
            t = (t ?? "").ToLowerInvariant();
            int p = t.IndexOf('(');
            return (p >= 0 ? t.Substring(0, p) : t).Trim();
        }

        static string Category(string t)
        {
            switch (BaseType(t))
            {
                case "int": case "integer": case "bigint": case "smallint": case "tinyint": return "int";
                case "bit": return "bit";
                case "decimal": case "numeric": case "dec": case "money": case "smallmoney": return "dec";
                case "float": case "real": return "float";
                case "datetime": case "smalldatetime": case "datetime2": case "datetimeoffset": case "date": return "datetime";
                case "varbinary": case "binary": case "image": case "timestamp": case "rowversion": return "bin";
                case "uniqueidentifier": return "guid";
            }
            return "str";
        }

        static NpgsqlParameter MakeParam(string type, object value)
        {
            var p = new NpgsqlParameter();
            object v = value ?? DBNull.Value;
            switch (Category(type))
            {
                case "int":
                    if (v is DBNull) { p.NpgsqlDbType = NpgsqlDbType.Integer; break; }
                    long l = Convert.ToInt64(v);
                    if (l >= int.MinValue && l <= int.MaxValue) { p.NpgsqlDbType = NpgsqlDbType.Integer; v = (int)l; }
                    else { p.NpgsqlDbType = NpgsqlDbType.Bigint; v = l; }
                    break;
                case "dec": p.NpgsqlDbType = NpgsqlDbType.Numeric; if (!(v is DBNull)) v = Convert.ToDecimal(v); break;
                case "float": p.NpgsqlDbType = NpgsqlDbType.Double; if (!(v is DBNull)) v = Convert.ToDouble(v); break;
                case "datetime":
                    p.NpgsqlDbType = NpgsqlDbType.Timestamp;
                    if (v is DateTime dt) v = DateTime.SpecifyKind(dt, DateTimeKind.Unspecified);
                    break;
                case "bin": p.NpgsqlDbType = NpgsqlDbType.Bytea; break;
                default:
                    p.NpgsqlDbType = NpgsqlDbType.Unknown;
                    if (!(v is DBNull)) v = TdsWriter.ToText(v);
                    break;
            }
            p.Value = v;
            return p;
        }

        static object ConvertTo(string type, object v)
        {
            if (v == null || v is DBNull) return null;
            var inv = CultureInfo.InvariantCulture;
            switch (Category(type))
            {
                case "int":
                    if (v is bool b) return b ? 1L : 0L;
                    if (v is string s) return long.Parse(s.Trim(), NumberStyles.Integer, inv);
                    if (v is decimal dm) return (long)decimal.Truncate(dm);
                    if (v is double db) return (long)Math.Truncate(db);
                    return Convert.ToInt64(v, inv);
                case "bit":
                    if (v is bool) return v;
                    if (v is string s2) return s2.Trim() == "1" || s2.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
                    return Convert.ToDecimal(v, inv) != 0;
                case "dec":
                    if (v is bool b2) return b2 ? 1m : 0m;
                    if (v is string s3) return decimal.Parse(s3.Trim(), NumberStyles.Float, inv);
                    return Convert.ToDecimal(v, inv);
                case "float":
                    if (v is string s4) return double.Parse(s4.Trim(), NumberStyles.Float, inv);
                    return Convert.ToDouble(v, inv);
                case "datetime":
                    if (v is DateTime) return v;
                    if (v is DateTimeOffset o) return o.LocalDateTime;
                    if (v is string s5) return ParseDate(s5);
                    return Convert.ToDateTime(v, inv);
                case "bin":
                    if (v is byte[]) return v;
                    return Encoding.UTF8.GetBytes(TdsWriter.ToText(v));
                case "guid":
                    return v is Guid ? v : Guid.Parse(v.ToString());
            }
            if (v is DateTime d) return d.ToString("yyyy-MM-dd HH:mm:ss", inv);
            return TdsWriter.ToText(v);
        }

        static DateTime ParseDate(string s)
        {
            s = s.Trim();
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
            if (DateTime.TryParseExact(s, new[] { "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy/M/d H:mm:ss", "yyyy-M-d H:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            throw new TsqlException("Conversion failed when converting date and/or time from character string.", 241);
        }

        // ---------------- RPC ----------------
        byte[] Rpc(byte[] d)
        {
            int p = Tds.SkipAllHeaders(d, out _);
            var r = new TdsReader(d, p);
            var w = new TdsWriter();
            while (!r.Eof)
            {
                ushort nl = r.U16();
                string name;
                if (nl == 0xFFFF)
                {
                    int pid = r.U16();
                    name = pid switch { 10 => "sp_executesql", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", 15 => "sp_unprepare", _ => "sp_procid" + pid };
                }
                else name = r.UStr(nl);
                r.U16();   // option flags
                var ps = new List<RpcParam>();
                while (!r.Eof)
                {
                    byte b = d[r.Pos];
                    if (b == 0x80 || b == 0xFF || b == 0xFE) { r.Pos++; break; }
                    var rp = new RpcParam { Name = r.BVarChar(), Ordinal = ps.Count };
                    rp.Output = (r.U8() & 1) != 0;
                    rp.Type = r.TypeInfo();
                    rp.Value = r.Value(rp.Type);
                    ps.Add(rp);
                }
                vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
                curSql = name;
                RunRpc(name, ps, w);
            }
            w.FinalizeLastDone(Tds.TokDoneProc);
            return w.ToArray();
        }

        static string StripOwner(string name)
        {
            var parts = name.Split('.');
            string last = parts[parts.Length - 1].Trim();
            if (last.StartsWith("[") && last.EndsWith("]")) last = last.Substring(1, last.Length - 2);
            if (last.StartsWith("\"") && last.EndsWith("\"")) last = last.Substring(1, last.Length - 2);
            return last;
        }

        int preparedCounter;
        readonly Dictionary<int, (string sql, string defs)> prepared = new Dictionary<int, (string, string)>();

        void RunRpc(string name, List<RpcParam> ps, TdsWriter w)
        {
            string lname = StripOwner(name).ToLowerInvariant();
            switch (lname)
            {
                case "sp_executesql":
                    {
                        string stmt = ps.Count > 0 ? ps[0].Value as string : null;
                        string defs = ps.Count > 1 ? ps[1].Value as string : null;
                        ExecuteSql(stmt ?? "", defs, ps.Skip(2).ToList(), w);
                        return;
                    }
                case "sp_prepexec":
                case "sp_prepare":
                    {
                        // @handle OUTPUT, @params, @stmt, values...
                        int h = ++preparedCounter;
                        string defs = ps.Count > 1 ? ps[1].Value as string : null;
                        string stmt = ps.Count > 2 ? ps[2].Value as string : "";
                        prepared[h] = (stmt, defs);
                        if (lname == "sp_prepare")
                        {
                            w.ReturnStatus(0);
                            w.ReturnValue(0, ps[0].Name, new ColInfo { Kind = ColKind.Int4 }, h);
                            w.Done(Tds.TokDoneProc, Tds.DoneMore, 0, 0);
                            return;
                        }
                        ExecuteSql(stmt, defs, ps.Skip(3).ToList(), w, (ps[0], h));
                        return;
                    }
                case "sp_execute":
                    {
                        int h = Convert.ToInt32(ps[0].Value);
                        if (!prepared.TryGetValue(h, out var pr)) { Error(w, 8179, "Could not find prepared statement with handle " + h + ".", true, ""); w.Done(Tds.TokDoneProc, Tds.DoneError | Tds.DoneMore, 0, 0); return; }
                        ExecuteSql(pr.sql, pr.defs, ps.Skip(1).ToList(), w);
                        return;
                    }
                case "sp_unprepare":
                    prepared.Remove(Convert.ToInt32(ps.Count > 0 ? ps[0].Value : 0));
                    w.ReturnStatus(0);
                    w.Done(Tds.TokDoneProc, Tds.DoneMore, 0, 0);
                    return;
                case "sp_reset_connection":
                    Reset();
                    w.Done(Tds.TokDoneProc, Tds.DoneMore, 0, 0);
                    return;
            }
            CallProcRpc(lname, ps, w);
        }

        void ExecuteSql(string stmt, string defs, List<RpcParam> values, TdsWriter w, (RpcParam p, int h)? handle = null)
        {
            var declared = new List<(string name, string type, bool output)>();
            if (!string.IsNullOrWhiteSpace(defs))
            {
                foreach (var part in SplitArgs(Lexer.Parse(defs)))
                {
                    if (part.Count == 0 || part[0].IsGroup || part[0].Tok.K != TK.Var) continue;
                    string t = part.Count > 1 && !part[1].IsGroup ? part[1].Tok.T : "nvarchar";
                    if (part.Count > 2 && part[2].IsGroup) t += part[2].ToString();
                    bool output = part.Any(x => BatchParser.Kw(x) == "output" || BatchParser.Kw(x) == "out");
                    declared.Add((part[0].Tok.T, t, output));
                    vars[part[0].Tok.T] = new Var { Name = part[0].Tok.T, Type = t };
                }
            }
            for (int i = 0; i < values.Count; i++)
            {
                var rp = values[i];
                string name = string.IsNullOrEmpty(rp.Name) && i < declared.Count ? declared[i].name : rp.Name;
                if (!vars.TryGetValue(name, out var v)) vars[name] = v = new Var { Name = name, Type = TypeName(rp.Type) };
                try { v.Value = ConvertTo(v.Type, rp.Value is DBNull ? null : rp.Value); }
                catch (Exception e) when (!(e is TsqlException)) { Error(w, 8114, "Error converting parameter " + name + ": " + e.Message, true, stmt); w.Done(Tds.TokDoneProc, Tds.DoneError | Tds.DoneMore, 0, 0); return; }
            }
            var flow = RunText(stmt, w, true);
            w.ReturnStatus(0);
            if (handle != null) w.ReturnValue(handle.Value.p.Ordinal, handle.Value.p.Name, new ColInfo { Kind = ColKind.Int4 }, handle.Value.h);
            foreach (var rp in values.Where(x => x.Output))
            {
                vars.TryGetValue(rp.Name, out var v);
                w.ReturnValue(rp.Ordinal, rp.Name, ColFor(rp.Type, v?.Value), v?.Value);
            }
            w.Done(Tds.TokDoneProc, Tds.DoneMore, 0, 0);
        }

        static string TypeName(TdsType t)
        {
            switch (t.Code)
            {
                case 0x30: case 0x34: case 0x38: case 0x7F: case 0x26: return t.Len == 8 ? "bigint" : "int";
                case 0x32: case 0x68: return "bit";
                case 0x37: case 0x3F: case 0x6A: case 0x6C: case 0x3C: case 0x7A: case 0x6E: return "decimal";
                case 0x3B: case 0x3E: case 0x6D: return "float";
                case 0x3A: case 0x3D: case 0x6F: case 0x28: case 0x2A: case 0x2B: return "datetime";
                case 0x24: return "uniqueidentifier";
            }
            if (t.IsBinary) return "varbinary";
            return "nvarchar";
        }

        static ColInfo ColFor(TdsType t, object v)
        {
            var c = new ColInfo();
            switch (t.Code)
            {
                case 0x30: c.Kind = ColKind.Int1; break;
                case 0x34: c.Kind = ColKind.Int2; break;
                case 0x38: c.Kind = ColKind.Int4; break;
                case 0x7F: c.Kind = ColKind.Int8; break;
                case 0x26: c.Kind = t.Len == 1 ? ColKind.Int1 : t.Len == 2 ? ColKind.Int2 : t.Len == 8 ? ColKind.Int8 : ColKind.Int4; break;
                case 0x32: case 0x68: c.Kind = ColKind.Bit; break;
                case 0x3B: c.Kind = ColKind.Float4; break;
                case 0x3E: c.Kind = ColKind.Float8; break;
                case 0x6D: c.Kind = t.Len == 4 ? ColKind.Float4 : ColKind.Float8; break;
                case 0x37: case 0x3F: case 0x6A: case 0x6C: c.Kind = ColKind.Decimal; c.Scale = t.Scale; break;
                case 0x3C: case 0x7A: case 0x6E: c.Kind = ColKind.Decimal; c.Scale = 4; break;
                case 0x3A: case 0x3D: case 0x6F: case 0x28: case 0x2A: case 0x2B: c.Kind = ColKind.DateTime; break;
                case 0x24: c.Kind = ColKind.Guid; break;
                default:
                    if (t.IsBinary) c.Kind = v is byte[] b && b.Length > 8000 ? ColKind.VarBinaryMax : ColKind.VarBinary;
                    else c.Kind = t.Plp || (v != null && TdsWriter.ToText(v).Length > 4000) ? ColKind.NVarCharMax : ColKind.NVarChar;
                    break;
            }
            return c;
        }

        // ---------------- stored procedures ----------------
        ProcInfo GetProc(string lname)
        {
            if (procCache.TryGetValue(lname, out var pi)) return pi;
            using var cmd = new NpgsqlCommand(@"SELECT p.prokind::text, p.proretset, format_type(p.prorettype, NULL),
                    coalesce(p.proargnames, '{}'::text[]), coalesce(p.proargmodes::text[], '{}'::text[]),
                    ARRAY(SELECT format_type(t, NULL) FROM unnest(coalesce(p.proallargtypes, p.proargtypes::oid[])) WITH ORDINALITY u(t, o) ORDER BY o)
                FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
                WHERE n.nspname = 'dbo' AND p.proname = $1 ORDER BY p.oid", pg);
            cmd.Parameters.Add(new NpgsqlParameter { Value = lname, NpgsqlDbType = NpgsqlDbType.Text });
            using var r = cmd.ExecuteReader();
            if (!r.Read()) return null;
            pi = new ProcInfo { Name = lname, Kind = r.GetString(0)[0], RetSet = r.GetBoolean(1), RetType = r.GetString(2) };
            var names = (string[])r.GetValue(3);
            var modes = (string[])r.GetValue(4);
            var types = (string[])r.GetValue(5);
            for (int i = 0; i < types.Length; i++)
                pi.Params.Add(new ProcParam { Name = i < names.Length ? names[i] : "", Mode = i < modes.Length ? modes[i][0] : 'i', Type = types[i] });
            procCache[lname] = pi;
            return pi;
        }

        void CallProcRpc(string lname, List<RpcParam> ps, TdsWriter w)
        {
            var info = GetProc(lname);
            if (info == null)
            {
                Error(w, 2812, "Could not find stored procedure '" + lname + "'.", true, lname);
                w.Done(Tds.TokDoneProc, Tds.DoneError | Tds.DoneMore, 0, 0);
                return;
            }
            BeginParams();
            var args = new List<string>();
            var inputs = info.Params.Where(p => p.Mode == 'i' || p.Mode == 'b' || (info.Kind == 'p' && p.Mode == 'o')).ToList();
            int pos = 0;
            foreach (var rp in ps)
            {
                string pname = rp.Name.TrimStart('@').ToLowerInvariant();
                ProcParam pp = pname.Length == 0 ? (pos < inputs.Count ? inputs[pos] : null) : inputs.FirstOrDefault(x => x.Name == pname);
                pos++;
                if (pp == null)
                {
                    if (pname == "return_value") continue;
                    Error(w, 8145, rp.Name + " is not a parameter for procedure " + lname + ".", true, lname);
                    w.Done(Tds.TokDoneProc, Tds.DoneError | Tds.DoneMore, 0, 0);
                    return;
                }
                curParams.Add(MakeParam(TypeName(rp.Type), rp.Value is DBNull ? null : rp.Value));
                args.Add(pp.Name + " => $" + curParams.Count + "::" + pp.Type);
            }
            int status = 0;
            Dictionary<string, object> outs;
            try
            {
                outs = CallProc(info, args, w, true, out status);
            }
            catch (PostgresException e) { PgError(w, e, true, curSql); w.Done(Tds.TokDoneProc, Tds.DoneError | Tds.DoneMore, 0, 0); return; }
            catch (TsqlException e) { Error(w, e.Number, e.Message, true, curSql); w.Done(Tds.TokDoneProc, Tds.DoneError | Tds.DoneMore, 0, 0); return; }
            w.ReturnStatus(status);
            foreach (var rp in ps.Where(x => x.Output))
            {
                string pname = rp.Name.TrimStart('@').ToLowerInvariant();
                object v = outs.TryGetValue(pname, out var ov) ? ov : rp.Value;
                w.ReturnValue(rp.Ordinal, rp.Name, ColFor(rp.Type, v), v);
            }
            w.Done(Tds.TokDoneProc, Tds.DoneMore, 0, 0);
        }

        // Calls dbo.<name>(args) and applies the convention; result sets are written to w.
        Dictionary<string, object> CallProc(ProcInfo info, List<string> args, TdsWriter w, bool inProc, out int status)
        {
            status = 0;
            var outs = new Dictionary<string, object>();
            var outCols = info.Params.Where(p => p.Mode == 'o' || p.Mode == 'b').ToList();
            if (info.Kind == 'p')
                foreach (var p in info.Params.Where(p => p.Mode == 'o'))
                    if (!args.Any(a => a.StartsWith(p.Name + " =>"))) args.Add(p.Name + " => NULL::" + p.Type);
            string sql = (info.Kind == 'p' ? "CALL dbo." : "SELECT * FROM dbo.") + info.Name + "(" + string.Join(", ", args) + ")";
            curSql = sql;
            bool ownTran = info.UsesCursor && !inTran;
            if (ownTran) Exec("BEGIN");
            int st = 0;
            try
            {
                Guarded(() =>
                {
                    var cursors = new List<string>();
                    using (var cmd = Command(sql))
                    using (var r = cmd.ExecuteReader())
                    {
                        bool table = info.Params.Any(p => p.Mode == 't') || (info.RetSet && info.RetType != "refcursor");
                        if (table) SendResult(r, w, null, Tds.TokDoneInProc);
                        else if (outCols.Count > 0)
                        {
                            if (r.Read())
                                for (int i = 0; i < r.FieldCount; i++)
                                {
                                    string n = r.GetName(i).ToLowerInvariant();
                                    object v = r.IsDBNull(i) ? null : ReadVal(r, i);
                                    if (n == "return_value") st = v == null ? 0 : Convert.ToInt32(v);
                                    else if (r.GetDataTypeName(i) == "refcursor") { if (v != null) cursors.Add(v.ToString()); }
                                    else outs[n] = v;
                                }
                        }
                        else if (info.RetType == "refcursor") { while (r.Read()) if (!r.IsDBNull(0)) cursors.Add(r.GetString(0)); }
                        else if (info.RetType == "integer" || info.RetType == "smallint" || info.RetType == "bigint")
                        { if (r.Read() && !r.IsDBNull(0)) st = Convert.ToInt32(r.GetValue(0)); }
                        else if (info.RetType == "void") { while (r.Read()) { } }
                        else SendResult(r, w, null, Tds.TokDoneInProc);
                    }
                    foreach (var c in cursors)
                    {
                        string q = "\"" + c.Replace("\"", "\"\"") + "\"";
                        using (var fc = new NpgsqlCommand("FETCH ALL FROM " + q, pg))
                        using (var fr = fc.ExecuteReader())
                            SendResult(fr, w, null, Tds.TokDoneInProc);
                        Exec("CLOSE " + q);
                    }
                    return 0;
                });
                if (ownTran) Exec("COMMIT");
            }
            catch
            {
                if (ownTran) { try { Exec("ROLLBACK"); } catch (PostgresException) { } }
                throw;
            }
            status = st;
            return outs;
        }

        Flow ExecProcText(ExecStmt e, TdsWriter w, bool inProc)
        {
            if (e.Dynamic != null)
            {
                BeginParams();
                string text = Convert.ToString(Scalar("SELECT " + Translator.Expr(e.Dynamic, this)), CultureInfo.InvariantCulture) ?? "";
                var saved = curSql;
                var f = RunText(text, w, inProc);
                curSql = saved;
                return f == Flow.Abort ? Flow.Abort : Flow.Next;
            }
            string lname = StripOwner(e.Proc).ToLowerInvariant();
            if (lname == "sp_executesql") throw new TsqlException("EXEC sp_executesql inside a batch is not supported by the stand-in");
            var info = GetProc(lname);
            if (info == null) throw new TsqlException("Could not find stored procedure '" + e.Proc + "'.", 2812);
            BeginParams();
            var inputs = info.Params.Where(p => p.Mode == 'i' || p.Mode == 'b' || (info.Kind == 'p' && p.Mode == 'o')).ToList();
            var args = new List<string>();
            var outVars = new List<(string param, string var)>();
            for (int i = 0; i < e.Args.Count; i++)
            {
                var a = e.Args[i];
                ProcParam pp = a.Name == null ? (i < inputs.Count ? inputs[i] : null) : inputs.FirstOrDefault(x => x.Name == a.Name.TrimStart('@').ToLowerInvariant());
                if (pp == null) throw new TsqlException((a.Name ?? "argument " + (i + 1)) + " is not a parameter for procedure " + lname + ".", 8145);
                if (a.Value.Count == 1 && BatchParser.Kw(a.Value[0]) == "default") continue;
                args.Add(pp.Name + " => (" + Translator.Expr(a.Value, this) + ")::" + pp.Type);
                if (a.Output && a.Value.Count == 1 && !a.Value[0].IsGroup && a.Value[0].Tok.K == TK.Var) outVars.Add((pp.Name, a.Value[0].Tok.T));
            }
            var outs = CallProc(info, args, w, inProc, out int status);
            foreach (var (param, v) in outVars)
                if (outs.TryGetValue(param, out var val) && vars.TryGetValue(v, out var vv)) vv.Value = ConvertTo(vv.Type, val);
            if (e.ReturnVar != null && vars.TryGetValue(e.ReturnVar, out var rv)) rv.Value = ConvertTo(rv.Type, status);
            lastError = 0;
            return Flow.Next;
        }

        // ---------------- transactions ----------------
        byte[] TransMgr(byte[] d)
        {
            int p = Tds.SkipAllHeaders(d, out _);
            var r = new TdsReader(d, p);
            var w = new TdsWriter();
            int type = r.U16();
            try
            {
                switch (type)
                {
                    case 5: { int iso = r.U8(); r.BVarChar(); BeginTran(w, iso); break; }
                    case 7:
                        {
                            r.BVarChar(); int flags = r.U8();
                            CommitTran(w);
                            if ((flags & 1) != 0) { int iso = r.U8(); r.BVarChar(); BeginTran(w, iso); }
                            break;
                        }
                    case 8:
                        {
                            string name = r.BVarChar(); int flags = r.U8();
                            if (name.Length > 0 && inTran) Exec("ROLLBACK TO SAVEPOINT \"" + name.Replace("\"", "\"\"") + "\"");
                            else RollbackTran(w);
                            if ((flags & 1) != 0) { int iso = r.U8(); r.BVarChar(); BeginTran(w, iso); }
                            break;
                        }
                    case 9:
                        {
                            string name = r.BVarChar();
                            if (!inTran) throw new TsqlException("The SAVE TRANSACTION request has no corresponding BEGIN TRANSACTION.", 628);
                            Exec("SAVEPOINT \"" + name.Replace("\"", "\"\"") + "\"");
                            break;
                        }
                    default: throw new TsqlException("Unsupported transaction manager request " + type);
                }
                w.Done(Tds.TokDone, Tds.DoneFinal, 0, 0);
            }
            catch (PostgresException e) { PgError(w, e, false, "transaction request " + type); w.FinalizeLastDone(); }
            catch (TsqlException e) { Error(w, e.Number, e.Message, false, "transaction request " + type); w.FinalizeLastDone(); }
            return w.ToArray();
        }

        void BeginTran(TdsWriter w, int iso)
        {
            if (inTran) throw new TsqlException("A transaction is already open on this connection (nested transactions are not supported by the stand-in).", 3902);
            string level = iso switch { 1 => " ISOLATION LEVEL READ UNCOMMITTED", 3 => " ISOLATION LEVEL REPEATABLE READ", 4 => " ISOLATION LEVEL SERIALIZABLE", 5 => " ISOLATION LEVEL REPEATABLE READ", _ => "" };
            Exec("BEGIN" + level);
            inTran = true;
            tranDesc = ++tranCounter + ((long)id << 32);
            w.EnvChange(8, BitConverter.GetBytes(tranDesc), new byte[0], true);
        }

        void CommitTran(TdsWriter w)
        {
            if (!inTran) throw new TsqlException("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3902);
            inTran = false;
            try { Exec("COMMIT"); }
            finally { w.EnvChange(9, new byte[0], BitConverter.GetBytes(tranDesc), true); }
        }

        void RollbackTran(TdsWriter w)
        {
            if (!inTran) throw new TsqlException("The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3903);
            inTran = false;
            try { Exec("ROLLBACK"); }
            finally { w.EnvChange(10, new byte[0], BitConverter.GetBytes(tranDesc), true); }
        }
    }
}
