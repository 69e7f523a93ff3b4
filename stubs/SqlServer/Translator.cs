// Stands in for SQL Server's T-SQL parser: splits a batch into statements and IF/BEGIN blocks,
// and rewrites the T-SQL this suite sends into SQLite's dialect (names, TOP, + joining strings,
// built-in functions, catalog views, extended-property listing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Text goes through Lexer.Lex into a flat Tok list. Parser.Parse groups that list into Stmt
    /// trees: plain statements, IF or WHILE nodes with Then and Else, and BEGIN...END bodies. A
    /// Translator renders a statement's tokens as SQLite text with Tr. While translating it asks
    /// the Engine for variable references, column types, the current database and the login, and
    /// records in Attached each database alias it attaches for a query. SelectHints reads the
    /// outermost select list to give result types where SQLite declares none.
    /// </summary>
    public enum K { Word, QId, Str, Num, Var, Op, LP, RP, Comma, Semi, Dot, Hex }

    public class Tok
    {
        public K Kind; public string Text; public bool Unicode;
        public Tok(K k, string t) { Kind = k; Text = t; }
        public bool Is(string w) { return Kind == K.Word && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase); }
        public bool IsName { get { return Kind == K.Word || Kind == K.QId; } }
        public string Upper { get { return Text.ToUpperInvariant(); } }
        public override string ToString() { return Kind == K.Str ? "'" + Text + "'" : Kind == K.QId ? "[" + Text + "]" : Text; }
    }

    public class Stmt
    {
        public List<Tok> T = new List<Tok>();          // simple statement
        public List<Tok> Cond;                           // IF / WHILE
        public List<Stmt> Body;                          // BEGIN ... END block
        public Stmt Then, Else;
        public bool While;
    }

    public static class Lexer
    {
        public static List<Tok> Lex(string s)
        {
            var r = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int depth = 0;
                    while (i < n)
                    {
                        if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { depth++; i += 2; }
                        else if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; }
                        else i++;
                    }
                    continue;
                }
                bool uni = false;
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { uni = true; i++; c = '\''; }
                if (c == '\'')
                {
                    var sb = new StringBuilder(); i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlError(105, 15, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    r.Add(new Tok(K.Str, sb.ToString()) { Unicode = uni });
                    continue;
                }
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder(); i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlError(105, 15, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    r.Add(new Tok(K.QId, sb.ToString()));
                    continue;
                }
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    int st = i; i += 2;
                    while (i < n && Uri.IsHexDigit(s[i])) i++;
                    r.Add(new Tok(K.Hex, s.Substring(st + 2, i - st - 2)));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int st = i;
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+')) { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    r.Add(new Tok(K.Num, s.Substring(st, i - st)));
                    continue;
                }
                if (c == '@')
                {
                    int st = i; i++;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    r.Add(new Tok(K.Var, s.Substring(st, i - st)));
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int st = i;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    r.Add(new Tok(K.Word, s.Substring(st, i - st)));
                    continue;
                }
                switch (c)
                {
                    case '(': r.Add(new Tok(K.LP, "(")); i++; continue;
                    case ')': r.Add(new Tok(K.RP, ")")); i++; continue;
                    case ',': r.Add(new Tok(K.Comma, ",")); i++; continue;
                    case ';': r.Add(new Tok(K.Semi, ";")); i++; continue;
                    case '.': r.Add(new Tok(K.Dot, ".")); i++; continue;
                }
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<>" || two == "!=" || two == ">=" || two == "<=" || two == "!<" || two == "!>" || two == "::" ||
                    two == "+=" || two == "-=" || two == "*=" || two == "/=")
                { r.Add(new Tok(K.Op, two)); i += 2; continue; }
                if ("=<>+-*/%&|^~!".IndexOf(c) >= 0) { r.Add(new Tok(K.Op, c.ToString())); i++; continue; }
                throw SqlError.Syntax(c.ToString());
            }
            return r;
        }
    }

    /// <summary>Splits tokens into statements the way T-SQL does without semicolons.</summary>
    public class Parser
    {
        List<Tok> t; int p;
        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT","INSERT","UPDATE","DELETE","CREATE","DROP","ALTER","USE","EXEC","EXECUTE","IF","ELSE","BEGIN","END",
            "DECLARE","SET","GRANT","DENY","REVOKE","BACKUP","RESTORE","PRINT","RETURN","TRUNCATE","WHILE","COMMIT",
            "ROLLBACK","RAISERROR","DBCC","WAITFOR","CHECKPOINT","SAVE"
        };

        public static List<Stmt> Parse(List<Tok> toks)
        {
            var ps = new Parser { t = toks };
            var list = new List<Stmt>();
            // A procedure name as the first word of a batch runs it without EXEC.
            if (toks.Count > 0 && toks[0].IsName && !Starters.Contains(toks[0].Text) && !toks[0].Is("WITH"))
                toks.Insert(0, new Tok(K.Word, "EXEC"));
            while (ps.p < toks.Count)
            {
                if (toks[ps.p].Kind == K.Semi) { ps.p++; continue; }
                if (toks[ps.p].Is("END")) throw SqlError.Syntax("END");
                if (toks[ps.p].Is("ELSE")) throw SqlError.Syntax("ELSE");
                list.Add(ps.Statement());
            }
            return list;
        }

        bool At(string w) { return p < t.Count && t[p].Is(w); }

        Stmt Statement()
        {
            while (p < t.Count && t[p].Kind == K.Semi) p++;
            if (p >= t.Count) throw SqlError.Syntax("end of batch");
            if (At("BEGIN") && !(p + 1 < t.Count && (t[p + 1].Is("TRAN") || t[p + 1].Is("TRANSACTION") || t[p + 1].Is("TRY") || t[p + 1].Is("CATCH"))))
            {
                p++;
                var s = new Stmt { Body = new List<Stmt>() };
                while (true)
                {
                    while (p < t.Count && t[p].Kind == K.Semi) p++;
                    if (p >= t.Count) throw SqlError.Syntax("end of batch");
                    if (At("END")) { p++; break; }
                    s.Body.Add(Statement());
                }
                return s;
            }
            if (At("IF") || At("WHILE"))
            {
                bool wh = At("WHILE");
                p++;
                var s = new Stmt { Cond = new List<Tok>(), While = wh };
                int depth = 0;
                while (p < t.Count)
                {
                    var k = t[p];
                    if (k.Kind == K.LP) depth++;
                    else if (k.Kind == K.RP) depth--;
                    else if (depth == 0 && k.Kind == K.Word && Starters.Contains(k.Text) && s.Cond.Count > 0) break;
                    s.Cond.Add(k); p++;
                }
                s.Then = Statement();
                while (p < t.Count && t[p].Kind == K.Semi) p++;
                if (!wh && At("ELSE")) { p++; s.Else = Statement(); }
                return s;
            }
            var st = new Stmt();
            string first = t[p].Upper;
            string second = p + 1 < t.Count ? t[p + 1].Upper : "";
            bool toEnd = first == "CREATE" && (second == "TRIGGER" || second == "VIEW" || second == "PROCEDURE" || second == "PROC" || second == "FUNCTION")
                      || first == "ALTER" && (second == "TRIGGER" || second == "VIEW" || second == "PROCEDURE" || second == "PROC" || second == "FUNCTION");
            if (first == "CREATE" && (second == "UNIQUE" || second == "CLUSTERED" || second == "NONCLUSTERED")) toEnd = false;
            int d = 0, cases = 0;
            bool seenSet = false, seenValues = false, seenSelect = false, seenOn = false;
            while (p < t.Count)
            {
                var k = t[p];
                if (!toEnd && st.T.Count > 0 && d == 0)
                {
                    if (k.Kind == K.Semi) break;
                    if (k.Kind == K.Word && Starters.Contains(k.Text))
                    {
                        string u = k.Upper;
                        var prev = st.T[st.T.Count - 1];
                        bool cont = false;
                        if (u == "END" && cases > 0) cont = true;
                        else if (u == "ELSE" && cases > 0) cont = true;
                        else if (u == "SELECT" && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) cont = true;
                        else if (u == "SELECT" && first == "INSERT" && !seenValues && !seenSelect) cont = true;
                        else if (first == "WITH" && !seenSelect && (u == "SELECT" || u == "INSERT" || u == "UPDATE" || u == "DELETE")) cont = true;
                        else if (u == "EXEC" || u == "EXECUTE") cont = first == "INSERT" && !seenValues && !seenSelect || (first == "GRANT" || first == "DENY" || first == "REVOKE") && !seenOn;
                        else if (u == "SET" && (first == "UPDATE" && !seenSet || first == "ALTER")) cont = true;
                        else if ((u == "DELETE" || u == "UPDATE") && prev.Is("ON")) cont = true;
                        else if ((first == "GRANT" || first == "DENY" || first == "REVOKE") && !seenOn && (u == "SELECT" || u == "INSERT" || u == "UPDATE" || u == "DELETE" || u == "ALTER" || u == "CREATE")) cont = true;
                        else if (u == "ROLLBACK" && prev.Is("WITH")) cont = true; // ALTER DATABASE ... WITH ROLLBACK IMMEDIATE
                        if (u == "SELECT") seenSelect = true;
                        if (!cont) break;
                    }
                }
                if (k.Kind == K.LP) d++;
                else if (k.Kind == K.RP) d--;
                else if (k.Is("CASE")) cases++;
                else if (k.Is("END") && cases > 0) cases--;
                else if (d == 0 && k.Is("SET")) seenSet = true;
                else if (d == 0 && k.Is("VALUES")) seenValues = true;
                else if (d == 0 && k.Is("ON")) seenOn = true;
                st.T.Add(k); p++;
            }
            return st;
        }
    }

    /// <summary>Rewrites one T-SQL expression or statement (as tokens) into SQLite text.</summary>
    public class Translator
    {
        readonly Engine e;
        public List<string> Attached = new List<string>();
        public Translator(Engine engine) { e = engine; }

        static readonly HashSet<string> CatalogViews = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "sys.objects","sys.tables","sys.views","sys.triggers","sys.columns","sys.databases","sys.server_principals",
            "sys.sql_logins","sys.database_principals","sys.database_role_members","sys.extended_properties","sys.schemas",
            "sys.sysdatabases","sys.syslogins","sys.sysusers","sys.sysobjects","sys.database_permissions",
            "information_schema.tables","information_schema.columns","information_schema.routines",
        };
        static readonly HashSet<string> OldCatalog = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "sysobjects", "sysdatabases", "syslogins", "sysusers", "syscolumns", "sysmembers" };

        public static string Q(string id) { return "\"" + id.Replace("\"", "\"\"") + "\""; }
        public static string Lit(string s) { return "'" + s.Replace("'", "''") + "'"; }

        static string Emit(Tok k)
        {
            switch (k.Kind)
            {
                case K.Str: return Lit(k.Text);
                case K.QId: return Q(k.Text);
                case K.Hex: return "X'" + (k.Text.Length % 2 == 1 ? "0" : "") + k.Text + "'";
                case K.Word:
                    foreach (char c in k.Text) if (!(char.IsLetterOrDigit(c) || c == '_')) return Q(k.Text);
                    return k.Text;
                case K.Op:
                    if (k.Text == "!<") return ">="; if (k.Text == "!>") return "<=";
                    return k.Text;
                default: return k.Text;
            }
        }

        /// <summary>Index just past the parenthesised group starting at i (t[i] is '(').</summary>
        public static int Close(List<Tok> t, int i)
        {
            int d = 0;
            for (; i < t.Count; i++)
            {
                if (t[i].Kind == K.LP) d++;
                else if (t[i].Kind == K.RP) { d--; if (d == 0) return i + 1; }
            }
            throw SqlError.Syntax("(");
        }

        /// <summary>Splits t[from..to) at depth-0 commas.</summary>
        public static List<List<Tok>> Args(List<Tok> t, int from, int to)
        {
            var r = new List<List<Tok>>();
            var cur = new List<Tok>();
            int d = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].Kind == K.LP) d++;
                if (t[i].Kind == K.RP) d--;
                if (d == 0 && t[i].Kind == K.Comma) { r.Add(cur); cur = new List<Tok>(); continue; }
                cur.Add(t[i]);
            }
            if (cur.Count > 0 || r.Count > 0) r.Add(cur);
            return r;
        }

        public string Tr(List<Tok> t) { return Tr(t, 0, t.Count); }

        public string Tr(List<Tok> t, int from, int to)
        {
            var o = new List<string>();
            var limits = new Stack<KeyValuePair<int, string>>(); // paren depth of a SELECT TOP, its LIMIT text
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                var k = t[i];
                if (k.Kind == K.LP) { depth++; o.Add("("); continue; }
                if (k.Kind == K.RP)
                {
                    while (limits.Count > 0 && limits.Peek().Key == depth) o.Add(limits.Pop().Value);
                    depth--; o.Add(")"); continue;
                }
                if (k.Is("SELECT") && i + 1 < to)
                {
                    o.Add("SELECT");
                    int j = i + 1;
                    if (t[j].Is("DISTINCT") || t[j].Is("ALL")) { o.Add(t[j].Upper); j++; }
                    if (j < to && t[j].Is("TOP"))
                    {
                        string n;
                        if (t[j + 1].Kind == K.LP) { int c = Close(t, j + 1); n = Tr(t, j + 2, c - 1); j = c; }
                        else { n = Emit(t[j + 1]); j += 2; }
                        // SQL Server accepts TOP n PERCENT and returns that share of the rows;
                        // this stub raises error 50000 instead.
                        if (j < to && t[j].Is("PERCENT")) throw new SqlError(50000, "TOP ... PERCENT is not supported by this server.");
                        limits.Push(new KeyValuePair<int, string>(depth, "LIMIT " + n));
                    }
                    i = j - 1;
                    continue;
                }
                // SQL Server allows a SELECT with TOP that is followed by UNION, EXCEPT or
                // INTERSECT; this stub raises error 50000 when a TOP at the same parenthesis depth
                // is still pending.
                if ((k.Is("UNION") || k.Is("EXCEPT") || k.Is("INTERSECT")))
                {
                    while (limits.Count > 0 && limits.Peek().Key == depth) throw new SqlError(50000, "TOP inside UNION branches is not supported by this server.");
                }
                // Table hints such as NOLOCK or INDEX(...) are dropped whole here, so they have no
                // effect on locking or index choice as they would in SQL Server.
                if (k.Is("WITH") && i + 2 < to && t[i + 1].Kind == K.LP && (t[i + 2].Is("NOLOCK") || t[i + 2].Is("READUNCOMMITTED") || t[i + 2].Is("ROWLOCK") || t[i + 2].Is("UPDLOCK") || t[i + 2].Is("HOLDLOCK") || t[i + 2].Is("TABLOCK") || t[i + 2].Is("TABLOCKX") || t[i + 2].Is("READPAST") || t[i + 2].Is("INDEX")))
                { i = Close(t, i + 1) - 1; continue; }
                // Every COLLATE clause becomes NOCASE whatever collation is named, so a
                // case-sensitive collation that SQL Server would honour compares without case
                // here.
                if (k.Is("COLLATE") && i + 1 < to) { o.Add("COLLATE NOCASE"); i++; continue; }
                if (k.Kind == K.Op && k.Text == "::") continue;
                if (k.Kind == K.Var) { o.Add(Coerce(t, from, i, e.VarRef(k.Text))); continue; }
                if (k.Kind == K.Str) { o.Add(Coerce(t, from, i, Emit(k))); continue; }
                if (k.Kind == K.Op && k.Text == "+" && IsConcat(t, from, to, i)) { o.Add("||"); continue; }
                if (k.Is("CURRENT_TIMESTAMP")) { o.Add(Now); continue; }
                if (k.Is("SYSTEM_USER") || k.Is("CURRENT_USER") || k.Is("SESSION_USER") || (k.Is("USER") && !(i + 1 < to && t[i + 1].Kind == K.LP)))
                { o.Add(Lit(k.Is("SYSTEM_USER") ? e.Login.Name : e.UserName())); continue; }
                if (k.Kind == K.Word && i > from && t[i - 1].Is("AS") && !k.Is("SELECT") && !k.Is("WITH") && !k.Is("BEGIN") && !(i + 1 < to && (t[i + 1].Kind == K.LP || t[i + 1].Kind == K.Dot)))
                { o.Add(Q(k.Text)); continue; } // an alias, even one SQLite keeps as a keyword (Nothing, Range, ...)
                if (k.IsName)
                {
                    // a function call
                    if (k.Kind == K.Word && i + 1 < to && t[i + 1].Kind == K.LP)
                    {
                        int c = Close(t, i + 1);
                        o.Add(Function(k.Text, t, i + 2, c - 1));
                        i = c - 1;
                        continue;
                    }
                    // a dotted name chain
                    var parts = new List<Tok> { k };
                    int j = i + 1;
                    while (j + 1 < to && t[j].Kind == K.Dot)
                    {
                        if (t[j + 1].Kind == K.Dot) { parts.Add(null); j++; continue; }
                        if (t[j + 1].IsName || (t[j + 1].Kind == K.Op && t[j + 1].Text == "*")) { parts.Add(t[j + 1]); j += 2; continue; }
                        break;
                    }
                    if (j < to && t[j].Kind == K.LP && parts.Count > 1 && parts.Last() != null && parts.Last().Kind == K.Word)
                    {
                        // dbo.fn(...) / ::fn_listextendedproperty(...)
                        int c = Close(t, j);
                        o.Add(Function(parts.Last().Text, t, j + 1, c - 1));
                        i = c - 1;
                        continue;
                    }
                    string pseudo;
                    if (parts.Count == 1 && e.Pseudo != null && e.Pseudo.TryGetValue(k.Text, out pseudo))
                    {
                        bool alias = j < to && (t[j].Is("AS") || t[j].IsName && !Clause.Contains(t[j].Text));
                        o.Add("(" + pseudo + ")" + (alias ? "" : " AS " + Q(k.Text)));
                        i = j - 1;
                        continue;
                    }
                    o.Add(Name(parts));
                    i = j - 1;
                    continue;
                }
                o.Add(Emit(k));
            }
            while (limits.Count > 0) o.Add(limits.Pop().Value);
            return string.Join(" ", o);
        }

        static readonly HashSet<string> Clause = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "WHERE", "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "ON", "GROUP", "ORDER", "HAVING", "UNION", "SET", "VALUES", "SELECT", "EXCEPT", "INTERSECT", "OUTER", "LIMIT" };

        /// <summary>
        /// A value compared with (or set into) a bit or datetime column is converted as SQL Server
        /// converts it: 'True' to 1, '2020-05-01 10:00' to the stored date form.
        /// </summary>
        string Coerce(List<Tok> t, int from, int i, string value)
        {
            if (i - 2 < from || t[i - 1].Kind != K.Op || !(t[i - 1].Text == "=" || t[i - 1].Text == "<>" || t[i - 1].Text == "!=" || t[i - 1].Text.StartsWith("<") || t[i - 1].Text.StartsWith(">")) || !t[i - 2].IsName)
                return value;
            var ty = e.ColumnType(t[i - 2].Text);
            if (ty == null || i - 3 >= from && t[i - 3].Kind == K.Var) return value;
            if (ty.Name == "bit") return "sqlsrv_bit(" + value + ")";
            if (ty.Name == "datetime") return "sqlsrv_datetime(" + value + ")";
            return value;
        }

        public string Name(List<Tok> parts)
        {
            var names = parts.Select(x => x == null ? null : x.Text).ToList();
            string last = names.Last();
            if (parts.Last().Kind == K.Op) last = null; // T.*
            if (names.Count >= 2 && names[names.Count - 2] != null)
            {
                string two = names[names.Count - 2] + "." + names[names.Count - 1];
                if (CatalogViews.Contains(two)) return two.Replace('.', '_').ToLowerInvariant();
            }
            if (names.Count == 1)
                return OldCatalog.Contains(names[0]) && parts[0].Kind == K.Word ? names[0].ToLowerInvariant() : Emit(parts[0]);
            if (names.Count >= 3)
            {
                string db = names[names.Count - 3];
                if (db != null && OldCatalog.Contains(names.Last()) ) return names.Last().ToLowerInvariant();
                if (db == null || string.Equals(db, e.Db, StringComparison.OrdinalIgnoreCase))
                    return last == null ? "*" : Q(last);
                string alias = e.AttachForQuery(db);
                if (!Attached.Contains(alias)) Attached.Add(alias);
                return Q(alias) + "." + (last == null ? "*" : Q(last));
            }
            // two parts: schema.object or alias.column
            string first = names[0];
            if (string.Equals(first, "dbo", StringComparison.OrdinalIgnoreCase) || string.Equals(first, "sys", StringComparison.OrdinalIgnoreCase))
                return last == null ? "*" : (OldCatalog.Contains(last) ? last.ToLowerInvariant() : Q(last));
            return Emit(parts[0]) + "." + (last == null ? "*" : Emit(parts[1]));
        }

        public const string Now = "strftime('%Y-%m-%dT%H:%M:%f','now','localtime')";

        string Function(string name, List<Tok> t, int from, int to)
        {
            var a = Args(t, from, to);
            Func<int, string> A = n => n < a.Count ? Tr(a[n]) : "NULL";
            string all = string.Join(", ", a.Select(x => Tr(x)));
            switch (name.ToUpperInvariant())
            {
                case "GETDATE": case "SYSDATETIME": return Now;
                case "GETUTCDATE": case "SYSUTCDATETIME": return "strftime('%Y-%m-%dT%H:%M:%f','now')";
                case "ISNULL": return "IFNULL(" + all + ")";
                case "LEN": return "length(rtrim(" + A(0) + "))";
                case "DATALENGTH": return "length(CAST(" + A(0) + " AS BLOB))";
                case "SUBSTRING": return "substr(" + all + ")";
                case "LEFT": return "substr(" + A(0) + ", 1, " + A(1) + ")";
                case "RIGHT": return "sqlsrv_right(" + all + ")";
                case "CHARINDEX": return "sqlsrv_charindex(" + all + ")";
                // In SQL Server, IDENT_CURRENT takes a table name and gives that table's last
                // identity from any session. Here its argument is ignored, and both names give
                // SQLite's last inserted rowid for this connection.
                case "SCOPE_IDENTITY": case "IDENT_CURRENT": return "last_insert_rowid()";
                case "NEWID": return "sqlsrv_newid()";
                case "YEAR": case "MONTH": case "DAY": return "sqlsrv_datepart('" + name.ToLowerInvariant() + "', " + A(0) + ")";
                case "DATEPART": return "sqlsrv_datepart(" + Lit(a[0][0].Text) + ", " + A(1) + ")";
                // SQL Server's DATENAME gives names for parts such as month and weekday; this stub
                // gives the numeric part as text.
                case "DATENAME": return "CAST(sqlsrv_datepart(" + Lit(a[0][0].Text) + ", " + A(1) + ") AS TEXT)";
                case "DATEADD": return "sqlsrv_dateadd(" + Lit(a[0][0].Text) + ", " + A(1) + ", " + A(2) + ")";
                case "DATEDIFF": return "sqlsrv_datediff(" + Lit(a[0][0].Text) + ", " + A(1) + ", " + A(2) + ")";
                case "CAST":
                    {
                        var x = a[0];
                        int asAt = -1, d = 0;
                        for (int i = 0; i < x.Count; i++) { if (x[i].Kind == K.LP) d++; if (x[i].Kind == K.RP) d--; if (d == 0 && x[i].Is("AS")) asAt = i; }
                        if (asAt < 0) throw SqlError.Syntax("CAST");
                        return Convert(string.Join(" ", x.Skip(asAt + 1).Select(z => z.Text)), Tr(x, 0, asAt), null);
                    }
                case "CONVERT": return Convert(string.Join(" ", a[0].Select(z => z.Text)), A(1), a.Count > 2 ? A(2) : null);
                case "STUFF": return "sqlsrv_stuff(" + all + ")";
                case "STR": return "sqlsrv_str(" + all + ")";
                case "SPACE": return "sqlsrv_replicate(' ', " + A(0) + ")";
                case "REPLICATE": return "sqlsrv_replicate(" + all + ")";
                case "FLOOR": case "CEILING": case "POWER": case "SQRT": case "SIGN": case "ISNUMERIC": case "ISDATE":
                    return "sqlsrv_" + name.ToLowerInvariant() + "(" + all + ")";
                case "OBJECT_ID":
                    {
                        // Only the text after the last dot is kept, with brackets trimmed, so a
                        // schema or database in the name is ignored. SQL Server resolves the
                        // object within them.
                        string obj = a[0].Count == 1 && a[0][0].Kind == K.Str ? a[0][0].Text.Split('.').Last().Trim('[', ']') : null;
                        if (obj == null) return "(SELECT object_id FROM sys_objects WHERE name = " + A(0) + ")";
                        return "(SELECT object_id FROM sys_objects WHERE name = " + Lit(obj) + ")";
                    }
                case "DB_NAME": return a.Count == 0 ? Lit(e.Db) : "(SELECT name FROM sys_databases WHERE database_id = " + A(0) + ")";
                case "DB_ID": return a.Count == 0 ? "(SELECT database_id FROM sys_databases WHERE name = " + Lit(e.Db) + ")" : "(SELECT database_id FROM sys_databases WHERE name = " + A(0) + ")";
                case "SUSER_SNAME": case "SUSER_NAME":
                    if (a.Count == 0) return Lit(e.Login.Name);
                    if (a[0].Count == 1 && a[0][0].Kind == K.Hex && a[0][0].Text.ToUpperInvariant() == "01020000000000052000000020020000") return Lit("BUILTIN\\Administrators");
                    return "(SELECT name FROM sys_server_principals WHERE sid = " + A(0) + ")";
                // The argument is not read: this stub always gives the current user's name, while
                // SQL Server's USER_NAME with an id names the user with that id.
                case "USER_NAME": return Lit(e.UserName());
                // The role named in the argument is not read; the answer is 1 only when the login
                // is sysadmin, whereas SQL Server tests membership in the given role.
                case "IS_SRVROLEMEMBER": return e.Login.Sysadmin ? "1" : "0";
                case "IS_MEMBER": return "(SELECT COUNT(*) > 0 FROM main.__sys_role_members WHERE role = " + A(0) + " AND member = " + Lit(e.UserName()) + ")";
                case "SERVERPROPERTY": return "sqlsrv_serverproperty(" + A(0) + ")";
                case "FN_LISTEXTENDEDPROPERTY": return ExtProps(a);
                // Always 1 in this stub; SQL Server gives 0 when the user cannot reach the
                // database and NULL for a database that does not exist.
                case "HAS_DBACCESS": return "1";
                case "COUNT_BIG": return "COUNT(" + all + ")";
                case "STRING_AGG": return "group_concat(" + all + ")";
            }
            return Emit(new Tok(K.Word, name)) + "(" + all + ")";
        }

        /// <summary>CAST/CONVERT to a SQL Server type, with CONVERT's date styles.</summary>
        string Convert(string type, string value, string style)
        {
            var st = SqlType.Parse(type);
            if (st == null) throw new SqlError(243, "Type " + type + " is not a defined system type.");
            // SQL Server's date type holds no time part; here a cast to date keeps the day and
            // appends midnight, giving datetime-shaped text.
            if (type.Trim().Equals("date", StringComparison.OrdinalIgnoreCase)) return "(substr(sqlsrv_datetime(" + value + "), 1, 10) || 'T00:00:00.000')";
            switch (st.Name)
            {
                case "int": case "bigint": case "smallint": case "tinyint": return "sqlsrv_int(" + value + ")";
                case "bit": return "(CASE WHEN " + value + " IS NULL THEN NULL WHEN sqlsrv_int(" + value + ") <> 0 THEN 1 ELSE 0 END)";
                // money and decimal are exact types in SQL Server; here they become SQLite REAL, a
                // floating value that can round.
                case "float": case "real": case "money": case "decimal": return "CAST(" + value + " AS REAL)";
                case "datetime": return "sqlsrv_datetime(" + value + ")";
                case "varbinary": return "CAST(" + value + " AS BLOB)";
                // SQL Server raises a conversion error for a string that is not a valid GUID; here
                // the value is only upper-cased.
                case "uniqueidentifier": return "upper(" + value + ")";
                default: return "sqlsrv_text(" + value + ", " + (style ?? "NULL") + ", " + st.Length + ")";
            }
        }

        /// <summary>fn_listextendedproperty(name, l0type, l0name, l1type, l1name, l2type, l2name) as a subquery.</summary>
        string ExtProps(List<List<Tok>> a)
        {
            var v = new string[7];
            for (int i = 0; i < 7; i++)
                v[i] = i < a.Count && !(a[i].Count == 1 && (a[i][0].Is("default") || a[i][0].Is("NULL"))) ? Tr(a[i]) : "NULL";
            // the level asked for is the deepest given type
            int level = v[5] != "NULL" ? 3 : v[3] != "NULL" ? 2 : v[1] != "NULL" ? 1 : 0;
            var w = new List<string> { "depth = " + level };
            if (v[0] != "NULL") w.Add("name = " + v[0]);
            for (int l = 1; l <= level; l++)
            {
                w.Add("level" + (l - 1) + "type = upper(" + v[2 * l - 1] + ")");
                if (v[2 * l] != "NULL") w.Add("level" + (l - 1) + "name = " + v[2 * l]);
            }
            string objtype = level == 0 ? "NULL" : "level" + (level - 1) + "type";
            string objname = level == 0 ? "NULL" : "level" + (level - 1) + "name";
            return "(SELECT " + objtype + " AS objtype, " + objname + " AS objname, name, value FROM main.__sys_extended_properties WHERE " + string.Join(" AND ", w) + ")";
        }

        /// <summary>True when the + at i joins strings: an operand beside it is a string.</summary>
        bool IsConcat(List<Tok> t, int from, int to, int i)
        {
            if (i == from || t[i - 1].Kind == K.Op || t[i - 1].Kind == K.LP || t[i - 1].Kind == K.Comma || t[i - 1].Is("SELECT") || t[i - 1].Is("THEN") || t[i - 1].Is("ELSE") || t[i - 1].Is("WHEN")) return false;
            return IsStringy(OperandBefore(t, from, i)) || IsStringy(OperandAfter(t, i, to));
        }

        static List<Tok> OperandBefore(List<Tok> t, int from, int i)
        {
            int j = i - 1;
            if (t[j].Kind == K.RP)
            {
                int d = 0;
                for (; j >= from; j--) { if (t[j].Kind == K.RP) d++; if (t[j].Kind == K.LP) { d--; if (d == 0) break; } }
                if (j > from && t[j - 1].Kind == K.Word) j--;
            }
            else while (j - 2 >= from && t[j - 1].Kind == K.Dot && t[j - 2].IsName) j -= 2;
            return t.GetRange(Math.Max(j, from), i - Math.Max(j, from));
        }

        static List<Tok> OperandAfter(List<Tok> t, int i, int to)
        {
            int j = i + 1;
            if (j >= to) return new List<Tok>();
            if (t[j].Kind == K.LP) return t.GetRange(j, Close(t, j) - j);
            if (t[j].Kind == K.Word && j + 1 < to && t[j + 1].Kind == K.LP) return t.GetRange(j, Close(t, j + 1) - j);
            int k = j;
            while (k + 2 < to && t[k + 1].Kind == K.Dot && t[k + 2].IsName) k += 2;
            return t.GetRange(j, k - j + 1);
        }

        static readonly HashSet<string> StringFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "LTRIM", "RTRIM", "UPPER", "LOWER", "SUBSTRING", "LEFT", "RIGHT", "REPLACE", "STR", "STUFF", "REPLICATE", "SPACE", "NCHAR", "CHAR", "DB_NAME", "SUSER_SNAME", "USER_NAME" };

        bool IsStringy(List<Tok> op)
        {
            if (op.Count == 0) return false;
            if (op.Count == 1 && op[0].Kind == K.Str) return true;
            if (op[0].Kind == K.Word && op.Count > 1 && op[1].Kind == K.LP)
            {
                if (StringFuncs.Contains(op[0].Text)) return true;
                if (op[0].Is("CONVERT") || op[0].Is("CAST"))
                {
                    foreach (var x in op) if (x.IsName && (x.Text.ToLowerInvariant().Contains("char") || x.Is("text"))) return true;
                    return false;
                }
            }
            if (op[0].Kind == K.Var) return e.VarIsString(op[0].Text);
            if (op.Last().IsName && op.All(x => x.IsName || x.Kind == K.Dot))
            {
                var ty = e.ColumnType(op.Last().Text);
                return ty != null && ty.Name == "nvarchar";
            }
            // a parenthesised or function operand holding a string
            foreach (var x in op)
            {
                if (x.Kind == K.Str) return true;
                if (x.IsName) { var ty = e.ColumnType(x.Text); if (ty != null && ty.Name == "nvarchar") return true; }
            }
            return false;
        }

        /// <summary>A type for each item of the outermost select list, used where SQLite has no declared type.</summary>
        public class Item { public SqlType Type; public bool Named; }

        public List<Item> SelectHints(List<Tok> t)
        {
            int s = -1, dd = 0;
            for (int q = 0; q < t.Count && s < 0; q++) { if (t[q].Kind == K.LP) dd++; else if (t[q].Kind == K.RP) dd--; else if (dd == 0 && t[q].Is("SELECT")) s = q; }
            if (s < 0) return null;
            int i = s + 1;
            if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
            if (i < t.Count && t[i].Is("TOP")) i += t[i + 1].Kind == K.LP ? Close(t, i + 1) - i : 2;
            int end = i, d = 0;
            for (; end < t.Count; end++)
            {
                if (t[end].Kind == K.LP) d++; if (t[end].Kind == K.RP) d--;
                if (d == 0 && (t[end].Is("FROM") || t[end].Is("INTO") || t[end].Is("UNION") || t[end].Is("WHERE") || t[end].Is("ORDER") || t[end].Is("GROUP"))) break;
            }
            var r = new List<Item>();
            foreach (var item in Args(t, i, end))
            {
                if (item.Any(x => x.Kind == K.Op && x.Text == "*" && (item.Count == 1 || item.IndexOf(x) > 0 && item[item.IndexOf(x) - 1].Kind == K.Dot))) return null;
                bool named = item.All(x => x.IsName || x.Kind == K.Dot) || item.Count >= 2 && item[item.Count - 1].IsName && (item[item.Count - 2].Is("AS") || item[item.Count - 2].Kind == K.RP || item[item.Count - 2].IsName || item[item.Count - 2].Kind == K.Str || item[item.Count - 2].Kind == K.Num)
                    || item.Count >= 3 && item[1].Kind == K.Op && item[1].Text == "=" && item[0].IsName;
                r.Add(new Item { Type = Hint(item), Named = named });
            }
            return r;
        }

        SqlType Hint(List<Tok> x)
        {
            if (x.Count == 0) return null;
            var f = x[0];
            if (f.Kind == K.Word && x.Count > 1 && x[1].Kind == K.LP)
            {
                switch (f.Upper)
                {
                    case "COUNT": case "LEN": case "DATEDIFF": case "DATEPART": case "YEAR": case "MONTH": case "DAY": case "CHARINDEX": case "DATALENGTH":
                        return SqlType.Parse("int");
                    case "COUNT_BIG": return SqlType.Parse("bigint");
                    case "GETDATE": case "DATEADD": case "SYSDATETIME": return SqlType.Parse("datetime");
                    case "NEWID": return SqlType.Parse("uniqueidentifier");
                    case "CAST":
                        { int a = x.FindLastIndex(z => z.Is("AS")); if (a > 0) return SqlType.Parse(string.Join(" ", x.Skip(a + 1).Take(x.Count - a - 2).Select(z => z.Text))); break; }
                    case "CONVERT": return SqlType.Parse(string.Join(" ", Args(x, 2, Close(x, 1) - 1)[0].Select(z => z.Text)));
                }
            }
            if (f.Is("CASE"))
            {
                int th = x.FindIndex(z => z.Is("THEN"));
                if (th > 0 && th + 1 < x.Count) { var n = x[th + 1]; if (n.Kind == K.Str) return SqlType.Parse("nvarchar(max)"); if (n.Kind == K.Num) return SqlType.Parse(n.Text.Contains(".") ? "float" : "int"); if (n.IsName) return e.ColumnType(n.Text); }
                return null;
            }
            if (x.Count >= 3 && (x[x.Count - 2].Is("AS") || x[x.Count - 2].Kind == K.Op && x[x.Count - 2].Text == "=")) x = x.Take(x.Count - 2).ToList();
            if (x.All(z => z.IsName || z.Kind == K.Dot)) return null; // a plain column: SQLite knows its declared type
            if (x.Count == 1 && x[0].Kind == K.Str) return SqlType.Parse("nvarchar(" + Math.Max(1, x[0].Text.Length) + ")");
            if (x.Count == 1 && x[0].Kind == K.Num) return SqlType.Parse(x[0].Text.Contains(".") ? "decimal(18," + (x[0].Text.Length - x[0].Text.IndexOf('.') - 1) + ")" : "int");
            if (x.Any(z => z.Kind == K.Op && z.Text == "+") && IsStringy(x)) return SqlType.Parse("nvarchar(max)");
            foreach (var z in x)
                if (z.IsName)
                {
                    var ty = e.ColumnType(z.Text);
                    if (ty != null) return ty;
                }
            return null;
        }
    }
}
