// Stands in for SQL Server's query engine for one connection: runs batches and RPCs statement by
// statement (IF/BEGIN/WHILE, variables, SET options, transactions), hands queries, DML and DDL to
// SQLite after translation, and returns result sets typed as SQL Server types them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public partial class Engine
    {
        static readonly List<Engine> Live = new List<Engine>();
        readonly Session session;
        public readonly Login Login;
        public string Db;
        string loginDb;
        SqliteConnection conn;
        readonly Translator tr;
        TokenWriter w;
        bool inProc, noCount;
        int tranCount;
        long rowCount;
        Dictionary<string, object> vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> varTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, object> cmdParams = new Dictionary<string, object>();
        Dictionary<string, string> triggerVars;         // inside CREATE TRIGGER: variable -> expression
        public Dictionary<string, string> Pseudo;      // inside CREATE TRIGGER: inserted/deleted -> row select
        Dictionary<string, SqlType> colTypes;

        public Engine(Session s, Login login)
        {
            session = s; Login = login; tr = new Translator(this);
            lock (Live) Live.Add(this);
        }

        Catalog Cat { get { return Program.Catalog; } }

        public void Forget() { lock (Live) Live.Remove(this); }

        public void Close()
        {
            lock (Live) Live.Remove(this);
            if (conn != null) { try { conn.Dispose(); } catch { } conn = null; }
        }

        // ---------------------------------------------------------------- connection state

        public void Open(string db, TokenWriter tw, bool atLogin)
        {
            if (string.IsNullOrEmpty(db)) db = Login.DefaultDb;
            string file = Cat.FileOf(db);
            if (file == null)
            {
                if (atLogin) throw new SqlError(4060, 11, "Cannot open database \"" + db + "\" requested by the login. The login failed.");
                throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            }
            var c = Catalog.Open(file);
            try
            {
                Catalog.Exec(c, "ATTACH DATABASE @f AS srv", "@f", Cat.MasterFile);
                if (!Login.Sysadmin && !string.Equals(db, "master", StringComparison.OrdinalIgnoreCase)
                    && Catalog.Scalar(c, "SELECT u.name FROM main.__sys_users u JOIN srv.__sys_logins l ON l.principal_id = u.sid WHERE l.name = @n", "@n", Login.Name) == null)
                {
                    if (atLogin) throw new SqlError(4060, 11, "Cannot open database \"" + db + "\" requested by the login. The login failed.");
                    throw new SqlError(916, 14, "The server principal \"" + Login.Name + "\" is not able to access the database \"" + db + "\" under the current security context.");
                }
                Catalog.Exec(c, Catalog.Views);
                if (Convert.ToInt64(Catalog.Scalar(c, "SELECT COUNT(*) FROM sys_databases WHERE name = @n AND is_read_only = 1", "@n", db)) > 0)
                    Catalog.Exec(c, "PRAGMA query_only = 1");
            }
            catch { c.Dispose(); throw; }
            if (conn != null) conn.Dispose();
            conn = c;
            colTypes = null; declTypes = null;
            string old = Db;
            Db = Cat.ProperName(db);
            if (atLogin) loginDb = Db;
            tw.EnvChange(1, Db, old ?? "master");
            tw.Info(5701, "Changed database context to '" + Db + "'.");
        }

        public void Reset(TokenWriter tw)
        {
            if (tranCount > 0) { try { Sql("ROLLBACK"); } catch { } tranCount = 0; }
            vars.Clear(); varTypes.Clear();
            noCount = false; tw.Browse = tw.FmtOnly = false; browse = fmtOnly = false;
            if (Db != loginDb) Open(loginDb, tw, false);
        }

        bool browse, fmtOnly;

        public string UserName()
        {
            if (Login.Sysadmin) return "dbo";
            var u = Catalog.Scalar(conn, "SELECT u.name FROM main.__sys_users u JOIN srv.__sys_logins l ON l.principal_id = u.sid WHERE l.name = @n", "@n", Login.Name);
            return u as string ?? "guest";
        }

        // ---------------------------------------------------------------- entry points

        public void Batch(string sql, TokenWriter tw)
        {
            w = tw; inProc = false;
            vars.Clear(); varTypes.Clear();
            if (Trace) Console.Error.WriteLine("[{0}] batch: {1}", session.Spid, sql);
            RunText(sql);
        }

        void RunText(string sql)
        {
            try
            {
                w.Browse = browse; w.FmtOnly = fmtOnly;
                Run(Parser.Parse(Lexer.Lex(sql)));
            }
            catch (ReturnSignal) { }
            catch (SqlError e) { Fail(e); }
            catch (SqliteException e) { Fail(Map(e)); }
            catch (Exception e) when (!(e is System.IO.IOException)) { Fail(new SqlError(50000, e.Message)); }
        }

        class ReturnSignal : Exception { }

        /// <summary>
        /// Any error ends the whole batch here, because RunText catches it outside the statement
        /// loop. SQL Server goes on with the next statement after most statement-level errors, such
        /// as a constraint violation.
        /// </summary>
        void Fail(SqlError e)
        {
            w.Error(e);
            w.Done(0x02, 0, 0, inProc ? (byte)0xFF : (byte)0xFD);
        }

        public void Rpc(string proc, List<KeyValuePair<string, object>> pars, TokenWriter tw)
        {
            w = tw; inProc = true;
            vars.Clear(); varTypes.Clear();
            if (Trace) Console.Error.WriteLine("[{0}] rpc: {1} {2}", session.Spid, proc, string.Join(", ", pars.Select(p => p.Key + "=" + p.Value)));
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string text = pars.Count > 0 ? Values.ToText(pars[0].Value) : "";
                if (pars.Count > 1 && pars[1].Value is string)
                    foreach (var decl in Translator.Args(Lexer.Lex((string)pars[1].Value), 0, Lexer.Lex((string)pars[1].Value).Count))
                        if (decl.Count > 1 && decl[0].Kind == K.Var) varTypes[decl[0].Text] = string.Join(" ", decl.Skip(1).Select(x => x.Text));
                for (int i = 2; i < pars.Count; i++) vars[pars[i].Key] = pars[i].Value;
                // SET options made inside sp_executesql end with it, as in a procedure.
                bool nc = noCount, fo = fmtOnly, br = browse;
                RunText(text);
                noCount = nc; fmtOnly = fo; browse = br; w.FmtOnly = fo; w.Browse = br;
            }
            else
            {
                try
                {
                    var args = pars.Select(p => new KeyValuePair<string, object>(p.Key == "" ? null : p.Key, p.Value)).ToList();
                    CallProc(proc, args);
                }
                catch (SqlError e) { Fail(e); }
                catch (SqliteException e) { Fail(Map(e)); }
            }
            // The return status sent is always 0 here. SQL Server sends the value the procedure
            // passed to RETURN.
            w.ReturnStatus(0);
            w.Done(0, 0, 0, 0xFE);
        }

        public void TransactionRequest(TdsReader r, TokenWriter tw)
        {
            w = tw;
            int type = r.U16();
            byte[] desc = BitConverter.GetBytes((long)session.Spid << 32 | 1);
            try
            {
                switch (type)
                {
                    case 5: if (tranCount++ == 0) Sql("BEGIN"); w.EnvChangeBytes(8, desc, new byte[0]); break;
                    case 7: if (tranCount > 0) { tranCount = 0; Sql("COMMIT"); } w.EnvChangeBytes(9, new byte[0], desc); break;
                    case 8: if (tranCount > 0) { tranCount = 0; Sql("ROLLBACK"); } w.EnvChangeBytes(10, new byte[0], desc); break;
                    case 0: w.Done(0, 0, 0); break;
                    default: throw new SqlError(8509, "Distributed transactions are not supported by this server.");
                }
            }
            catch (SqlError e) { Fail(e); }
            catch (SqliteException e) { Fail(Map(e)); }
        }

        // ---------------------------------------------------------------- statements

        void Run(List<Stmt> list) { foreach (var s in list) Exec(s); }

        void Exec(Stmt s)
        {
            if (s.Body != null) { Run(s.Body); return; }
            if (s.Cond != null)
            {
                if (s.While)
                {
                    for (int guard = 0; Truth(s.Cond); guard++)
                    {
                        // The loop is stopped with error 50000 after a million passes. SQL Server
                        // sets no such limit on WHILE.
                        if (guard > 1000000) throw new SqlError(50000, "WHILE loop did not end.");
                        Exec(s.Then);
                    }
                    return;
                }
                if (Truth(s.Cond)) Exec(s.Then);
                else if (s.Else != null) Exec(s.Else);
                return;
            }
            Simple(s.T);
        }

        bool Truth(List<Tok> cond)
        {
            return Convert.ToInt64(Scalar("SELECT CASE WHEN (" + tr.Tr(cond) + ") THEN 1 ELSE 0 END")) == 1;
        }

        void Done(ushort cmd, long count, bool hasCount)
        {
            w.Done((ushort)(hasCount && !noCount ? 0x10 : 0), cmd, hasCount ? count : 0, inProc ? (byte)0xFF : (byte)0xFD);
        }

        void Simple(List<Tok> t)
        {
            if (t.Count == 0) return;
            string first = t[0].Upper;
            if (fmtOnly && first != "SELECT" && first != "SET" && first != "USE" && first != "DECLARE") { Done(0, 0, false); return; }
            switch (first)
            {
                case "USE":
                    if (t.Count != 2 || !t[1].IsName) throw SqlError.Syntax(t.Count > 1 ? t[1].Text : "USE");
                    // USE is refused while a transaction is open. SQL Server allows switching
                    // databases inside a transaction.
                    if (tranCount > 0) throw new SqlError(50000, "USE inside a transaction is not supported by this server.");
                    Open(t[1].Text, w, false);
                    return;
                case "SET": SetStmt(t); return;
                case "DECLARE": Declare(t); return;
                case "SELECT": case "WITH": Select(t); return;
                case "INSERT": case "UPDATE": case "DELETE": case "TRUNCATE": Dml(t); return;
                case "CREATE": Create(t); return;
                case "DROP": Drop(t); return;
                case "ALTER": Alter(t); return;
                case "EXEC": case "EXECUTE": ExecStmt(t); return;
                case "GRANT": case "DENY": case "REVOKE": Permission(t); return;
                case "BACKUP": Backup(t); return;
                case "RESTORE": Restore(t); return;
                case "PRINT": w.Info(0, Values.ToText(Scalar("SELECT " + tr.Tr(t, 1, t.Count)) ?? "")); return;
                // RETURN ends the batch or procedure without evaluating any value written after
                // it. SQL Server uses that value as the return status.
                case "RETURN": throw new ReturnSignal();
                // CHECKPOINT only reports completion here. SQL Server writes the database's dirty
                // pages to disk.
                case "CHECKPOINT": Done(0, 0, false); return;
                case "BEGIN":
                    if (t.Count >= 2 && (t[1].Is("TRAN") || t[1].Is("TRANSACTION"))) { if (tranCount++ == 0) Sql("BEGIN"); Done(0, 0, false); return; }
                    break;
                case "COMMIT":
                    if (tranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    if (--tranCount == 0) Sql("COMMIT");
                    Done(0, 0, false); return;
                case "ROLLBACK":
                    if (tranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    tranCount = 0; Sql("ROLLBACK"); Done(0, 0, false); return;
                case "RAISERROR":
                    {
                        // Only the message and severity are evaluated; state and substitution
                        // arguments are ignored, so placeholders such as %d stay in the text where
                        // SQL Server fills them in. A missing severity defaults to 16 here, while
                        // SQL Server requires both severity and state.
                        var a = Translator.Args(t, 2, Translator.Close(t, 1) - 1);
                        string msg = Values.ToText(Scalar("SELECT " + tr.Tr(a[0])));
                        int sev = a.Count > 1 ? (int)Values.ToLong(Scalar("SELECT " + tr.Tr(a[1]))) : 16;
                        if (sev <= 10) { w.Info(50000, msg); return; }
                        throw new SqlError(50000, sev, msg);
                    }
            }
            throw SqlError.Syntax(t[0].Text);
        }

        void SetStmt(List<Tok> t)
        {
            if (t.Count >= 3 && t[1].Kind == K.Var)
            {
                string op = t[2].Text;
                if (t[2].Kind != K.Op || !(op == "=" || op == "+=" || op == "-=" || op == "*=" || op == "/=")) throw SqlError.Syntax(t[2].Text);
                string expr = tr.Tr(t, 3, t.Count);
                if (op != "=") expr = VarRef(t[1].Text) + " " + op[0] + " (" + expr + ")";
                SetVar(t[1].Text, Scalar("SELECT " + expr));
                return;
            }
            string opt = t.Count > 1 ? t[1].Upper : "";
            string val = t.Count > 2 ? t[t.Count - 1].Upper : "";
            switch (opt)
            {
                case "NOCOUNT": noCount = val == "ON"; return;
                case "FMTONLY": fmtOnly = val == "ON"; w.FmtOnly = fmtOnly; return;
                case "NO_BROWSETABLE": browse = val == "ON"; w.Browse = browse; return;
                case "ROWCOUNT":
                    // Any non-zero SET ROWCOUNT is refused. SQL Server honours it by limiting the
                    // rows that later statements return or affect.
                    if (val != "0") throw new SqlError(50000, "SET ROWCOUNT is not supported by this server.");
                    return;
                // These options are accepted and then ignored, so XACT_ABORT,
                // IMPLICIT_TRANSACTIONS, IDENTITY_INSERT, DATEFORMAT, LANGUAGE and the others
                // change nothing here, unlike in SQL Server.
                case "ANSI_NULLS": case "QUOTED_IDENTIFIER": case "ANSI_PADDING": case "ANSI_WARNINGS": case "ARITHABORT":
                case "CONCAT_NULL_YIELDS_NULL": case "NUMERIC_ROUNDABORT": case "XACT_ABORT": case "ANSI_NULL_DFLT_ON":
                case "IMPLICIT_TRANSACTIONS": case "CURSOR_CLOSE_ON_COMMIT": case "DATEFORMAT": case "DATEFIRST": case "LANGUAGE":
                case "LOCK_TIMEOUT": case "DEADLOCK_PRIORITY": case "TEXTSIZE": case "TRANSACTION": case "IDENTITY_INSERT":
                case "STATISTICS": case "ANSI_DEFAULTS": case "CONTEXT_INFO":
                    return;
            }
            throw SqlError.Syntax(t.Count > 1 ? t[1].Text : "SET");
        }

        void Declare(List<Tok> t)
        {
            foreach (var d in Translator.Args(t, 1, t.Count))
            {
                if (d.Count < 2 || d[0].Kind != K.Var) throw SqlError.Syntax(d.Count > 0 ? d[0].Text : "DECLARE");
                // Table variables and cursors are refused. SQL Server supports both.
                if (d[1].Is("TABLE") || d[1].Is("CURSOR")) throw new SqlError(50000, "DECLARE ... " + d[1].Text + " is not supported by this server.");
                int eq = d.FindIndex(x => x.Kind == K.Op && x.Text == "=");
                var typeToks = d.Skip(1).Take((eq < 0 ? d.Count : eq) - 1).Where(x => !x.Is("AS")).ToList();
                string type = string.Join("", typeToks.Select(x => x.Text));
                if (triggerVars != null) { triggerVars[d[0].Text] = "NULL"; continue; }
                varTypes[d[0].Text] = type;
                vars[d[0].Text] = DBNull.Value;
                if (eq > 0) SetVar(d[0].Text, Scalar("SELECT " + tr.Tr(d, eq + 1, d.Count)));
            }
        }

        void SetVar(string name, object v)
        {
            if (!vars.ContainsKey(name)) throw new SqlError(137, 15, "Must declare the scalar variable \"" + name + "\".");
            string type;
            var st = varTypes.TryGetValue(name, out type) ? SqlType.Parse(type) : null;
            if (v != null && !(v is DBNull) && st != null)
            {
                switch (st.Name)
                {
                    case "int": case "bigint": case "smallint": case "tinyint": v = v is double ? (long)(double)v : Values.ToLong(v); break;
                    case "bit": v = Values.ToBool(v) ? 1L : 0L; break;
                    case "float": case "real": case "money": case "decimal": v = Values.ToDouble(v); break;
                    case "datetime": v = Values.Date(Values.ToDateTime(v)); break;
                    case "nvarchar": v = Values.ToText(v); if (st.Length > 0 && ((string)v).Length > st.Length) v = ((string)v).Substring(0, st.Length); break;
                }
            }
            vars[name] = v ?? DBNull.Value;
        }

        public string VarRef(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "@@IDENTITY": return "last_insert_rowid()";
                // @@ROWCOUNT changes only after SELECT and DML here. In SQL Server, statements
                // such as SET also change it.
                case "@@ROWCOUNT": return rowCount.ToString();
                // @@ERROR and @@FETCH_STATUS are fixed at 0. SQL Server reports the last
                // statement's error number and the outcome of the last fetch.
                case "@@ERROR": case "@@FETCH_STATUS": return "0";
                case "@@TRANCOUNT": return tranCount.ToString();
                case "@@SPID": return session.Spid.ToString();
                // @@VERSION is a fixed string here rather than the running server's build.
                case "@@VERSION": return Translator.Lit("Microsoft SQL Server 2012 - 11.0.2100.60 (X64) Express Edition (stand-in on SQLite)");
                case "@@SERVERNAME": return Translator.Lit(Environment.MachineName + "\\" + Program.Settings.Instance);
                case "@@SERVICENAME": return Translator.Lit(Program.Settings.Instance);
                // @@LANGUAGE is always us_english, and SET LANGUAGE is ignored. In SQL Server it
                // follows the session's language.
                case "@@LANGUAGE": return "'us_english'";
            }
            string sub;
            if (triggerVars != null && triggerVars.TryGetValue(name, out sub)) return "(" + sub + ")";
            object v;
            if (!vars.TryGetValue(name, out v)) throw new SqlError(137, 15, "Must declare the scalar variable \"" + name + "\".");
            string p = "@v" + cmdParams.Count;
            cmdParams[p] = Values.ToSqlite(v);
            return p;
        }

        public bool VarIsString(string name)
        {
            object v; string type;
            if (varTypes.TryGetValue(name, out type)) { var st = SqlType.Parse(type); if (st != null) return st.Name == "nvarchar"; }
            return vars.TryGetValue(name, out v) && v is string;
        }

        /// <summary>SQL Server type of a column name anywhere in the current database (first match).</summary>
        public SqlType ColumnType(string column)
        {
            if (colTypes == null)
            {
                colTypes = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
                var tables = new List<string>();
                using (var cmd = new SqliteCommand("SELECT name FROM main.sqlite_master WHERE type IN ('table','view') AND name NOT LIKE '\\_\\_sys\\_%' ESCAPE '\\'", conn))
                using (var r = cmd.ExecuteReader()) while (r.Read()) tables.Add(r.GetString(0));
                foreach (var tb in tables)
                    using (var cmd = new SqliteCommand("PRAGMA table_info(" + Translator.Q(tb) + ")", conn))
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            string n = Convert.ToString(r.GetValue(1));
                            if (!colTypes.ContainsKey(n)) { var st = SqlType.Parse(Convert.ToString(r.GetValue(2))); if (st != null) colTypes[n] = st; }
                        }
            }
            SqlType t;
            return colTypes.TryGetValue(column, out t) ? t : null;
        }

        Dictionary<string, string> declTypes;

        /// <summary>The column's type as CREATE TABLE declared it (with its length/precision).</summary>
        string DeclaredType(string schema, string table, string column)
        {
            if (declTypes == null) declTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string key = (schema ?? "main") + "." + table + "." + column, v;
            if (declTypes.TryGetValue(key, out v)) return v;
            using (var c = new SqliteCommand("PRAGMA " + Translator.Q(schema ?? "main") + ".table_info(" + Translator.Q(table) + ")", conn))
            using (var r = c.ExecuteReader())
                while (r.Read()) declTypes[(schema ?? "main") + "." + table + "." + Convert.ToString(r.GetValue(1))] = Convert.ToString(r.GetValue(2));
            return declTypes.TryGetValue(key, out v) ? v : null;
        }

        // ---------------------------------------------------------------- SQLite access

        static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_TRACE") == "1";

        SqliteCommand Cmd(string sql)
        {
            if (Trace) Console.Error.WriteLine("[{0}] {1}", session.Spid, sql);
            var c = new SqliteCommand(sql, conn);
            foreach (var p in cmdParams) c.Parameters.AddWithValue(p.Key, p.Value);
            cmdParams.Clear();
            return c;
        }

        void DetachAll()
        {
            foreach (var a in tr.Attached) { try { using (var c = new SqliteCommand("DETACH DATABASE " + Translator.Q(a), conn)) c.ExecuteNonQuery(); } catch { } }
            tr.Attached.Clear();
        }

        public object Scalar(string sql)
        {
            try { using (var c = Cmd(sql)) { var v = c.ExecuteScalar(); return v; } }
            catch (SqliteException e) { throw Map(e); }
            finally { cmdParams.Clear(); DetachAll(); }
        }

        int Sql(string sql)
        {
            try { using (var c = Cmd(sql)) return c.ExecuteNonQuery(); }
            catch (SqliteException e) { throw Map(e); }
            finally { cmdParams.Clear(); DetachAll(); }
        }

        public string AttachForQuery(string db)
        {
            string file = Cat.FileOf(db);
            if (file == null) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            string alias = Cat.ProperName(db);
            if (!tr.Attached.Contains(alias))
                using (var c = new SqliteCommand("ATTACH DATABASE @f AS " + Translator.Q(alias), conn)) { c.Parameters.AddWithValue("@f", file); c.ExecuteNonQuery(); }
            return alias;
        }

        public static SqlError Map(SqliteException e)
        {
            string m = e.Message;
            int nl = m.IndexOf('\n');
            if (nl >= 0) m = m.Substring(nl + 1).Trim();
            System.Text.RegularExpressions.Match x;
            if ((x = System.Text.RegularExpressions.Regex.Match(m, "no such table: (?:\\w+\\.)?(.+)")).Success) return new SqlError(208, "Invalid object name '" + x.Groups[1].Value + "'.");
            if ((x = System.Text.RegularExpressions.Regex.Match(m, "no such column: (.+)")).Success) return new SqlError(207, "Invalid column name '" + x.Groups[1].Value.Split('.').Last() + "'.");
            if ((x = System.Text.RegularExpressions.Regex.Match(m, "near \"(.*?)\": syntax error")).Success) return SqlError.Syntax(x.Groups[1].Value);
            if ((x = System.Text.RegularExpressions.Regex.Match(m, "(UNIQUE|PRIMARY KEY) constraint failed: (\\w+)\\.(\\w+)")).Success)
                return new SqlError(2627, 14, "Violation of " + x.Groups[1].Value + " constraint. Cannot insert duplicate key in object 'dbo." + x.Groups[2].Value + "'.");
            if ((x = System.Text.RegularExpressions.Regex.Match(m, "NOT NULL constraint failed: (\\w+)\\.(\\w+)")).Success)
                return new SqlError(515, "Cannot insert the value NULL into column '" + x.Groups[2].Value + "', table '" + x.Groups[1].Value + "'; column does not allow nulls. INSERT fails.");
            if (m.Contains("FOREIGN KEY constraint failed")) return new SqlError(547, "The statement conflicted with a FOREIGN KEY constraint.");
            if ((x = System.Text.RegularExpressions.Regex.Match(m, "(?:table|view|index|trigger) \"?(\\w+)\"? already exists")).Success)
                return new SqlError(2714, "There is already an object named '" + x.Groups[1].Value + "' in the database.");
            if (m.Contains("attempt to write a readonly database")) return new SqlError(3906, "Failed to update database because the database is read-only.");
            if ((x = System.Text.RegularExpressions.Regex.Match(m, "no such function: (\\w+)")).Success) return new SqlError(195, 15, "'" + x.Groups[1].Value + "' is not a recognized built-in function name.");
            if (e.InnerException is SqlError) return (SqlError)e.InnerException;
            return new SqlError(50000, m);
        }

        // ---------------------------------------------------------------- queries and DML

        void Select(List<Tok> t)
        {
            int i = 1;
            if (t.Count > 3 && t[0].Is("SELECT") && t[1].Kind == K.Var && t[2].Kind == K.Op && t[2].Text == "=")
            {
                // SELECT @a = expr, @b = expr FROM ... : each row assigns; the last row stays
                int end = t.FindIndex(x => x.Is("FROM"));
                var items = Translator.Args(t, 1, end < 0 ? t.Count : end);
                var names = new List<string>();
                var exprs = new List<string>();
                foreach (var it in items)
                {
                    if (it.Count < 3 || it[0].Kind != K.Var || it[1].Text != "=") throw new SqlError(141, 15, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                    names.Add(it[0].Text);
                    exprs.Add(tr.Tr(it, 2, it.Count));
                }
                string sql = "SELECT " + string.Join(", ", exprs) + (end < 0 ? "" : " " + tr.Tr(t, end, t.Count));
                object[] last = null;
                long n = 0;
                try
                {
                    using (var c = Cmd(sql)) using (var r = c.ExecuteReader())
                        while (r.Read()) { last = new object[names.Count]; for (int k = 0; k < names.Count; k++) last[k] = r.GetValue(k); n++; }
                }
                catch (SqliteException e) { throw Map(e); }
                finally { DetachAll(); }
                if (last != null) for (int k = 0; k < names.Count; k++) SetVar(names[k], RawValue(last[k]));
                rowCount = n;
                Done(0xC1, n, true);
                return;
            }
            var rs = Query(tr.Tr(t), tr.SelectHints(t));
            if (rs == null) { Done(0xC1, 0, true); return; }
            w.Result(rs);
            rowCount = rs.Rows.Count;
            Done(0xC1, fmtOnly ? 0 : rs.Rows.Count, true);
        }

        static object RawValue(object v)
        {
            if (v is DateTime) return Values.Date((DateTime)v);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is decimal) return (double)(decimal)v;
            return v;
        }

        ResultSet Query(string sql, List<Translator.Item> hints)
        {
            try
            {
                using (var c = Cmd(sql))
                using (var r = c.ExecuteReader())
                {
                    if (r.FieldCount == 0) return null;
                    var rs = new ResultSet();
                    DataTable schema = null;
                    try { schema = r.GetSchemaTable(); } catch { }
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        var col = new Column { Name = r.GetName(i) };
                        string decl = null;
                        if (schema != null)
                        {
                            var row = schema.Rows[i];
                            Func<string, object> get = n => schema.Columns.Contains(n) && !(row[n] is DBNull) ? row[n] : null;
                            col.BaseTable = get("BaseTableName") as string;
                            if (string.IsNullOrEmpty(col.BaseTable)) col.BaseTable = null;
                            col.BaseColumn = get("BaseColumnName") as string;
                            col.Key = get("IsKey") is bool && (bool)get("IsKey");
                            col.Identity = get("IsAutoIncrement") is bool && (bool)get("IsAutoIncrement");
                            if (col.BaseTable != null)
                            {
                                decl = DeclaredType(get("BaseCatalogName") as string, col.BaseTable, col.BaseColumn) ?? get("DataTypeName") as string;
                                col.Nullable = !(get("AllowDBNull") is bool) || (bool)get("AllowDBNull");
                            }
                        }
                        var hint = hints != null && i < hints.Count ? hints[i] : null;
                        if (hint != null && !hint.Named) col.Name = "";
                        col.Type = SqlType.Parse(decl) ?? (hint != null ? hint.Type : null);
                        if (col.Type != null && col.Type.Name == "int" && decl != null && decl.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) && !col.Identity) col.Type = null;
                        rs.Columns.Add(col);
                    }
                    while (r.Read())
                    {
                        var vals = new object[r.FieldCount];
                        for (int i = 0; i < vals.Length; i++)
                        {
                            try { vals[i] = r.GetValue(i); }
                            catch { try { vals[i] = r.GetString(i); } catch { vals[i] = DBNull.Value; } }
                        }
                        rs.Rows.Add(vals);
                    }
                    for (int i = 0; i < rs.Columns.Count; i++) Infer(rs, i);
                    return rs;
                }
            }
            catch (SqliteException e) { throw Map(e); }
            finally { cmdParams.Clear(); DetachAll(); }
        }

        /// <summary>Completes a column's type from its values where SQLite gave no declared type.</summary>
        static void Infer(ResultSet rs, int i)
        {
            var col = rs.Columns[i];
            var vals = rs.Rows.Select(r => r[i]).Where(v => v != null && !(v is DBNull)).ToList();
            if (col.Type == null)
            {
                DateTime d;
                if (vals.Count == 0) col.Type = SqlType.Parse("int");
                else if (vals.All(v => v is long || v is int || v is bool)) col.Type = SqlType.Parse(vals.All(v => !(v is long) || ((long)v >= int.MinValue && (long)v <= int.MaxValue)) ? "int" : "bigint");
                else if (vals.All(v => v is long || v is double || v is decimal)) col.Type = SqlType.Parse("float");
                else if (vals.All(v => v is DateTime || v is string && ((string)v).Length >= 19 && ((string)v)[10] == 'T' && Values.TryDate(v, out d))) col.Type = SqlType.Parse("datetime");
                else if (vals.All(v => v is byte[])) col.Type = SqlType.Parse("varbinary(max)");
                else col.Type = SqlType.Parse("nvarchar(max)");
            }
            if (vals.Count < rs.Rows.Count) col.Nullable = true;
            if (col.Type.Name == "int" && vals.Any(v => v is long && ((long)v > int.MaxValue || (long)v < int.MinValue))) col.Type = SqlType.Parse("bigint");
            if (col.Type.Name == "nvarchar" && col.Type.Length > 0 && vals.Any(v => Values.ToText(v).Length > col.Type.Length))
                col.Type = SqlType.Parse(vals.Any(v => Values.ToText(v).Length > 4000) ? "nvarchar(max)" : "nvarchar(4000)");
            if (col.Type.Name == "varbinary" && col.Type.Length > 0 && vals.Any(v => Values.ToBytes(v).Length > 8000)) col.Type = SqlType.Parse("varbinary(max)");
        }

        void Dml(List<Tok> t)
        {
            string first = t[0].Upper;
            var toks = new List<Tok>(t);
            ushort cmd = first == "INSERT" ? (ushort)0xC3 : first == "UPDATE" ? (ushort)0xC5 : (ushort)0xC4;
            if (first == "TRUNCATE")
            {
                if (t.Count < 3 || !t[1].Is("TABLE")) throw SqlError.Syntax(t.Count > 1 ? t[1].Text : "TRUNCATE");
                toks = new List<Tok> { new Tok(K.Word, "DELETE"), new Tok(K.Word, "FROM") };
                toks.AddRange(t.Skip(2));
            }
            if (first == "INSERT" && toks.Count > 1 && !toks[1].Is("INTO")) toks.Insert(1, new Tok(K.Word, "INTO"));
            if (first == "DELETE" && toks.Count > 1 && !toks[1].Is("FROM")) toks.Insert(1, new Tok(K.Word, "FROM"));
            if (first == "UPDATE" || first == "DELETE")
            {
                int d = 0, froms = 0;
                foreach (var k in toks) { if (k.Kind == K.LP) d++; if (k.Kind == K.RP) d--; if (d == 0 && k.Is("FROM")) froms++; }
                // UPDATE or DELETE whose FROM clause joins other tables is refused. SQL Server
                // supports these forms.
                if (froms > (first == "DELETE" ? 1 : 0)) throw new SqlError(50000, first + " ... FROM with a join is not supported by this server.");
            }
            // The OUTPUT clause is refused. SQL Server returns the affected rows through it.
            if (toks.Any(k => k.Is("OUTPUT"))) throw new SqlError(50000, "The OUTPUT clause is not supported by this server.");
            int n = Sql(tr.Tr(toks));
            rowCount = n;
            Done(cmd, n, true);
        }
    }
}
