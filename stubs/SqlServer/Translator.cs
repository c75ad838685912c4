// Stand-in for Microsoft SQL Server: T-SQL -> PostgreSQL translation.
// A tokenizer builds a tree of parenthesised groups; a small statement parser splits a batch into
// statements (IF/ELSE, BEGIN..END, DECLARE, SET, EXEC, SELECT/INSERT/UPDATE/DELETE, ...); each SQL
// statement is rewritten token by token. Built-ins that can be plain functions live in compat.sql.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum TK { Ws, Comment, Str, Num, Binary, Ident, QIdent, Var, SysVar, Op, LParen, RParen, Comma, Semi, Dot }

    sealed class Tok
    {
        public TK K; public string T; public string V; // T: text as written; V: value of a string / quoted identifier
        public override string ToString() => T;
    }

    sealed class Node
    {
        public Tok Tok; public List<Node> Kids;
        public bool IsGroup => Kids != null;
        public override string ToString() => IsGroup ? "(" + string.Concat(Kids) + ")" : Tok.T;
    }

    // ---- statements produced by the batch parser ----
    abstract class Stmt { }
    sealed class SqlStmt : Stmt { public List<Node> Nodes; public string Kind; }
    sealed class IfStmt : Stmt { public List<Node> Cond; public Stmt Then, Else; }
    sealed class BlockStmt : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    sealed class DeclareStmt : Stmt { public List<(string Name, string Type, List<Node> Init)> Vars = new List<(string, string, List<Node>)>(); }
    sealed class SetVarStmt : Stmt { public string Var; public List<Node> Expr; }
    sealed class SetOptStmt : Stmt { public string Option; public string Value; }
    sealed class ExecStmt : Stmt { public string ReturnVar; public string Proc; public List<ExecArg> Args = new List<ExecArg>(); public List<Node> Dynamic; }
    sealed class ExecArg { public string Name; public List<Node> Value; public bool Output; }
    sealed class TranStmt : Stmt { public string Op; }
    sealed class ReturnStmt : Stmt { public List<Node> Expr; }
    sealed class RaiseStmt : Stmt { public List<Node> Args; }
    sealed class NoopStmt : Stmt { }

    static class Lexer
    {
        static bool IsWordStart(char c) => char.IsLetter(c) || c == '_';
        static bool IsWord(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#' || c == '@';

        public static List<Tok> Tokenize(string s)
        {
            var r = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                int st = i;
                if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; r.Add(new Tok { K = TK.Ws, T = " " }); continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; r.Add(new Tok { K = TK.Comment, T = " " }); continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int depth = 0;
                    while (i < n)
                    {
                        if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { depth++; i += 2; }
                        else if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; }
                        else i++;
                    }
                    r.Add(new Tok { K = TK.Comment, T = " " }); continue;
                }
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; st = i; }
                if (c == '\'')
                {
                    var sb = new StringBuilder(); i++;
                    while (i < n)
                    {
                        if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    r.Add(new Tok { K = TK.Str, T = s.Substring(st, i - st), V = sb.ToString() }); continue;
                }
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder(); i++;
                    while (i < n)
                    {
                        if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    r.Add(new Tok { K = TK.QIdent, T = s.Substring(st, i - st), V = sb.ToString() }); continue;
                }
                if (c == '@')
                {
                    bool sys = i + 1 < n && s[i + 1] == '@';
                    i += sys ? 2 : 1;
                    while (i < n && IsWord(s[i])) i++;
                    r.Add(new Tok { K = sys ? TK.SysVar : TK.Var, T = s.Substring(st, i - st) }); continue;
                }
                if (c == '#' && i + 1 < n && (IsWord(s[i + 1])))
                {
                    i++; while (i < n && IsWord(s[i])) i++;
                    r.Add(new Tok { K = TK.Ident, T = s.Substring(st, i - st) }); continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                    {
                        i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++;
                        r.Add(new Tok { K = TK.Binary, T = s.Substring(st, i - st) }); continue;
                    }
                    while (i < n && char.IsDigit(s[i])) i++;
                    if (i < n && s[i] == '.') { i++; while (i < n && char.IsDigit(s[i])) i++; }
                    if (i < n && (s[i] == 'e' || s[i] == 'E'))
                    {
                        int j = i + 1;
                        if (j < n && (s[j] == '+' || s[j] == '-')) j++;
                        if (j < n && char.IsDigit(s[j])) { i = j; while (i < n && char.IsDigit(s[i])) i++; }
                    }
                    r.Add(new Tok { K = TK.Num, T = s.Substring(st, i - st) }); continue;
                }
                if (IsWordStart(c))
                {
                    while (i < n && IsWord(s[i]) && s[i] != '@') i++;
                    r.Add(new Tok { K = TK.Ident, T = s.Substring(st, i - st) }); continue;
                }
                switch (c)
                {
                    case '(': r.Add(new Tok { K = TK.LParen, T = "(" }); i++; continue;
                    case ')': r.Add(new Tok { K = TK.RParen, T = ")" }); i++; continue;
                    case ',': r.Add(new Tok { K = TK.Comma, T = "," }); i++; continue;
                    case ';': r.Add(new Tok { K = TK.Semi, T = ";" }); i++; continue;
                    case '.': r.Add(new Tok { K = TK.Dot, T = "." }); i++; continue;
                }
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "!<" || two == "!>" || two == "||"
                    || two == "+=" || two == "-=" || two == "*=" || two == "/=" || two == "::")
                { r.Add(new Tok { K = TK.Op, T = two }); i += 2; continue; }
                r.Add(new Tok { K = TK.Op, T = c.ToString() }); i++;
            }
            return r;
        }

        public static List<Node> Tree(List<Tok> toks)
        {
            var root = new List<Node>();
            var stack = new Stack<List<Node>>();
            var cur = root;
            foreach (var t in toks)
            {
                if (t.K == TK.LParen) { var g = new Node { Kids = new List<Node>() }; cur.Add(g); stack.Push(cur); cur = g.Kids; }
                else if (t.K == TK.RParen) { if (stack.Count > 0) cur = stack.Pop(); }
                else cur.Add(new Node { Tok = t });
            }
            return root;
        }

        public static List<Node> Parse(string sql) => Tree(Tokenize(sql));
    }

    static class BatchParser
    {
        static readonly HashSet<string> StopKw = new HashSet<string> {
            "select", "insert", "update", "delete", "declare", "set", "if", "else", "exec", "execute", "begin", "end",
            "return", "print", "while", "create", "drop", "alter", "truncate", "commit", "rollback", "raiserror", "use", "merge", "with" };

        public static string Kw(Node n) => n != null && !n.IsGroup && n.Tok.K == TK.Ident ? n.Tok.T.ToLowerInvariant() : null;
        public static bool Sig(Node n) => n.IsGroup || (n.Tok.K != TK.Ws && n.Tok.K != TK.Comment);

        static int NextSig(List<Node> ns, int i) { while (i < ns.Count && !Sig(ns[i])) i++; return i; }

        public static List<Stmt> ParseBatch(string sql)
        {
            var ns = Lexer.Parse(sql);
            int i = 0;
            return ParseBlock(ns, ref i, false);
        }

        static List<Stmt> ParseBlock(List<Node> ns, ref int i, bool inBeginEnd)
        {
            var r = new List<Stmt>();
            while (true)
            {
                i = NextSig(ns, i);
                while (i < ns.Count && !ns[i].IsGroup && ns[i].Tok.K == TK.Semi) i = NextSig(ns, i + 1);
                if (i >= ns.Count) break;
                if (inBeginEnd && Kw(ns[i]) == "end") { i++; break; }
                r.Add(ParseOne(ns, ref i));
            }
            return r;
        }

        static Stmt ParseOne(List<Node> ns, ref int i)
        {
            i = NextSig(ns, i);
            while (i < ns.Count && !ns[i].IsGroup && ns[i].Tok.K == TK.Semi) i = NextSig(ns, i + 1);
            if (i >= ns.Count) return new NoopStmt();
            string kw = Kw(ns[i]);
            switch (kw)
            {
                case "if":
                    {
                        i++;
                        var cond = Collect(ns, ref i, "if", false);
                        var ifs = new IfStmt { Cond = cond, Then = ParseOne(ns, ref i) };
                        int j = NextSig(ns, i);
                        while (j < ns.Count && !ns[j].IsGroup && ns[j].Tok.K == TK.Semi) j = NextSig(ns, j + 1);
                        if (j < ns.Count && Kw(ns[j]) == "else") { i = j + 1; ifs.Else = ParseOne(ns, ref i); }
                        return ifs;
                    }
                case "begin":
                    {
                        int j = NextSig(ns, i + 1);
                        string k2 = j < ns.Count ? Kw(ns[j]) : null;
                        if (k2 == "tran" || k2 == "transaction") { i = j + 1; SkipName(ns, ref i); return new TranStmt { Op = "begin" }; }
                        if (k2 == "try" || k2 == "catch") throw new TsqlException("BEGIN " + k2.ToUpperInvariant() + " is not supported by the stand-in");
                        i++;
                        var b = new BlockStmt();
                        b.Body = ParseBlock(ns, ref i, true);
                        return b;
                    }
                case "commit":
                case "rollback":
                    {
                        i++;
                        int j = NextSig(ns, i);
                        string k2 = j < ns.Count ? Kw(ns[j]) : null;
                        if (k2 == "tran" || k2 == "transaction" || k2 == "work") { i = j + 1; SkipName(ns, ref i); }
                        return new TranStmt { Op = kw };
                    }
                case "declare": return ParseDeclare(ns, ref i);
                case "set":
                    {
                        int j = NextSig(ns, i + 1);
                        if (j < ns.Count && !ns[j].IsGroup && ns[j].Tok.K == TK.Var)
                        {
                            string v = ns[j].Tok.T;
                            int k = NextSig(ns, j + 1);
                            if (k >= ns.Count || ns[k].IsGroup || ns[k].Tok.K != TK.Op) throw new TsqlException("Incorrect syntax near '" + v + "'.");
                            string op = ns[k].Tok.T;
                            i = k + 1;
                            var expr = Collect(ns, ref i, "setvar", false);
                            if (op != "=")
                            {
                                // @x += e  ->  @x = @x + (e)
                                expr = new List<Node> { new Node { Tok = new Tok { K = TK.Var, T = v } }, new Node { Tok = new Tok { K = TK.Op, T = op.Substring(0, 1) } }, new Node { Kids = expr } };
                            }
                            return new SetVarStmt { Var = v, Expr = expr };
                        }
                        i++;
                        var opt = Collect(ns, ref i, "setopt", false);
                        var words = opt.Where(x => Sig(x) && !(!x.IsGroup && x.Tok.K == TK.Semi)).Select(x => x.ToString()).ToList();
                        return new SetOptStmt { Option = words.Count > 0 ? words[0].ToLowerInvariant() : "", Value = words.Count > 1 ? words[words.Count - 1].ToLowerInvariant() : "" };
                    }
                case "exec":
                case "execute": return ParseExec(ns, ref i);
                case "return":
                    {
                        i++;
                        var e = Collect(ns, ref i, "return", false);
                        return new ReturnStmt { Expr = e.Any(Sig) ? e : null };
                    }
                case "print":
                    i++; Collect(ns, ref i, "print", false); return new NoopStmt();
                case "raiserror":
                    {
                        i++;
                        var e = Collect(ns, ref i, "raiserror", false);
                        var g = e.FirstOrDefault(x => x.IsGroup);
                        return new RaiseStmt { Args = g?.Kids ?? e };
                    }
                case "use":
                    i++; Collect(ns, ref i, "use", false); return new NoopStmt();
                case "while":
                    throw new TsqlException("WHILE is not supported by the stand-in");
                case "end":
                    i++; return new NoopStmt();
            }
            {
                string kind = kw ?? "";
                var nodes = Collect(ns, ref i, kind, true);
                return new SqlStmt { Nodes = nodes, Kind = kind };
            }
        }

        static void SkipName(List<Node> ns, ref int i)
        {
            int j = NextSig(ns, i);
            if (j < ns.Count && !ns[j].IsGroup && (ns[j].Tok.K == TK.Ident || ns[j].Tok.K == TK.Var) && !StopKw.Contains(Kw(ns[j]) ?? "")) i = j + 1;
        }

        // Collects the nodes of one statement (or expression) until the next statement keyword at this level.
        static List<Node> Collect(List<Node> ns, ref int i, string kind, bool includeFirst)
        {
            int start = i;
            if (includeFirst) i++;
            int caseDepth = 0;
            bool seenValues = false, seenSelect = kind == "select", seenSet = false, seenMain = false;
            string prev = includeFirst ? kind : null;
            while (i < ns.Count)
            {
                var nd = ns[i];
                string k = Kw(nd);
                if (k != null)
                {
                    if (k == "case") caseDepth++;
                    else if (k == "end") { if (caseDepth > 0) caseDepth--; else break; }
                    else if (caseDepth == 0 && StopKw.Contains(k))
                    {
                        bool cont = false;
                        if (k == "select")
                        {
                            if (prev == "union" || prev == "all" || prev == "except" || prev == "intersect") cont = true;
                            else if (kind == "insert" && !seenValues && !seenSelect) { cont = true; seenSelect = true; }
                            else if (kind == "with" && !seenMain) { cont = true; seenMain = true; }
                        }
                        else if (k == "set" && kind == "update" && !seenSet) { cont = true; seenSet = true; }
                        else if ((k == "insert" || k == "update" || k == "delete") && kind == "with" && !seenMain) { cont = true; seenMain = true; }
                        else if (k == "with" && (kind == "select" || kind == "update" || kind == "delete" || kind == "insert")) cont = true; // table hints, WITH TIES
                        else if (k == "exec" || k == "execute") { if (kind == "insert" && !seenValues && !seenSelect) { cont = true; seenSelect = true; } }
                        if (!cont) break;
                    }
                    if (k == "values") seenValues = true;
                }
                if (Sig(nd)) prev = k ?? (nd.IsGroup ? "()" : nd.Tok.T);
                i++;
            }
            return ns.GetRange(start, i - start);
        }

        static Stmt ParseDeclare(List<Node> ns, ref int i)
        {
            var d = new DeclareStmt();
            i = NextSig(ns, i + 1);
            while (i < ns.Count)
            {
                if (ns[i].IsGroup || ns[i].Tok.K != TK.Var) throw new TsqlException("Incorrect syntax near 'DECLARE'.");
                string name = ns[i].Tok.T;
                i = NextSig(ns, i + 1);
                if (Kw(ns[i]) == "as") i = NextSig(ns, i + 1);
                if (i >= ns.Count) throw new TsqlException("Incorrect syntax near '" + name + "'.");
                string type = Kw(ns[i]) ?? ns[i].ToString().ToLowerInvariant();
                if (type == "table") throw new TsqlException("table variables are not supported by the stand-in");
                i++;
                int j = NextSig(ns, i);
                if (j < ns.Count && ns[j].IsGroup) { type += ns[j].ToString(); i = j + 1; }
                List<Node> init = null;
                j = NextSig(ns, i);
                if (j < ns.Count && !ns[j].IsGroup && ns[j].Tok.K == TK.Op && ns[j].Tok.T == "=")
                {
                    i = j + 1;
                    int st = i;
                    while (i < ns.Count && !(!ns[i].IsGroup && ns[i].Tok.K == TK.Comma) && !(Kw(ns[i]) is string kk && StopKw.Contains(kk)) && !(!ns[i].IsGroup && ns[i].Tok.K == TK.Semi)) i++;
                    init = ns.GetRange(st, i - st);
                    j = NextSig(ns, i);
                }
                d.Vars.Add((name, type, init));
                if (j < ns.Count && !ns[j].IsGroup && ns[j].Tok.K == TK.Comma) { i = NextSig(ns, j + 1); continue; }
                i = j;
                break;
            }
            return d;
        }

        static Stmt ParseExec(List<Node> ns, ref int i)
        {
            var e = new ExecStmt();
            i = NextSig(ns, i + 1);
            if (i < ns.Count && ns[i].IsGroup) { e.Dynamic = ns[i].Kids; i++; return e; }
            if (i < ns.Count && !ns[i].IsGroup && ns[i].Tok.K == TK.Var)
            {
                int j = NextSig(ns, i + 1);
                if (j < ns.Count && !ns[j].IsGroup && ns[j].Tok.T == "=") { e.ReturnVar = ns[i].Tok.T; i = NextSig(ns, j + 1); }
                else { e.Dynamic = new List<Node> { ns[i] }; i++; return e; }
            }
            // procedure name: a.b.c
            var name = new StringBuilder();
            while (i < ns.Count && !ns[i].IsGroup && (ns[i].Tok.K == TK.Ident || ns[i].Tok.K == TK.QIdent || ns[i].Tok.K == TK.Dot))
            {
                name.Append(ns[i].Tok.K == TK.QIdent ? ns[i].Tok.V : ns[i].Tok.T);
                i++;
            }
            e.Proc = name.ToString();
            var rest = Collect(ns, ref i, "execargs", false);
            // split on commas
            var cur = new List<Node>();
            var parts = new List<List<Node>>();
            foreach (var n in rest)
            {
                if (!n.IsGroup && n.Tok.K == TK.Comma) { parts.Add(cur); cur = new List<Node>(); }
                else if (Sig(n) && !(!n.IsGroup && n.Tok.K == TK.Semi)) cur.Add(n);
            }
            if (cur.Count > 0) parts.Add(cur);
            foreach (var p in parts)
            {
                var a = new ExecArg();
                var q = p;
                if (q.Count >= 2 && !q[0].IsGroup && q[0].Tok.K == TK.Var && !q[1].IsGroup && q[1].Tok.T == "=") { a.Name = q[0].Tok.T; q = q.Skip(2).ToList(); }
                if (q.Count > 0 && (Kw(q[q.Count - 1]) == "output" || Kw(q[q.Count - 1]) == "out")) { a.Output = true; q = q.Take(q.Count - 1).ToList(); }
                a.Value = q;
                e.Args.Add(a);
            }
            return e;
        }
    }

    sealed class TsqlException : Exception
    {
        public int Number;
        public TsqlException(string msg, int number = 50000) : base(msg) { Number = number; }
    }

    // What the translator needs from the session.
    interface ITranslateContext
    {
        int ParamFor(string variable);                 // returns $n for @variable (throws if undeclared)
        string SysVar(string name);                    // SQL text for @@NAME
        List<string> InsertColumns(string table);      // non-identity columns of a table, or null
        string ColumnType(string table, string column); // PostgreSQL type of a column, or null
        bool IsBlankString(string variable);           // a declared string variable or parameter whose value is ''
    }

    sealed class Translation
    {
        public string Sql;
        public Dictionary<string, string> Names = new Dictionary<string, string>();       // lower -> as written (select list)
        public Dictionary<string, string> Aliases = new Dictionary<string, string>();     // lower -> as written (aliases elsewhere)
        public Dictionary<string, string> Others = new Dictionary<string, string>();      // lower -> as written (any identifier)
        public List<string> AssignVars;   // SELECT @a = .., @b = ..
        public List<string> ItemNames;    // names of the top-level select items, in order (null if it has a *)
    }

    sealed class Translator
    {
        readonly ITranslateContext ctx;
        Translation tr;
        Translator(ITranslateContext c) { ctx = c; }

        static readonly HashSet<string> ClauseEnd = new HashSet<string> {
            "from", "into", "where", "group", "having", "order", "union", "except", "intersect", "for", "option" };
        static readonly HashSet<string> PgReserved = new HashSet<string> {
            "limit", "returning", "analyse", "analyze", "array", "both", "leading", "trailing", "placing", "symmetric",
            "asymmetric", "variadic", "lateral", "do", "verbose", "freeze", "ilike", "similar", "overlaps", "window",
            "localtime", "localtimestamp" };
        static readonly HashSet<string> TableHints = new HashSet<string> {
            "nolock", "readuncommitted", "readcommitted", "updlock", "rowlock", "holdlock", "tablock", "tablockx", "paglock",
            "readpast", "serializable", "repeatableread", "xlock", "nowait", "index", "forceseek" };
        static readonly Dictionary<string, string> DateParts = new Dictionary<string, string> {
            {"yy","year"},{"yyyy","year"},{"year","year"},{"qq","quarter"},{"q","quarter"},{"quarter","quarter"},
            {"mm","month"},{"m","month"},{"month","month"},{"dy","dayofyear"},{"y","dayofyear"},{"dayofyear","dayofyear"},
            {"dd","day"},{"d","day"},{"day","day"},{"wk","week"},{"ww","week"},{"week","week"},{"dw","weekday"},{"w","weekday"},
            {"weekday","weekday"},{"hh","hour"},{"hour","hour"},{"mi","minute"},{"n","minute"},{"minute","minute"},
            {"ss","second"},{"s","second"},{"second","second"},{"ms","millisecond"},{"millisecond","millisecond"} };

        public static Translation Translate(List<Node> nodes, string kind, ITranslateContext c, bool topLevel = true)
        {
            var t = new Translator(c) { tr = new Translation() };
            var ns = nodes.Where(n => BatchParser.Sig(n) && !IsTok(n, TK.Semi)).ToList();
            ns = t.Prepare(ns, kind);
            var sb = new Out();
            string into = null;
            t.List(ns, sb, topLevel && kind == "select", ref into);
            string sql = sb.ToString().Trim();
            if (into != null) sql = into + " AS " + sql;
            t.tr.Sql = sql;
            return t.tr;
        }

        // Expression only (IF conditions, SET values)
        public static string Expr(List<Node> nodes, ITranslateContext c)
        {
            var t = new Translator(c) { tr = new Translation() };
            var sb = new Out();
            string into = null;
            t.List(nodes.Where(BatchParser.Sig).ToList(), sb, false, ref into);
            return sb.ToString().Trim();
        }

        // Output with the rule that two word-like pieces are separated by a space.
        sealed class Out
        {
            readonly StringBuilder sb = new StringBuilder();
            static bool W(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '\'' || c == '"';
            public void Add(string s)
            {
                if (string.IsNullOrEmpty(s)) return;
                if (sb.Length > 0 && W(sb[sb.Length - 1]) && W(s[0])) sb.Append(' ');
                sb.Append(s);
            }
            public void Sp() { if (sb.Length > 0 && sb[sb.Length - 1] != ' ') sb.Append(' '); }
            public override string ToString() => sb.ToString();
        }

        static string K(Node n) => BatchParser.Kw(n);
        static bool IsTok(Node n, TK k, string t = null) => n != null && !n.IsGroup && n.Tok.K == k && (t == null || n.Tok.T == t);

        // Statement-level rewrites before the token pass.
        List<Node> Prepare(List<Node> ns, string kind)
        {
            if (kind == "delete" && ns.Count > 1)
            {
                int p = 1;
                if (K(ns[p]) == "top" && p + 1 < ns.Count && ns[p + 1].IsGroup) p += 2;   // DELETE TOP (n): ignored
                if (K(ns[p]) != "from") ns.Insert(p, Word("FROM"));
                if (p > 1) ns.RemoveRange(1, p - 1);
                // DELETE FROM a FROM a JOIN b ...: not supported (rare)
            }
            else if (kind == "insert" && ns.Count > 1)
            {
                int p = 1;
                if (K(ns[p]) != "into") ns.Insert(p, Word("INTO"));
                p = 2;
                int q = p;
                if (q < ns.Count && (IsTok(ns[q], TK.Ident) || IsTok(ns[q], TK.QIdent))) q++;
                while (q + 1 < ns.Count && IsTok(ns[q], TK.Dot) && (IsTok(ns[q + 1], TK.Ident) || IsTok(ns[q + 1], TK.QIdent))) q += 2;
                if (q < ns.Count && !ns[q].IsGroup && q > p && (K(ns[q]) == "values" || K(ns[q]) == "select"))
                {
                    var nameNode = ns[q - 1];
                    string table = nameNode.Tok.K == TK.QIdent ? nameNode.Tok.V : nameNode.Tok.T;
                    if (q - 3 >= p && IsTok(ns[q - 2], TK.Dot)) { var sch = ns[q - 3]; table = (sch.Tok.K == TK.QIdent ? sch.Tok.V : sch.Tok.T) + "." + table; }
                    var cols = ctx.InsertColumns(table.StartsWith("#") ? "\"" + table.ToLowerInvariant() + "\"" : table);
                    if (cols != null)
                    {
                        var g = new List<Node>();
                        for (int c = 0; c < cols.Count; c++)
                        {
                            if (c > 0) g.Add(new Node { Tok = new Tok { K = TK.Comma, T = "," } });
                            g.Add(new Node { Tok = new Tok { K = TK.Ident, T = "\"" + cols[c].Replace("\"", "\"\"") + "\"" } });
                        }
                        ns.Insert(q, new Node { Kids = g });
                    }
                }
                // '' (a literal, or a string parameter holding '') into a date/number column: T-SQL converts it (1900-01-01, 0)
                Func<Node, bool> blank = y => (IsTok(y, TK.Str) && y.Tok.V == "") || (IsTok(y, TK.Var) && ctx.IsBlankString(y.Tok.T));
                if (q < ns.Count && ns[q].IsGroup && q + 1 < ns.Count && K(ns[q + 1]) == "values" && ns.Skip(q + 2).Any(x => x.IsGroup && x.Kids.Any(blank)))
                {
                    string table = string.Concat(ns.Skip(p).Take(q - p).Select(x => x.Tok.K == TK.QIdent ? x.Tok.V : x.Tok.T));
                    if (table.StartsWith("#")) table = "\"" + table.ToLowerInvariant() + "\"";
                    var cols = Args(ns[q]).Select(a => a.Count == 1 && !a[0].IsGroup ? (a[0].Tok.K == TK.QIdent ? a[0].Tok.V : a[0].Tok.T) : null).ToList();
                    for (int v = q + 2; v < ns.Count; v++)
                    {
                        if (!ns[v].IsGroup) { if (IsTok(ns[v], TK.Comma)) continue; break; }
                        int ai = 0;
                        foreach (var kid in ns[v].Kids)
                        {
                            if (IsTok(kid, TK.Comma)) { ai++; continue; }
                            if (blank(kid) && ai < cols.Count && cols[ai] != null)
                                Blank(kid, ctx.ColumnType(table, cols[ai]));
                        }
                    }
                }
            }
            else if (kind == "update")
            {
                int s = ns.FindIndex(n => K(n) == "set");
                if (s > 0)
                {
                    string target = string.Concat(ns.Skip(1).Take(s - 1).Select(n => n.IsGroup ? "" : (n.Tok.K == TK.QIdent ? n.Tok.V : n.Tok.T))).ToLowerInvariant();
                    string targetLast = target.Contains('.') ? target.Substring(target.LastIndexOf('.') + 1) : target;
                    // SET t.col = ...  ->  SET col = ...
                    int i = s + 1;
                    bool itemStart = true;
                    while (i < ns.Count)
                    {
                        string k = K(ns[i]);
                        if (k == "from" || k == "where" || k == "output") break;
                        if (itemStart && i + 3 < ns.Count && IsTok(ns[i + 1], TK.Dot) && (IsTok(ns[i + 3], TK.Op, "=") || IsTok(ns[i + 3], TK.Op, "+=") || IsTok(ns[i + 3], TK.Op, "-=")))
                        { ns.RemoveRange(i, 2); continue; }
                        if (itemStart && i + 2 < ns.Count && (IsTok(ns[i], TK.Ident) || IsTok(ns[i], TK.QIdent)) && IsTok(ns[i + 1], TK.Op, "=")
                            && IsTok(ns[i + 2], TK.Str) && ns[i + 2].Tok.V == "" && (i + 3 >= ns.Count || IsTok(ns[i + 3], TK.Comma) || K(ns[i + 3]) == "where" || K(ns[i + 3]) == "from"))
                            Blank(ns[i + 2], ctx.ColumnType(target.StartsWith("#") ? "\"" + target + "\"" : target, ns[i].Tok.K == TK.QIdent ? ns[i].Tok.V : ns[i].Tok.T));
                        itemStart = IsTok(ns[i], TK.Comma);
                        i++;
                    }
                    // UPDATE t SET .. FROM t, x WHERE ..  ->  UPDATE t SET .. FROM x WHERE ..
                    int f = ns.FindIndex(s, n => K(n) == "from");
                    if (f > 0 && f + 2 < ns.Count)
                    {
                        string first = ns[f + 1].IsGroup ? null : (ns[f + 1].Tok.K == TK.QIdent ? ns[f + 1].Tok.V : ns[f + 1].Tok.T).ToLowerInvariant();
                        if (first != null && (first == target || first == targetLast) && IsTok(ns[f + 2], TK.Comma))
                            ns.RemoveRange(f + 1, 2);
                    }
                    // SET x += e  ->  SET x = x + e
                    for (int j = s + 1; j < ns.Count; j++)
                        if (!ns[j].IsGroup && ns[j].Tok.K == TK.Op && (ns[j].Tok.T == "+=" || ns[j].Tok.T == "-=") && j > 0)
                        {
                            var col = ns[j - 1];
                            string op = ns[j].Tok.T.Substring(0, 1);
                            ns[j] = new Node { Tok = new Tok { K = TK.Op, T = "=" } };
                            ns.Insert(j + 1, col); ns.Insert(j + 2, new Node { Tok = new Tok { K = TK.Op, T = op } });
                        }
                }
            }
            else if (kind == "select")
            {
                // SELECT @a = x, @b = y FROM ...  (variable assignment)
                int p = 1;
                if (p < ns.Count && (K(ns[p]) == "distinct" || K(ns[p]) == "all")) p++;
                if (p + 1 < ns.Count && IsTok(ns[p], TK.Var) && IsTok(ns[p + 1], TK.Op, "="))
                {
                    tr.AssignVars = new List<string>();
                    int i = p; bool itemStart = true; int depthCase = 0;
                    while (i < ns.Count)
                    {
                        string k = K(ns[i]);
                        if (k == "case") depthCase++; else if (k == "end" && depthCase > 0) depthCase--;
                        if (depthCase == 0 && k != null && ClauseEnd.Contains(k)) break;
                        if (itemStart && IsTok(ns[i], TK.Var) && i + 1 < ns.Count && IsTok(ns[i + 1], TK.Op, "="))
                        { tr.AssignVars.Add(ns[i].Tok.T); ns.RemoveRange(i, 2); itemStart = false; continue; }
                        itemStart = IsTok(ns[i], TK.Comma) && depthCase == 0;
                        i++;
                    }
                }
            }
            return ns;
        }

        // Turns the literal '' into the value T-SQL would convert it to for a column of that type.
        static void Blank(Node n, string pgType)
        {
            if (pgType == null) return;
            if (pgType.StartsWith("timestamp") || pgType == "date") n.Tok = new Tok { K = TK.Str, T = "'1900-01-01'", V = "1900-01-01" };
            else if (pgType == "integer" || pgType == "smallint" || pgType == "bigint" || pgType.StartsWith("numeric") || pgType == "real" || pgType == "double precision" || pgType == "money")
                n.Tok = new Tok { K = TK.Num, T = "0" };
            else if (pgType == "boolean") n.Tok = new Tok { K = TK.Ident, T = "false" };
        }

        static Node Word(string w) => new Node { Tok = new Tok { K = TK.Ident, T = w } };

        void AddName(Dictionary<string, string> d, string name)
        {
            if (string.IsNullOrEmpty(name)) return;
            var l = name.ToLowerInvariant();
            if (!d.ContainsKey(l)) d[l] = name;
        }

        // Translates a list of nodes at one parenthesis level.
        void List(List<Node> ns, Out o, bool topSelect, ref string into)
        {
            string limit = null;
            int i = 0;
            while (i < ns.Count)
            {
                var n = ns[i];
                string k = K(n);
                if (k == "select")
                {
                    o.Add("SELECT");
                    i++;
                    if (i < ns.Count && (K(ns[i]) == "distinct" || K(ns[i]) == "all")) { o.Add(ns[i].Tok.T.ToUpperInvariant()); i++; }
                    if (i < ns.Count && K(ns[i]) == "top")
                    {
                        i++;
                        string lim = null;
                        if (i < ns.Count && ns[i].IsGroup) lim = "(" + Expr(ns[i].Kids, ctx) + ")";
                        else if (i < ns.Count && IsTok(ns[i], TK.Num)) lim = ns[i].Tok.T;
                        else if (i < ns.Count && IsTok(ns[i], TK.Var)) lim = "$" + ctx.ParamFor(ns[i].Tok.T);
                        i++;
                        bool percent = false;
                        if (i < ns.Count && K(ns[i]) == "percent") { percent = true; i++; }
                        if (i + 1 < ns.Count && K(ns[i]) == "with" && K(ns[i + 1]) == "ties") i += 2;
                        if (!percent && limit == null) limit = lim;   // TOP n PERCENT: no limit (100 percent is the common use)
                    }
                    // select list
                    var items = new List<List<Node>>();
                    var cur = new List<Node>();
                    int caseDepth = 0;
                    while (i < ns.Count)
                    {
                        string kk = K(ns[i]);
                        if (kk == "case") caseDepth++; else if (kk == "end" && caseDepth > 0) caseDepth--;
                        if (caseDepth == 0 && kk != null && ClauseEnd.Contains(kk)) break;
                        if (caseDepth == 0 && IsTok(ns[i], TK.Comma)) { items.Add(cur); cur = new List<Node>(); i++; continue; }
                        cur.Add(ns[i]); i++;
                    }
                    if (cur.Count > 0) items.Add(cur);
                    if (topSelect) tr.ItemNames = new List<string>();
                    for (int j = 0; j < items.Count; j++)
                    {
                        if (j > 0) o.Add(",");
                        o.Sp();
                        SelectItem(items[j], o, topSelect);
                    }
                    if (topSelect && i < ns.Count && K(ns[i]) == "into")
                    {
                        i++;
                        var tn = ns[i];
                        string name = tn.Tok.K == TK.QIdent ? tn.Tok.V : tn.Tok.T;
                        i++;
                        while (i + 1 < ns.Count && IsTok(ns[i], TK.Dot)) { name = ns[i + 1].Tok.T; i += 2; }
                        into = name.StartsWith("#") ? "CREATE TEMP TABLE \"" + name.ToLowerInvariant() + "\"" : "CREATE TABLE " + name;
                    }
                    topSelect = false;   // only the first SELECT names the result
                    continue;
                }
                if (k == "order" && i + 1 < ns.Count && K(ns[i + 1]) == "by")
                {
                    o.Add("ORDER BY");
                    i += 2;
                    var cur = new List<Node>();
                    int caseDepth = 0;
                    bool first = true;
                    while (true)
                    {
                        string kk = i < ns.Count ? K(ns[i]) : null;
                        if (kk == "case") caseDepth++; else if (kk == "end" && caseDepth > 0) caseDepth--;
                        bool end = i >= ns.Count || (caseDepth == 0 && (kk == "offset" || kk == "for" || kk == "option" || kk == "union" || kk == "except" || kk == "intersect" || kk == "fetch"));
                        if (end || (caseDepth == 0 && IsTok(ns[i], TK.Comma)))
                        {
                            if (cur.Count > 0)
                            {
                                if (!first) o.Add(",");
                                first = false;
                                o.Sp();
                                string last = K(cur[cur.Count - 1]);
                                string dummy = null;
                                List(cur, o, false, ref dummy);
                                o.Add(last == "desc" ? " NULLS LAST" : " NULLS FIRST");
                            }
                            cur = new List<Node>();
                            if (end) break;
                            i++; continue;
                        }
                        cur.Add(ns[i]); i++;
                    }
                    continue;
                }
                i = Token(ns, i, o);
            }
            if (limit != null) o.Add(" LIMIT " + limit);
        }

        void SelectItem(List<Node> item, Out o, bool topSelect)
        {
            if (item.Count == 0) return;
            string dummy = null;
            // T-SQL  alias = expr
            if (item.Count >= 3 && (IsTok(item[0], TK.Ident) || IsTok(item[0], TK.QIdent) || IsTok(item[0], TK.Str)) && IsTok(item[1], TK.Op, "="))
            {
                string alias = item[0].Tok.K == TK.Ident ? item[0].Tok.T : item[0].Tok.V;
                List(item.Skip(2).ToList(), o, false, ref dummy);
                o.Add(" AS " + AliasSql(alias));
                AddName(topSelect ? tr.Names : tr.Aliases, alias);
                if (topSelect) tr.ItemNames?.Add(alias);
                return;
            }
            var last = item[item.Count - 1];
            Node prev = item.Count >= 2 ? item[item.Count - 2] : null;
            string lk = K(last);
            // explicit alias: expr AS alias
            if (item.Count >= 3 && K(prev) == "as" && (IsTok(last, TK.Ident) || IsTok(last, TK.QIdent) || IsTok(last, TK.Str)))
            {
                string alias = last.Tok.K == TK.Ident ? last.Tok.T : last.Tok.V;
                List(item.Take(item.Count - 2).ToList(), o, false, ref dummy);
                o.Add(" AS " + AliasSql(alias));
                AddName(topSelect ? tr.Names : tr.Aliases, alias);
                if (topSelect) tr.ItemNames?.Add(alias);
                return;
            }
            // implicit alias: expr alias
            if (item.Count >= 2 && (IsTok(last, TK.Ident) || IsTok(last, TK.QIdent) || IsTok(last, TK.Str)) && lk != "end" && lk != "null"
                && !IsTok(prev, TK.Dot) && !(prev != null && !prev.IsGroup && prev.Tok.K == TK.Op))
            {
                string alias = last.Tok.K == TK.Ident ? last.Tok.T : last.Tok.V;
                List(item.Take(item.Count - 1).ToList(), o, false, ref dummy);
                o.Add(" AS " + AliasSql(alias));
                AddName(topSelect ? tr.Names : tr.Aliases, alias);
                if (topSelect) tr.ItemNames?.Add(alias);
                return;
            }
            // column reference, a.b, *, a.*
            bool colRef = item.All(x => IsTok(x, TK.Ident) || IsTok(x, TK.QIdent) || IsTok(x, TK.Dot) || IsTok(x, TK.Op, "*"));
            List(item, o, false, ref dummy);
            if (colRef)
            {
                if (topSelect && (IsTok(last, TK.Ident) || IsTok(last, TK.QIdent)))
                {
                    string nm = last.Tok.K == TK.Ident ? last.Tok.T : last.Tok.V;
                    AddName(tr.Names, nm);
                    tr.ItemNames?.Add(nm);   // SQL Server names a column reference as written
                }
                else if (topSelect) tr.ItemNames = null;   // * or x.*
                return;
            }
            if (topSelect) { o.Add(" AS \"?column?\""); tr.ItemNames?.Add(""); }
        }

        static string AliasSql(string alias)
        {
            bool simple = alias.Length > 0 && (char.IsLetter(alias[0]) || alias[0] == '_') && alias.All(ch => char.IsLetterOrDigit(ch) || ch == '_');
            if (simple && !PgReserved.Contains(alias.ToLowerInvariant())) return alias;
            return "\"" + alias.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        static string Ident(Tok t)
        {
            if (t.K == TK.QIdent)
            {
                string v = t.V;
                bool simple = v.Length > 0 && (char.IsLetter(v[0]) || v[0] == '_') && v.All(ch => char.IsLetterOrDigit(ch) || ch == '_');
                if (simple && !PgReserved.Contains(v.ToLowerInvariant())) return v;
                return "\"" + v.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
            }
            if (t.T.StartsWith("#")) return "\"" + t.T.ToLowerInvariant() + "\"";
            if (PgReserved.Contains(t.T.ToLowerInvariant())) return "\"" + t.T.ToLowerInvariant() + "\"";
            return t.T;
        }

        static string Lit(string v) => "'" + v.Replace("'", "''") + "'";

        static List<List<Node>> Args(Node g)
        {
            var r = new List<List<Node>>();
            var cur = new List<Node>();
            foreach (var n in g.Kids)
            {
                if (IsTok(n, TK.Comma)) { r.Add(cur); cur = new List<Node>(); }
                else if (BatchParser.Sig(n)) cur.Add(n);
            }
            if (cur.Count > 0 || r.Count > 0) r.Add(cur);
            return r;
        }

        string X(List<Node> ns) { var o = new Out(); string d = null; List(ns, o, false, ref d); return o.ToString().Trim(); }

        // A date argument: integer literals count days from 1900-01-01; everything else is cast to timestamp.
        string DateArg(List<Node> a)
        {
            if (a.Count == 1 && IsTok(a[0], TK.Num)) return "(TIMESTAMP '1900-01-01' + (" + a[0].Tok.T + ") * INTERVAL '1 day')";
            if (a.Count == 2 && IsTok(a[0], TK.Op, "-") && IsTok(a[1], TK.Num)) return "(TIMESTAMP '1900-01-01' - (" + a[1].Tok.T + ") * INTERVAL '1 day')";
            return "CAST(" + X(a) + " AS timestamp)";
        }

        static string DatePart(List<Node> a)
        {
            string p = a.Count == 1 ? (a[0].IsGroup ? "" : a[0].Tok.K == TK.Str ? a[0].Tok.V : a[0].Tok.T).ToLowerInvariant() : "";
            if (!DateParts.TryGetValue(p, out var full)) throw new TsqlException("'" + p + "' is not a recognized datepart option.", 155);
            return "'" + full + "'";
        }

        public static string MapType(string name, string args)
        {
            name = name.ToLowerInvariant();
            args = args?.Trim();
            bool max = args != null && args.Equals("max", StringComparison.OrdinalIgnoreCase);
            switch (name)
            {
                case "varchar": case "nvarchar": return max ? "text" : args != null ? "varchar(" + args + ")" : "varchar";
                case "char": case "nchar": return args != null ? "char(" + args + ")" : "char(1)";
                case "text": case "ntext": case "xml": case "sql_variant": return "text";
                case "sysname": return "varchar(128)";
                case "datetime": case "smalldatetime": case "datetime2": case "datetimeoffset": return "timestamp";
                case "date": return "date";
                case "time": return "time";
                case "int": case "integer": return "integer";
                case "bigint": return "bigint";
                case "smallint": case "tinyint": return "smallint";
                case "bit": return "boolean";
                case "decimal": case "numeric": case "dec": return args != null ? "numeric(" + args + ")" : "numeric(18,0)";
                case "money": return "numeric(19,4)";
                case "smallmoney": return "numeric(10,4)";
                case "float":
                    if (args != null && int.TryParse(args, out var p) && p <= 24) return "real";
                    return "double precision";
                case "real": return "real";
                case "uniqueidentifier": return "uuid";
                case "varbinary": case "binary": case "image": case "timestamp": case "rowversion": return "bytea";
            }
            return args != null ? name + "(" + args + ")" : name;
        }

        static bool IsCharType(string name)
        {
            name = name.ToLowerInvariant();
            return name == "varchar" || name == "nvarchar" || name == "char" || name == "nchar" || name == "text" || name == "ntext" || name == "sysname";
        }

        static (string name, string args) TypeOf(List<Node> t)
        {
            if (t.Count == 0) throw new TsqlException("Incorrect syntax: missing type.");
            string name = t[0].IsGroup ? "" : (t[0].Tok.K == TK.QIdent ? t[0].Tok.V : t[0].Tok.T);
            // double precision etc.
            if (t.Count >= 2 && !t[1].IsGroup && t[1].Tok.K == TK.Ident) name += " " + t[1].Tok.T;
            var g = t.FirstOrDefault(x => x.IsGroup);
            return (name, g == null ? null : string.Concat(g.Kids.Where(BatchParser.Sig).Select(x => x.ToString())));
        }

        // Translates one node (and what it needs after it); returns the next index.
        int Token(List<Node> ns, int i, Out o)
        {
            var n = ns[i];
            if (n.IsGroup)
            {
                // (nolock) table hint
                var sig = n.Kids.Where(BatchParser.Sig).ToList();
                if (sig.Count > 0 && sig.All(x => IsTok(x, TK.Comma) || (K(x) != null && TableHints.Contains(K(x))) || x.IsGroup) && K(sig[0]) != null && TableHints.Contains(K(sig[0])))
                    return i + 1;
                o.Add("(");
                string d = null;
                List(sig, o, false, ref d);
                o.Add(")");
                return i + 1;
            }
            var t = n.Tok;
            switch (t.K)
            {
                case TK.Str: o.Add(Lit(t.V)); return i + 1;
                case TK.Num: o.Add(t.T); return i + 1;
                case TK.Binary: o.Add("'\\x" + t.T.Substring(2) + "'::bytea"); return i + 1;
                case TK.Var: o.Add("$" + ctx.ParamFor(t.T)); return i + 1;
                case TK.SysVar: o.Add(ctx.SysVar(t.T.Substring(2).ToLowerInvariant())); return i + 1;
                case TK.Comma: o.Add(", "); return i + 1;
                case TK.Dot: o.Add("."); return i + 1;
                case TK.Semi: return i + 1;
                case TK.Op:
                    {
                        string op = t.T;
                        if (op == "!<") op = ">="; else if (op == "!>") op = "<=";
                        o.Add(" " + op + " ");
                        return i + 1;
                    }
                case TK.QIdent:
                case TK.Ident:
                    break;
                default: o.Add(t.T); return i + 1;
            }
            string k = t.K == TK.Ident ? t.T.ToLowerInvariant() : null;
            // table hints: WITH (NOLOCK)
            if (k == "with" && i + 1 < ns.Count && ns[i + 1].IsGroup)
            {
                var sig = ns[i + 1].Kids.Where(BatchParser.Sig).ToList();
                if (sig.Count > 0 && K(sig[0]) != null && TableHints.Contains(K(sig[0]))) return i + 2;
            }
            if (k == "like") { o.Add("ILIKE"); return i + 1; }
            // dotted name chain
            int j = i;
            var parts = new List<Tok> { t };
            while (j + 2 < ns.Count && IsTok(ns[j + 1], TK.Dot) && !ns[j + 2].IsGroup && (ns[j + 2].Tok.K == TK.Ident || ns[j + 2].Tok.K == TK.QIdent || (ns[j + 2].Tok.K == TK.Op && ns[j + 2].Tok.T == "*")))
            { parts.Add(ns[j + 2].Tok); j += 2; }
            // db..table
            while (j + 3 < ns.Count && IsTok(ns[j + 1], TK.Dot) && IsTok(ns[j + 2], TK.Dot) && !ns[j + 3].IsGroup && (ns[j + 3].Tok.K == TK.Ident || ns[j + 3].Tok.K == TK.QIdent))
            { parts.Clear(); parts.Add(ns[j + 3].Tok); j += 3; }
            int after = j + 1;
            if (after < ns.Count && ns[after].IsGroup && IsHint(ns[after]))
            {
                o.Add(string.Join(".", parts.Select(x => Ident(x))));
                return after + 1;
            }
            if (after < ns.Count && ns[after].IsGroup && t.K == TK.Ident)
            {
                // function call: drop database/owner qualifiers
                var fn = parts[parts.Count - 1];
                return Function(fn.K == TK.QIdent ? fn.V : fn.T, ns[after], o, after + 1);
            }
            if (parts.Count == 3) parts.RemoveAt(0);   // db.owner.object -> owner.object
            var lp = parts[parts.Count - 1];
            if (lp.K != TK.Op) AddName(tr.Others, lp.K == TK.QIdent ? lp.V : lp.T);
            var sb = new StringBuilder();
            for (int p = 0; p < parts.Count; p++)
            {
                if (p > 0) sb.Append('.');
                sb.Append(parts[p].K == TK.Op ? "*" : Ident(parts[p]));
            }
            o.Add(sb.ToString());
            return after;
        }

        static bool IsHint(Node g)
        {
            var sig = g.Kids.Where(BatchParser.Sig).ToList();
            return sig.Count > 0 && K(sig[0]) != null && TableHints.Contains(K(sig[0]))
                && sig.All(x => IsTok(x, TK.Comma) || x.IsGroup || (K(x) != null && TableHints.Contains(K(x))));
        }

        int Function(string name, Node g, Out o, int next)
        {
            string f = name.ToLowerInvariant();
            var a = Args(g);
            switch (f)
            {
                case "convert":
                    {
                        if (a.Count < 2) break;
                        var (tn, ta) = TypeOf(a[0]);
                        string target = MapType(tn, ta);
                        string v = X(a[1]);
                        if (a.Count >= 3)
                        {
                            string style = X(a[2]);
                            if (IsCharType(tn)) { o.Add("CAST(dbo.tsql_datestr(" + v + ", " + style + ") AS " + target + ")"); return next; }
                            if (target == "timestamp" || target == "date") { o.Add("CAST(dbo.tsql_todate(CAST(" + v + " AS text), " + style + ") AS " + target + ")"); return next; }
                        }
                        o.Add("CAST(" + v + " AS " + target + ")");
                        return next;
                    }
                case "cast":
                case "try_cast":
                    {
                        var sig = g.Kids.Where(BatchParser.Sig).ToList();
                        int asAt = -1;
                        int caseDepth = 0;
                        for (int x = 0; x < sig.Count; x++)
                        {
                            string kk = K(sig[x]);
                            if (kk == "case") caseDepth++; else if (kk == "end" && caseDepth > 0) caseDepth--;
                            else if (kk == "as" && caseDepth == 0) asAt = x;
                        }
                        if (asAt < 0) break;
                        var (tn, ta) = TypeOf(sig.Skip(asAt + 1).ToList());
                        o.Add("CAST(" + X(sig.Take(asAt).ToList()) + " AS " + MapType(tn, ta) + ")");
                        return next;
                    }
                case "isnull":
                    {
                        if (a.Count != 2) break;
                        string x0 = X(a[0]);
                        string x1 = a[1].Count == 1 && IsTok(a[1][0], TK.Str) && a[1][0].Tok.V == "" ? "dbo.tsql_blank(" + x0 + ")" : X(a[1]);
                        o.Add("dbo.isnull(" + x0 + ", " + x1 + ")");
                        return next;
                    }
                case "dateadd":
                    if (a.Count != 3) break;
                    o.Add("dbo.dateadd(" + DatePart(a[0]) + ", " + X(a[1]) + ", " + DateArg(a[2]) + ")");
                    return next;
                case "datediff":
                    if (a.Count != 3) break;
                    o.Add("dbo.datediff(" + DatePart(a[0]) + ", " + DateArg(a[1]) + ", " + DateArg(a[2]) + ")");
                    return next;
                case "datepart":
                case "datename":
                    if (a.Count != 2) break;
                    o.Add("dbo." + f + "(" + DatePart(a[0]) + ", " + DateArg(a[1]) + ")");
                    return next;
                case "year":
                case "month":
                case "day":
                    if (a.Count != 1) break;
                    o.Add("dbo." + f + "(" + DateArg(a[0]) + ")");
                    return next;
                case "getdate":
                case "current_timestamp":
                case "sysdatetime":
                    o.Add("dbo.getdate()"); return next;
                case "getutcdate":
                case "sysutcdatetime":
                    o.Add("dbo.getutcdate()"); return next;
                case "scope_identity":
                case "ident_current":
                    o.Add("dbo.tsql_identity()"); return next;
                case "char":
                case "nchar":
                    o.Add("chr(" + X(g.Kids) + ")"); return next;
                case "iif":
                    if (a.Count != 3) break;
                    o.Add("CASE WHEN " + X(a[0]) + " THEN " + X(a[1]) + " ELSE " + X(a[2]) + " END");
                    return next;
                case "count_big":
                    o.Add("count(" + X(g.Kids) + ")"); return next;
                case "object_id":
                    o.Add("to_regclass(" + X(g.Kids) + ")"); return next;
            }
            o.Add(name);
            o.Add("(");
            string d = null;
            List(g.Kids.Where(BatchParser.Sig).ToList(), o, false, ref d);
            o.Add(")");
            return next;
        }
    }
}
