// Stands in for SQL Server's DDL and administration statements: CREATE/DROP/ALTER of tables,
// indexes, views, triggers, databases, logins, users and roles; GRANT/DENY/REVOKE; the system
// procedures this suite calls (sp_addrolemember, sp_password, sp_attach_db, extended properties,
// ...); BACKUP and RESTORE DATABASE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public partial class Engine
    {
        static readonly string[] TextTypes = { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname", "xml" };

        /// <summary>Object name at t[i] (dotted chain); returns the last part, sets i past it.</summary>
        string ObjName(List<Tok> t, ref int i, out string db)
        {
            var parts = new List<string>();
            db = null;
            if (i >= t.Count || !t[i].IsName) throw SqlError.Syntax(i < t.Count ? t[i].Text : "end of statement");
            parts.Add(t[i++].Text);
            while (i + 1 < t.Count && t[i].Kind == K.Dot)
            {
                if (t[i + 1].Kind == K.Dot) { parts.Add(null); i++; continue; }
                if (!t[i + 1].IsName) break;
                parts.Add(t[i + 1].Text); i += 2;
            }
            if (parts.Count >= 3) db = parts[parts.Count - 3];
            // Three- and four-part names may name only the current database. SQL Server can change
            // objects in any database on the instance, but here naming another database gives
            // error 50000.
            if (db != null && !db.Equals(Db, StringComparison.OrdinalIgnoreCase))
                throw new SqlError(50000, "Objects in another database (" + db + ") can't be changed from '" + Db + "' on this server; USE " + db + " first.");
            return parts.Last();
        }

        string ObjName(List<Tok> t, ref int i) { string db; return ObjName(t, ref i, out db); }

        bool Exists(string type, string name)
        {
            return Catalog.Scalar(conn, "SELECT 1 FROM main.sqlite_master WHERE type = @t AND name = @n COLLATE NOCASE", "@t", type, "@n", name) != null;
        }

        /// <summary>A literal, variable, NULL or bare word as a procedure argument or option value.</summary>
        object ArgValue(List<Tok> a)
        {
            if (a.Count == 0 || a.Count == 1 && (a[0].Is("NULL") || a[0].Is("DEFAULT"))) return DBNull.Value;
            if (a.Count == 1 && (a[0].Kind == K.Str || a[0].Kind == K.QId || a[0].Kind == K.Word)) return a[0].Text;
            if (a.Count == 1 && a[0].Kind == K.Var && !a[0].Text.StartsWith("@@")) { object v; if (!vars.TryGetValue(a[0].Text, out v)) throw new SqlError(137, 15, "Must declare the scalar variable \"" + a[0].Text + "\"."); return v; }
            return Scalar("SELECT " + tr.Tr(a));
        }

        string Text(object v) { return v == null || v is DBNull ? null : Values.ToText(v); }

        void RequireSysadmin()
        {
            if (!Login.Sysadmin) throw new SqlError(15247, "User does not have permission to perform this action.");
        }

        void RequireDbAdmin()
        {
            if (Login.Sysadmin) return;
            string u = UserName();
            if (Catalog.Scalar(conn, "SELECT 1 FROM main.__sys_role_members WHERE member = @u AND role IN ('db_owner', 'db_securityadmin', 'db_accessadmin')", "@u", u) == null)
                throw new SqlError(15247, "User does not have permission to perform this action.");
        }

        /// <summary>Values of WITH/option lists: NAME = value pairs at depth 0.</summary>
        Dictionary<string, List<Tok>> Options(List<Tok> t, int from, int to)
        {
            var r = new Dictionary<string, List<Tok>>(StringComparer.OrdinalIgnoreCase);
            foreach (var a in Translator.Args(t, from, to))
            {
                int eq = a.FindIndex(x => x.Kind == K.Op && x.Text == "=");
                if (eq < 0) { if (a.Count > 0) r[string.Join(" ", a.Select(x => x.Text))] = new List<Tok>(); continue; }
                r[string.Join(" ", a.Take(eq).Select(x => x.Text))] = a.Skip(eq + 1).ToList();
            }
            return r;
        }

        // ---------------------------------------------------------------- CREATE

        void Create(List<Tok> t)
        {
            int i = 1;
            bool unique = false;
            // CLUSTERED and NONCLUSTERED are read and then dropped, so every index here is a plain
            // SQLite index. SQL Server would build a clustered index that orders the table.
            while (i < t.Count && (t[i].Is("UNIQUE") || t[i].Is("CLUSTERED") || t[i].Is("NONCLUSTERED"))) { unique |= t[i].Is("UNIQUE"); i++; }
            string what = i < t.Count ? t[i].Upper : "";
            i++;
            switch (what)
            {
                case "TABLE": CreateTable(t, i); break;
                case "INDEX":
                    {
                        string name = ObjName(t, ref i);
                        if (!t[i].Is("ON")) throw SqlError.Syntax(t[i].Text);
                        i++;
                        string table = ObjName(t, ref i);
                        int c = Translator.Close(t, i);
                        Sql("CREATE " + (unique ? "UNIQUE " : "") + "INDEX " + Translator.Q(table + "__" + name) + " ON " + Translator.Q(table) + " " + tr.Tr(t, i, c));
                        break;
                    }
                case "VIEW":
                    {
                        string name = ObjName(t, ref i);
                        string cols = "";
                        if (t[i].Kind == K.LP) { int c = Translator.Close(t, i); cols = " " + tr.Tr(t, i, c); i = c; }
                        while (i < t.Count && !t[i].Is("AS")) i++;
                        Sql("CREATE VIEW " + Translator.Q(name) + cols + " AS " + tr.Tr(t, i + 1, t.Count));
                        break;
                    }
                case "TRIGGER": CreateTrigger(t, i); break;
                case "DATABASE": CreateDatabase(t, i); break;
                case "LOGIN": CreateLogin(t, i); break;
                case "USER": CreateUser(t, i); break;
                case "ROLE":
                    {
                        RequireDbAdmin();
                        // CREATE ROLE takes only the name here, and an AUTHORIZATION clause is
                        // ignored. SQL Server records that principal as the role's owner.
                        string name = t[i].Text;
                        AddPrincipal(name, "R", null, null);
                        break;
                    }
                default:
                    // Procedures, functions, schemas, synonyms and types can't be created here,
                    // though SQL Server supports them. For the same reason, Drop fails for these
                    // kinds unless IF EXISTS is given.
                    throw new SqlError(50000, "CREATE " + what + " is not supported by this server.");
            }
            colTypes = null; declTypes = null;
            Done(0, 0, false);
        }

        void CreateTable(List<Tok> t, int i)
        {
            string name = ObjName(t, ref i);
            if (i >= t.Count || t[i].Kind != K.LP) throw SqlError.Syntax(i < t.Count ? t[i].Text : name);
            int close = Translator.Close(t, i);
            var items = Translator.Args(t, i + 1, close - 1);
            string identity = null;
            foreach (var it in items) if (it.Count > 1 && it[0].IsName && it.Any(x => x.Is("IDENTITY"))) identity = it[0].Text;
            var outItems = new List<string>();
            foreach (var it in items)
            {
                if (it.Count == 0) continue;
                var head = it[0];
                if (head.Is("CONSTRAINT") || head.Is("PRIMARY") || head.Is("UNIQUE") || head.Is("FOREIGN") || head.Is("CHECK"))
                {
                    var c = it;
                    if (head.Is("CONSTRAINT")) c = it.Skip(2).ToList();
                    if (c.Count > 0 && c[0].Is("PRIMARY") && identity != null)
                    {
                        int lp = c.FindIndex(x => x.Kind == K.LP);
                        var cols = c.Skip(lp + 1).TakeWhile(x => x.Kind != K.RP).Where(x => x.IsName && !x.Is("ASC") && !x.Is("DESC")).ToList();
                        if (cols.Count == 1 && cols[0].Text.Equals(identity, StringComparison.OrdinalIgnoreCase)) continue;
                        // An IDENTITY column here must be the entire primary key, because it
                        // becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT. SQL Server allows
                        // IDENTITY on any column, with a key over other columns.
                        throw new SqlError(50000, "An IDENTITY column that is not the whole primary key is not supported by this server.");
                    }
                    outItems.Add(Constraint(c));
                    continue;
                }
                if (!head.IsName) throw SqlError.Syntax(head.Text);
                outItems.Add(ColumnDef(it, identity));
            }
            // Tables named with # become SQLite TEMP tables and get no datetime/bit normalizing
            // triggers. SQL Server converts values stored in temporary tables just as it does in
            // other tables.
            string temp = name.StartsWith("#") ? "TEMP " : "";
            Sql("CREATE " + temp + "TABLE " + Translator.Q(name) + " (" + string.Join(", ", outItems) + ")");
            if (temp == "") Normalizers(name);
        }

        /// <summary>
        /// Values stored into datetime and bit columns are converted as SQL Server converts them
        /// ('20260105 10:00' to the one stored date form, 'True' to 1), whatever statement stores them.
        /// </summary>
        void Normalizers(string table)
        {
            var sets = new List<string>();
            using (var c = new SqliteCommand("PRAGMA table_info(" + Translator.Q(table) + ")", conn))
            using (var r = c.ExecuteReader())
                while (r.Read())
                {
                    var st = SqlType.Parse(Convert.ToString(r.GetValue(2)));
                    string col = Translator.Q(Convert.ToString(r.GetValue(1)));
                    if (st != null && st.Name == "datetime") sets.Add(col + " = sqlsrv_datetime(" + col + ")");
                    if (st != null && st.Name == "bit") sets.Add(col + " = sqlsrv_bit(" + col + ")");
                }
            foreach (var ev in new[] { "INSERT", "UPDATE" })
            {
                string trig = Translator.Q("__sys_norm_" + ev.ToLowerInvariant() + "_" + table);
                Sql("DROP TRIGGER IF EXISTS " + trig);
                if (sets.Count > 0)
                    Sql("CREATE TRIGGER " + trig + " AFTER " + ev + " ON " + Translator.Q(table) + " FOR EACH ROW BEGIN UPDATE " + Translator.Q(table) + " SET " + string.Join(", ", sets) + " WHERE rowid = NEW.rowid; END");
            }
        }

        string Constraint(List<Tok> c)
        {
            var o = new List<Tok>();
            for (int k = 0; k < c.Count; k++)
            {
                if (c[k].Is("CLUSTERED") || c[k].Is("NONCLUSTERED")) continue;
                if (c[k].Is("NOT") && k + 2 < c.Count && c[k + 1].Is("FOR") && c[k + 2].Is("REPLICATION")) { k += 2; continue; }
                if (c[k].Is("WITH") && k + 1 < c.Count && c[k + 1].Kind == K.LP) { k = Translator.Close(c, k + 1) - 1; continue; }
                // CLUSTERED, NOT FOR REPLICATION, WITH (...) index options and ON PRIMARY are
                // dropped from constraints. SQL Server uses them to set storage and replication
                // behaviour.
                if (c[k].Is("ON") && k + 1 < c.Count && (c[k + 1].Text.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase))) { k++; continue; }
                o.Add(c[k]);
            }
            return tr.Tr(o);
        }

        string ColumnDef(List<Tok> it, string identity)
        {
            string col = it[0].Text;
            if (it.Count > 1 && it[1].Is("AS"))
            {
                int end = it.FindIndex(x => x.Is("PERSISTED"));
                return Translator.Q(col) + " AS (" + tr.Tr(it, 2, end < 0 ? it.Count : end) + ")";
            }
            if (col.Equals(identity, StringComparison.OrdinalIgnoreCase))
                return Translator.Q(col) + " INTEGER PRIMARY KEY AUTOINCREMENT";
            int k = 1;
            if (k >= it.Count || !it[k].IsName) throw SqlError.Syntax(k < it.Count ? it[k].Text : col);
            string typeName = it[k].Text;
            if (it[k].Kind == K.Word && k + 2 < it.Count && it[k + 1].Kind == K.Dot) { k += 2; typeName = it[k].Text; }
            k++;
            string type = typeName;
            if (k < it.Count && it[k].Kind == K.LP) { int c = Translator.Close(it, k); type += "(" + string.Join("", it.Skip(k + 1).Take(c - k - 2).Select(x => x.Is("max") ? "-1" : x.Text)) + ")"; k = c; }
            if (SqlType.Parse(type) == null) throw new SqlError(2715, "Column, parameter, or variable #1: Cannot find data type " + typeName + ".");
            // "SQL " keeps SQLite's affinity and stops Mono.Data.Sqlite converting values by type name;
            // date columns get TEXT affinity so '19700301' stays a date string, not a number.
            var st0 = SqlType.Parse(type);
            var o = new List<string> { Translator.Q(col), "SQL " + type.ToUpperInvariant() + (st0 != null && st0.Name == "datetime" ? " TEXT" : "") };
            bool collate = false;
            for (; k < it.Count; k++)
            {
                var x = it[k];
                if (x.Is("CONSTRAINT")) { k++; continue; }
                if (x.Is("DEFAULT"))
                {
                    int end = k + 1;
                    if (end < it.Count && it[end].Kind == K.LP) end = Translator.Close(it, end);
                    else if (end < it.Count && it[end].Kind == K.Op && it[end].Text == "-") end += 2;
                    else if (end + 1 < it.Count && it[end].Kind == K.Word && it[end + 1].Kind == K.LP) end = Translator.Close(it, end + 1);
                    else end++;
                    o.Add("DEFAULT (" + tr.Tr(it, k + 1, end) + ")");
                    k = end - 1;
                    continue;
                }
                // ROWGUIDCOL, SPARSE and FILESTREAM are accepted here and have no effect on the
                // column.
                if (x.Is("CLUSTERED") || x.Is("NONCLUSTERED") || x.Is("ROWGUIDCOL") || x.Is("SPARSE") || x.Is("FILESTREAM")) continue;
                if (x.Is("NOT") && k + 2 < it.Count && it[k + 1].Is("FOR") && it[k + 2].Is("REPLICATION")) { k += 2; continue; }
                // Only case sensitivity is kept from a COLLATE clause. A name containing _CS maps
                // to SQLite's BINARY and any other name to NOCASE, so the accent, kana and width
                // rules of SQL Server collations are lost.
                if (x.Is("COLLATE")) { collate = true; o.Add(it[k + 1].Text.ToUpperInvariant().Contains("_CS") ? "COLLATE BINARY" : "COLLATE NOCASE"); k++; continue; }
                if (x.Is("CHECK") || x.Is("REFERENCES"))
                {
                    int end = k + 1;
                    while (end < it.Count && !(it[end].Is("CONSTRAINT") || it[end].Is("DEFAULT") || it[end].Is("NOT") && end + 1 < it.Count && it[end + 1].Is("NULL"))) end++;
                    o.Add(Constraint(it.GetRange(k, end - k)));
                    k = end - 1;
                    continue;
                }
                o.Add(tr.Tr(new List<Tok> { x }));
            }
            // Text columns without COLLATE always get NOCASE, which folds only ASCII letters. SQL
            // Server would use the database's default collation instead.
            if (!collate && TextTypes.Contains(typeName.ToLowerInvariant())) o.Insert(2, "COLLATE NOCASE");
            return string.Join(" ", o);
        }

        void CreateTrigger(List<Tok> t, int i)
        {
            string name = ObjName(t, ref i);
            if (!t[i].Is("ON")) throw SqlError.Syntax(t[i].Text);
            i++;
            string table = ObjName(t, ref i);
            // INSTEAD OF triggers are refused here; SQL Server supports them on tables and views.
            if (!(t[i].Is("AFTER") || t[i].Is("FOR"))) throw new SqlError(50000, "Only AFTER/FOR triggers are supported by this server.");
            i++;
            var events = new List<string>();
            while (i < t.Count && !t[i].Is("AS")) { if (t[i].IsName) events.Add(t[i].Upper); i++; }
            var body = Parser.Parse(t.GetRange(i + 1, t.Count - i - 1));
            var cols = new List<string>();
            using (var c = new SqliteCommand("PRAGMA table_info(" + Translator.Q(table) + ")", conn))
            using (var r = c.ExecuteReader()) while (r.Read()) cols.Add(Convert.ToString(r.GetValue(1)));
            if (cols.Count == 0) throw new SqlError(8197, "The object '" + table + "' does not exist or is invalid for this operation.");
            // Each event becomes a SQLite FOR EACH ROW trigger, so the body runs once per changed
            // row, with inserted and deleted holding just that row. SQL Server fires once per
            // statement, with all affected rows in those tables.
            Func<string, string> rowOf = p => "SELECT " + string.Join(", ", cols.Select(cn => p + "." + Translator.Q(cn) + " AS " + Translator.Q(cn)));
            int n = 0;
            foreach (var ev in events)
            {
                Pseudo = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                if (ev != "DELETE") Pseudo["inserted"] = rowOf("NEW"); else Pseudo["inserted"] = rowOf("OLD") + " WHERE 0";
                if (ev != "INSERT") Pseudo["deleted"] = rowOf("OLD"); else Pseudo["deleted"] = rowOf("NEW") + " WHERE 0";
                triggerVars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var stmts = new List<string>();
                try
                {
                    foreach (var s in Flatten(body))
                    {
                        var x = s.T;
                        if (x.Count == 0) continue;
                        if (x[0].Is("SET") && x.Count > 1 && x[1].Is("NOCOUNT")) continue;
                        if (x[0].Is("DECLARE")) { Declare(x); continue; }
                        if (x[0].Is("SET") && x.Count > 3 && x[1].Kind == K.Var && x[2].Text == "=") { triggerVars[x[1].Text] = tr.Tr(x, 3, x.Count); continue; }
                        if (x[0].Is("INSERT") || x[0].Is("UPDATE") || x[0].Is("DELETE") || x[0].Is("SELECT"))
                        {
                            var y = new List<Tok>(x);
                            if (y[0].Is("INSERT") && !y[1].Is("INTO")) y.Insert(1, new Tok(K.Word, "INTO"));
                            if (y[0].Is("DELETE") && !y[1].Is("FROM")) y.Insert(1, new Tok(K.Word, "FROM"));
                            stmts.Add(tr.Tr(y));
                            continue;
                        }
                        // Only DECLARE, SET of a variable, SET NOCOUNT and
                        // INSERT/UPDATE/DELETE/SELECT may appear in a trigger body here.
                        // RAISERROR, ROLLBACK, PRINT and the other statements SQL Server allows
                        // are refused.
                        throw new SqlError(50000, "'" + x[0].Text + "' inside a trigger is not supported by this server.");
                    }
                    if (cmdParams.Count > 0) throw new SqlError(50000, "Variables from outside a trigger can't be used in it.");
                }
                finally { triggerVars = null; Pseudo = null; cmdParams.Clear(); }
                string tname = n++ == 0 ? name : name + "__" + ev.ToLowerInvariant();
                Sql("CREATE TRIGGER " + Translator.Q(tname) + " AFTER " + ev + " ON " + Translator.Q(table) + " FOR EACH ROW BEGIN " + string.Join("; ", stmts) + "; END");
            }
        }

        static IEnumerable<Stmt> Flatten(List<Stmt> list)
        {
            foreach (var s in list)
            {
                // BEGIN...END blocks are flattened into the trigger body, but IF and WHILE, which
                // SQL Server allows in triggers, are refused.
                if (s.Body != null) { foreach (var x in Flatten(s.Body)) yield return x; }
                else if (s.Cond != null) throw new SqlError(50000, "IF/WHILE inside a trigger is not supported by this server.");
                else yield return s;
            }
        }

        // ---------------------------------------------------------------- databases

        void CreateDatabase(List<Tok> t, int i)
        {
            RequireSysadmin();
            string name = t[i++].Text;
            string mdf = null, ldf = null;
            bool log = false, attach = false;
            // Only the first data FILENAME and the first log FILENAME are read. SIZE, MAXSIZE,
            // FILEGROWTH, further files and COLLATE are ignored, and the data file is created as a
            // SQLite database.
            for (; i < t.Count; i++)
            {
                if (t[i].Is("LOG")) log = true;
                if (t[i].Is("FOR") && i + 1 < t.Count && t[i + 1].Upper.StartsWith("ATTACH")) attach = true;
                if (t[i].Is("FILENAME") && i + 2 < t.Count && (t[i + 2].Kind == K.Str || t[i + 2].Kind == K.Var))
                {
                    string file = Text(ArgValue(new List<Tok> { t[i + 2] }));
                    if (!log && mdf == null) mdf = file;
                    if (log && ldf == null) ldf = file;
                }
            }
            lock (Cat.Sync) AddDatabase(name, mdf, ldf, attach);
        }

        void AddDatabase(string name, string mdf, string ldf, bool attach)
        {
            if (Cat.FileOf(name) != null) throw new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.");
            if (mdf == null)
            {
                if (attach) throw new SqlError(1813, "Could not open new database '" + name + "'. CREATE DATABASE is aborted.");
                mdf = Path.Combine(Cat.Folder, name + ".mdf");
            }
            if (ldf == null) ldf = Path.Combine(Path.GetDirectoryName(Cat.MapPath(mdf)), name + "_log.ldf");
            string file = Cat.MapPath(mdf), logFile = Cat.MapPath(ldf);
            long readOnly = 0;
            if (attach)
            {
                if (!File.Exists(file))
                    throw new SqlError(5120, "Unable to open the physical file \"" + mdf + "\". Operating system error 2: \"2(The system cannot find the file specified.)\".");
                if (!Catalog.IsSqliteFile(file)) throw new SqlError(5172, "The header for file '" + mdf + "' is not a valid database file header.");
                if (!File.Exists(logFile)) File.WriteAllBytes(logFile, new byte[0]);
                using (var c = Catalog.Open(file)) readOnly = Convert.ToInt64(Catalog.Scalar(c, "PRAGMA user_version"));
            }
            else
            {
                bool mapped = file.StartsWith(Cat.Folder + "/");
                if (mapped) Directory.CreateDirectory(Path.GetDirectoryName(file));
                if (!Directory.Exists(Path.GetDirectoryName(file)))
                    throw new SqlError(5123, "CREATE FILE encountered operating system error 3(The system cannot find the path specified.) while attempting to open or create the physical file '" + mdf + "'.");
                if (File.Exists(file))
                    throw new SqlError(5170, "Cannot create file '" + mdf + "' because it already exists. Change the file path or the file name, and retry the operation.");
                using (var c = Catalog.Open(file)) Catalog.InitDatabase(c);
                Directory.CreateDirectory(Path.GetDirectoryName(logFile));
                File.WriteAllBytes(logFile, new byte[0]);
            }
            using (var c = Catalog.Open(Cat.MasterFile))
                Catalog.Exec(c, "INSERT INTO __sys_databases (name, database_id, file, filename, ldf, owner, created, read_only) VALUES (@n, (SELECT MAX(5, IFNULL(MAX(database_id), 0) + 1) FROM __sys_databases), @f, @m, @l, @o, @d, @r)",
                    "@n", name, "@f", file, "@m", mdf.Contains("\\") || !Path.IsPathRooted(mdf) ? mdf : file, "@l", ldf, "@o", Login.Name, "@d", Values.Date(DateTime.Now), "@r", readOnly);
        }

        /// <summary>Other connections that match (connections just closed by their clients get a moment to end).</summary>
        List<Engine> Others(Func<Engine, bool> match)
        {
            for (int i = 0; ; i++)
            {
                List<Engine> r;
                lock (Live) r = Live.Where(e => e != this && match(e)).ToList();
                if (r.Count == 0 || i == 10) return r;
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>Other connections using db.</summary>
        List<Engine> Users(string db)
        {
            return Others(e => e.Db != null && e.Db.Equals(db, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Whether another connection is signed in with the login.</summary>
        bool LoggedIn(string login)
        {
            return Others(e => e.Login != null && e.Login.Name.Equals(login, StringComparison.OrdinalIgnoreCase)).Count > 0;
        }

        void RemoveDatabase(string name, bool deleteFiles, int inUseError)
        {
            RequireSysadmin();
            string file = Cat.FileOf(name);
            if (file == null || name.Equals("master", StringComparison.OrdinalIgnoreCase))
                throw new SqlError(deleteFiles ? 3701 : 15010, deleteFiles ? "Cannot drop the database '" + name + "', because it does not exist or you do not have permission." : "The database '" + name + "' does not exist. Supply a valid database name. To see available databases, use sys.databases.");
            if (Users(name).Count > 0 || name.Equals(Db, StringComparison.OrdinalIgnoreCase))
                throw new SqlError(inUseError, inUseError == 3702 ? "Cannot drop database \"" + name + "\" because it is currently in use." : "Cannot detach the database '" + name + "' because it is currently in use.");
            string ldf;
            object readOnly;
            using (var c = Catalog.Open(Cat.MasterFile))
            {
                ldf = Catalog.Scalar(c, "SELECT ldf FROM __sys_databases WHERE name = @n", "@n", name) as string;
                readOnly = Catalog.Scalar(c, "SELECT read_only FROM __sys_databases WHERE name = @n", "@n", name);
                Catalog.Exec(c, "DELETE FROM __sys_databases WHERE name = @n", "@n", name);
            }
            SqliteConnection.ClearAllPools();
            // A detached database keeps its read-only state in its file, as SQL Server's does.
            if (!deleteFiles)
                using (var c = Catalog.Open(file)) Catalog.Exec(c, "PRAGMA user_version = " + Convert.ToInt64(readOnly));
            if (deleteFiles)
            {
                File.Delete(file);
                if (ldf != null && File.Exists(Cat.MapPath(ldf))) File.Delete(Cat.MapPath(ldf));
            }
        }

        // ---------------------------------------------------------------- principals

        void CreateLogin(List<Tok> t, int i)
        {
            RequireSysadmin();
            string name = t[i++].Text;
            bool windows = i < t.Count && t[i].Is("FROM") && t[i + 1].Is("WINDOWS");
            if (windows) i += 2;
            var opt = i < t.Count && t[i].Is("WITH") ? Options(t, i + 1, t.Count) : new Dictionary<string, List<Tok>>();
            if (!windows && !opt.ContainsKey("PASSWORD")) throw SqlError.Syntax(name);
            using (var c = Catalog.Open(Cat.MasterFile))
            {
                if (Catalog.Scalar(c, "SELECT 1 FROM __sys_logins WHERE name = @n", "@n", name) != null)
                    throw new SqlError(15025, "The server principal '" + name + "' already exists.");
                // MUST_CHANGE and HASHED are dropped, and what remains is kept as the password
                // text. A HASHED value therefore becomes the literal password, whereas SQL Server
                // would take it as the stored hash.
                string pw = windows ? null : Text(ArgValue(opt["PASSWORD"].Where(x => !x.Is("MUST_CHANGE") && !x.Is("HASHED")).ToList()));
                string defDb = opt.ContainsKey("DEFAULT_DATABASE") ? opt["DEFAULT_DATABASE"][0].Text : "master";
                string lang = opt.ContainsKey("DEFAULT_LANGUAGE") ? opt["DEFAULT_LANGUAGE"][0].Text : "us_english";
                // Each login gets a random number from 256 upward that serves as its principal_id
                // and as the sid users link to. SQL Server login sids are binary values.
                Catalog.Exec(c, "INSERT INTO __sys_logins VALUES (@n, 256 + abs(random() % 1000000000), @p, @t, @d, @l, 0, 0, @c)",
                    "@n", name, "@p", pw, "@t", windows ? "U" : "S", "@d", defDb, "@l", lang, "@c", Values.Date(DateTime.Now));
            }
        }

        long? LoginSid(string login)
        {
            var v = Catalog.Scalar(conn, "SELECT principal_id FROM srv.__sys_logins WHERE name = @n", "@n", login);
            return v == null ? (long?)null : Convert.ToInt64(v);
        }

        void AddPrincipal(string name, string type, long? sid, string schema)
        {
            if (Catalog.Scalar(conn, "SELECT 1 FROM main.__sys_users WHERE name = @n", "@n", name) != null)
                throw new SqlError(15023, "User, group, or role '" + name + "' already exists in the current database.");
            if (sid != null && Catalog.Scalar(conn, "SELECT 1 FROM main.__sys_users WHERE sid = @s", "@s", sid) != null)
                throw new SqlError(15063, "The login already has an account under a different user name.");
            Catalog.Exec(conn, "INSERT INTO main.__sys_users VALUES (@n, (SELECT MAX(5, IFNULL(MAX(principal_id), 0) + 1) FROM main.__sys_users WHERE principal_id < 16384 OR @t = 'R'), @t, @s, @sc, @d)",
                "@n", name, "@t", type, "@s", sid, "@sc", schema, "@d", Values.Date(DateTime.Now));
        }

        void CreateUser(List<Tok> t, int i)
        {
            RequireDbAdmin();
            string name = t[i++].Text;
            string login = name;
            bool without = false;
            if (i < t.Count && (t[i].Is("FOR") || t[i].Is("FROM")) && t[i + 1].Is("LOGIN")) { login = t[i + 2].Text; i += 3; }
            else if (i < t.Count && t[i].Is("WITHOUT")) { without = true; i += 2; }
            var opt = i < t.Count && t[i].Is("WITH") ? Options(t, i + 1, t.Count) : new Dictionary<string, List<Tok>>();
            long? sid = null;
            if (!without)
            {
                sid = LoginSid(login);
                if (sid == null) throw new SqlError(15007, "'" + login + "' is not a valid login or you do not have permission.");
            }
            AddPrincipal(name, "S", sid, opt.ContainsKey("DEFAULT_SCHEMA") ? opt["DEFAULT_SCHEMA"][0].Text : "dbo");
            Catalog.Exec(conn, "INSERT OR IGNORE INTO main.__sys_role_members VALUES ('public', @n)", "@n", name);
        }

        void SetPassword(string login, string password, string old)
        {
            using (var c = Catalog.Open(Cat.MasterFile))
            {
                var cur = Catalog.Scalar(c, "SELECT password FROM __sys_logins WHERE name = @n", "@n", login);
                if (cur == null) throw new SqlError(15151, "Cannot alter the login '" + login + "', because it does not exist or you do not have permission.");
                if (!Login.Sysadmin)
                {
                    if (!login.Equals(Login.Name, StringComparison.OrdinalIgnoreCase)) throw new SqlError(15151, "Cannot alter the login '" + login + "', because it does not exist or you do not have permission.");
                    if (old == null || Text(cur) != old) throw new SqlError(15211, "Old (current) password incorrect for user. The password was not changed.");
                }
                Catalog.Exec(c, "UPDATE __sys_logins SET password = @p WHERE name = @n", "@p", password, "@n", login);
            }
        }

        void AlterLogin(List<Tok> t, int i)
        {
            string name = t[i++].Text;
            using (var c = Catalog.Open(Cat.MasterFile))
                if (Catalog.Scalar(c, "SELECT 1 FROM __sys_logins WHERE name = @n", "@n", name) == null)
                    throw new SqlError(15151, "Cannot alter the login '" + name + "', because it does not exist or you do not have permission.");
            if (t[i].Is("ENABLE") || t[i].Is("DISABLE"))
            {
                RequireSysadmin();
                using (var c = Catalog.Open(Cat.MasterFile)) Catalog.Exec(c, "UPDATE __sys_logins SET disabled = @d WHERE name = @n", "@d", t[i].Is("DISABLE") ? 1 : 0, "@n", name);
                return;
            }
            if (!t[i].Is("WITH")) throw SqlError.Syntax(t[i].Text);
            var opt = Options(t, i + 1, t.Count);
            foreach (var o in opt)
            {
                switch (o.Key.ToUpperInvariant())
                {
                    case "PASSWORD":
                        SetPassword(name, Text(ArgValue(o.Value.TakeWhile(x => !x.Is("OLD_PASSWORD") && !x.Is("MUST_CHANGE") && !x.Is("UNLOCK")).ToList())),
                            opt.ContainsKey("OLD_PASSWORD") ? Text(ArgValue(opt["OLD_PASSWORD"])) : null);
                        break;
                    case "OLD_PASSWORD": break;
                    case "NAME":
                        RequireSysadmin();
                        using (var c = Catalog.Open(Cat.MasterFile))
                        {
                            string nn = Text(ArgValue(o.Value));
                            if (Catalog.Scalar(c, "SELECT 1 FROM __sys_logins WHERE name = @n", "@n", nn) != null) throw new SqlError(15025, "The server principal '" + nn + "' already exists.");
                            Catalog.Exec(c, "UPDATE __sys_logins SET name = @nn WHERE name = @n", "@nn", nn, "@n", name);
                        }
                        break;
                    case "DEFAULT_DATABASE": case "DEFAULT_LANGUAGE":
                        RequireSysadmin();
                        using (var c = Catalog.Open(Cat.MasterFile))
                            Catalog.Exec(c, "UPDATE __sys_logins SET " + (o.Key.ToUpperInvariant() == "DEFAULT_DATABASE" ? "default_db" : "language") + " = @v WHERE name = @n", "@v", Text(ArgValue(o.Value)), "@n", name);
                        break;
                    // CHECK_POLICY and CHECK_EXPIRATION are accepted but have no effect, so no
                    // password policy is applied here.
                    case "CHECK_POLICY": case "CHECK_EXPIRATION": break;
                    default: throw SqlError.Syntax(o.Key);
                }
            }
        }

        void RoleMember(string role, string member, bool add)
        {
            RequireDbAdmin();
            if (Catalog.Scalar(conn, "SELECT 1 FROM main.__sys_users WHERE name = @n AND type = 'R'", "@n", role) == null)
                throw new SqlError(15014, "The role '" + role + "' does not exist in the current database.");
            if (Catalog.Scalar(conn, "SELECT 1 FROM main.__sys_users WHERE name = @n", "@n", member) == null)
                throw new SqlError(15410, "User or role '" + member + "' does not exist in this database.");
            Catalog.Exec(conn, add ? "INSERT OR IGNORE INTO main.__sys_role_members VALUES (@r, @m)" : "DELETE FROM main.__sys_role_members WHERE role = @r AND member = @m", "@r", role, "@m", member);
        }

        void DropPrincipal(string name, bool role)
        {
            RequireDbAdmin();
            var type = Catalog.Scalar(conn, "SELECT type FROM main.__sys_users WHERE name = @n", "@n", name) as string;
            if (type == null || (type == "R") != role || Catalog.FixedRoles.Contains(name) || name == "dbo" || name == "guest")
                throw new SqlError(15151, "Cannot drop the " + (role ? "role" : "user") + " '" + name + "', because it does not exist or you do not have permission.");
            if (role && Catalog.Scalar(conn, "SELECT 1 FROM main.__sys_role_members WHERE role = @n", "@n", name) != null)
                throw new SqlError(15144, "The role has members. It must be empty before it can be dropped.");
            Catalog.Exec(conn, "DELETE FROM main.__sys_users WHERE name = @n; DELETE FROM main.__sys_role_members WHERE member = @n; DELETE FROM main.__sys_permissions WHERE principal = @n", "@n", name);
        }

        // ---------------------------------------------------------------- DROP / ALTER

        void Drop(List<Tok> t)
        {
            string what = t.Count > 1 ? t[1].Upper : "";
            int i = 2;
            bool ifExists = i + 1 < t.Count && t[i].Is("IF") && t[i + 1].Is("EXISTS");
            if (ifExists) i += 2;
            foreach (var a in Translator.Args(t, i, t.Count))
            {
                int j = 0;
                switch (what)
                {
                    case "TABLE": case "VIEW": case "TRIGGER":
                        {
                            string name = ObjName(a, ref j);
                            string type = what.ToLowerInvariant();
                            if (!Exists(type, name))
                            {
                                if (ifExists) break;
                                throw new SqlError(3701, 11, "Cannot drop the " + type + " '" + name + "', because it does not exist or you do not have permission.");
                            }
                            Sql("DROP " + what + " " + Translator.Q(name));
                            if (what == "TRIGGER") foreach (var ev in new[] { "insert", "update", "delete" }) if (Exists("trigger", name + "__" + ev)) Sql("DROP TRIGGER " + Translator.Q(name + "__" + ev));
                            if (what == "TABLE") Catalog.Exec(conn, "DELETE FROM main.__sys_extended_properties WHERE level1name = @n", "@n", name);
                            break;
                        }
                    case "INDEX":
                        {
                            string first = ObjName(a, ref j), table, name;
                            if (j < a.Count && a[j].Is("ON")) { j++; table = ObjName(a, ref j); name = first; }
                            else { var parts = a.Where(x => x.IsName).ToList(); if (parts.Count < 2) throw SqlError.Syntax(first); table = parts[parts.Count - 2].Text; name = parts.Last().Text; }
                            if (!Exists("index", table + "__" + name)) { if (ifExists) break; throw new SqlError(3701, 11, "Cannot drop the index '" + table + "." + name + "', because it does not exist or you do not have permission."); }
                            Sql("DROP INDEX " + Translator.Q(table + "__" + name));
                            break;
                        }
                    case "DATABASE":
                        lock (Cat.Sync)
                        {
                            if (ifExists && Cat.FileOf(a[0].Text) == null) break;
                            RemoveDatabase(a[0].Text, true, 3702);
                        }
                        break;
                    case "LOGIN":
                        RequireSysadmin();
                        if (LoggedIn(a[0].Text))
                            throw new SqlError(15434, "Could not drop login '" + a[0].Text + "' as the user is currently logged in.");
                        using (var c = Catalog.Open(Cat.MasterFile))
                        {
                            if (a[0].Text.Equals("sa", StringComparison.OrdinalIgnoreCase) || Catalog.Exec(c, "DELETE FROM __sys_logins WHERE name = @n", "@n", a[0].Text) == 0)
                                throw new SqlError(15151, "Cannot drop the login '" + a[0].Text + "', because it does not exist or you do not have permission.");
                        }
                        break;
                    case "USER": DropPrincipal(a[0].Text, false); break;
                    case "ROLE": DropPrincipal(a[0].Text, true); break;
                    case "PROCEDURE": case "PROC": case "FUNCTION": case "SYNONYM": case "TYPE": case "SCHEMA":
                        if (ifExists) break;
                        throw new SqlError(3701, 11, "Cannot drop the " + what.ToLowerInvariant() + " '" + a.Last().Text + "', because it does not exist or you do not have permission.");
                    default: throw SqlError.Syntax(what);
                }
            }
            colTypes = null; declTypes = null;
            Done(0, 0, false);
        }

        void Alter(List<Tok> t)
        {
            string what = t.Count > 1 ? t[1].Upper : "";
            int i = 2;
            switch (what)
            {
                case "TABLE":
                    {
                        string table = ObjName(t, ref i);
                        if (i < t.Count && t[i].Is("ADD"))
                        {
                            foreach (var a in Translator.Args(t, i + 1, t.Count))
                            {
                                if (a.Count > 0 && (a[0].Is("CONSTRAINT") || a[0].Is("PRIMARY") || a[0].Is("FOREIGN") || a[0].Is("UNIQUE") || a[0].Is("CHECK")))
                                    throw new SqlError(50000, "ALTER TABLE ... ADD CONSTRAINT is not supported by this server; declare constraints in CREATE TABLE.");
                                var def = a[0].Is("COLUMN") ? a.Skip(1).ToList() : a;
                                if (def.Any(x => x.Is("IDENTITY") || x.Is("PRIMARY") || x.Is("UNIQUE"))) throw new SqlError(50000, "ALTER TABLE ... ADD of an IDENTITY, PRIMARY KEY or UNIQUE column is not supported by this server.");
                                Sql("ALTER TABLE " + Translator.Q(table) + " ADD COLUMN " + ColumnDef(def, null));
                            }
                            Normalizers(table);
                        }
                        else if (i + 1 < t.Count && t[i].Is("DROP") && t[i + 1].Is("COLUMN"))
                        {
                            foreach (var a in Translator.Args(t, i + 2, t.Count)) Sql("ALTER TABLE " + Translator.Q(table) + " DROP COLUMN " + Translator.Q(a[0].Text));
                        }
                        else if (i < t.Count && (t[i].Is("CHECK") || t[i].Is("WITH") && t[i + 1].Is("CHECK") && t[i + 2].Is("CHECK"))) { }
                        else throw new SqlError(50000, "This form of ALTER TABLE is not supported by this server.");
                        colTypes = null; declTypes = null;
                        break;
                    }
                case "LOGIN": AlterLogin(t, i); break;
                case "USER":
                    {
                        RequireDbAdmin();
                        string name = t[i++].Text;
                        if (Catalog.Scalar(conn, "SELECT 1 FROM main.__sys_users WHERE name = @n AND type <> 'R'", "@n", name) == null)
                            throw new SqlError(15151, "Cannot alter the user '" + name + "', because it does not exist or you do not have permission.");
                        foreach (var o in Options(t, i + 1, t.Count))
                        {
                            string v = Text(ArgValue(o.Value));
                            switch (o.Key.ToUpperInvariant())
                            {
                                case "NAME": Catalog.Exec(conn, "UPDATE main.__sys_users SET name = @v WHERE name = @n; UPDATE main.__sys_role_members SET member = @v WHERE member = @n; UPDATE main.__sys_permissions SET principal = @v WHERE principal = @n", "@v", v, "@n", name); name = v; break;
                                case "LOGIN":
                                    var sid = LoginSid(v);
                                    if (sid == null) throw new SqlError(15007, "'" + v + "' is not a valid login or you do not have permission.");
                                    Catalog.Exec(conn, "UPDATE main.__sys_users SET sid = @s WHERE name = @n", "@s", sid, "@n", name); break;
                                case "DEFAULT_SCHEMA": Catalog.Exec(conn, "UPDATE main.__sys_users SET default_schema = @v WHERE name = @n", "@v", v, "@n", name); break;
                                default: throw SqlError.Syntax(o.Key);
                            }
                        }
                        break;
                    }
                case "ROLE":
                    {
                        string role = t[i++].Text;
                        if (i + 2 < t.Count && (t[i].Is("ADD") || t[i].Is("DROP")) && t[i + 1].Is("MEMBER")) RoleMember(role, t[i + 2].Text, t[i].Is("ADD"));
                        else throw SqlError.Syntax(t[i].Text);
                        break;
                    }
                case "DATABASE": AlterDatabase(t, i); break;
                case "AUTHORIZATION":
                    {
                        // ALTER AUTHORIZATION ON DATABASE::x TO login
                        int to = t.FindIndex(x => x.Is("TO"));
                        // The database named after DATABASE:: is not read. sp_changedbowner always
                        // changes the owner of the current database, whereas SQL Server changes
                        // the database that was named.
                        CallProc("sp_changedbowner", new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>(null, t[to + 1].Text) });
                        return;
                    }
                default: throw new SqlError(50000, "ALTER " + what + " is not supported by this server.");
            }
            Done(0, 0, false);
        }

        void AlterDatabase(List<Tok> t, int i)
        {
            RequireSysadmin();
            string db = t[i++].Text;
            if (db.Equals("CURRENT", StringComparison.OrdinalIgnoreCase)) db = Db;
            if (Cat.FileOf(db) == null) throw new SqlError(5011, 14, "User does not have permission to alter database '" + db + "', the database does not exist, or the database is not in a state that allows access checks.");
            if (i < t.Count && t[i].Is("MODIFY") && t[i + 1].Is("NAME"))
            {
                string nn = t[i + 3].Text;
                using (var c = Catalog.Open(Cat.MasterFile)) Catalog.Exec(c, "UPDATE __sys_databases SET name = @nn WHERE name = @n", "@nn", nn, "@n", db);
                if (db.Equals(Db, StringComparison.OrdinalIgnoreCase)) Db = nn;
                return;
            }
            if (i >= t.Count || !(t[i].Is("SET") || t[i].Is("COLLATE"))) throw SqlError.Syntax(i < t.Count ? t[i].Text : db);
            // ALTER DATABASE ... COLLATE is accepted and changes nothing.
            if (t[i].Is("COLLATE")) return;
            int with = t.FindIndex(i, x => x.Is("WITH"));
            bool kill = with > 0 && t.Skip(with).Any(x => x.Is("ROLLBACK"));
            var set = t.Skip(i + 1).Take((with < 0 ? t.Count : with) - i - 1).Select(x => x.Upper).ToList();
            string col = null; object val = null;
            switch (set[0])
            {
                case "READ_ONLY": col = "read_only"; val = 1; break;
                case "READ_WRITE": col = "read_only"; val = 0; break;
                case "SINGLE_USER": case "MULTI_USER": case "RESTRICTED_USER": col = "user_access"; val = set[0]; break;
                case "TRUSTWORTHY": col = "trustworthy"; val = set.Count > 1 && set[1] == "ON" ? 1 : 0; break;
                case "RECOVERY": case "AUTO_CLOSE": case "AUTO_SHRINK": case "PAGE_VERIFY": case "ANSI_NULLS": case "ANSI_PADDING": case "ANSI_WARNINGS":
                case "ARITHABORT": case "QUOTED_IDENTIFIER": case "AUTO_CREATE_STATISTICS": case "AUTO_UPDATE_STATISTICS": case "COMPATIBILITY_LEVEL": case "ONLINE":
                    // These SET options are accepted but not stored, so they have no effect here,
                    // unlike on SQL Server.
                    break;
                default: throw new SqlError(50000, "ALTER DATABASE ... SET " + set[0] + " is not supported by this server.");
            }
            if (kill || set[0] == "READ_ONLY" || set[0] == "SINGLE_USER")
            {
                var others = Users(db);
                if (others.Count > 0 && !kill) throw new SqlError(5070, "Database state cannot be changed while other users are using the database '" + db + "'");
                foreach (var e in others) e.session.Kill();
            }
            if (col != null)
                using (var c = Catalog.Open(Cat.MasterFile)) Catalog.Exec(c, "UPDATE __sys_databases SET " + col + " = @v WHERE name = @n", "@v", val, "@n", db);
            if (db.Equals(Db, StringComparison.OrdinalIgnoreCase) && col == "read_only")
                Catalog.Exec(conn, "PRAGMA query_only = " + val);
        }

        // ---------------------------------------------------------------- permissions

        void Permission(List<Tok> t)
        {
            RequireDbAdmin();
            string state = t[0].Upper == "GRANT" ? "GRANT" : t[0].Upper == "DENY" ? "DENY" : "REVOKE";
            int on = t.FindIndex(x => x.Is("ON"));
            int to = t.FindIndex(x => x.Is("TO") || x.Is("FROM"));
            if (to < 0) throw SqlError.Syntax(t[0].Text);
            var perms = Translator.Args(t, 1, on > 0 ? on : to).Select(a => string.Join(" ", a.Select(x => x.Text)).ToUpperInvariant()).ToList();
            string obj = null;
            if (on > 0)
            {
                var o = t.Skip(on + 1).Take(to - on - 1).Where(x => x.IsName).ToList();
                obj = o.Count > 0 ? o.Last().Text : null;
                if (obj != null && !(Exists("table", obj) || Exists("view", obj)) && !t[on + 1].Is("SCHEMA") && !t[on + 1].Is("DATABASE"))
                    throw new SqlError(15151, "Cannot find the object '" + obj + "', because it does not exist or you do not have permission.");
            }
            // WITH GRANT OPTION, CASCADE and AS ... end the grantee list and are ignored. For the
            // object, only its last name part is kept.
            int end = t.FindIndex(to, x => x.Is("WITH") || x.Is("CASCADE") || x.Is("AS"));
            foreach (var p in Translator.Args(t, to + 1, end < 0 ? t.Count : end))
            {
                string who = p[0].Text;
                if (Catalog.Scalar(conn, "SELECT 1 FROM main.__sys_users WHERE name = @n", "@n", who) == null)
                    throw new SqlError(15151, "Cannot find the user '" + who + "', because it does not exist or you do not have permission.");
                foreach (var perm in perms)
                {
                    Catalog.Exec(conn, "DELETE FROM main.__sys_permissions WHERE permission = @p AND IFNULL(object, '') = IFNULL(@o, '') AND principal = @w", "@p", perm, "@o", obj, "@w", who);
                    if (state != "REVOKE")
                        Catalog.Exec(conn, "INSERT INTO main.__sys_permissions VALUES (@s, @p, @o, @w)", "@s", state, "@p", perm, "@o", obj, "@w", who);
                }
            }
            Done(0, 0, false);
        }

        // ---------------------------------------------------------------- EXEC and system procedures

        void ExecStmt(List<Tok> t)
        {
            int i = 1;
            string retVar = null;
            if (i + 1 < t.Count && t[i].Kind == K.Var && t[i + 1].Text == "=") { retVar = t[i].Text; i += 2; }
            if (i < t.Count && t[i].Kind == K.LP)
            {
                // EXEC ('dynamic sql')
                int c = Translator.Close(t, i);
                string sql = Values.ToText(Scalar("SELECT " + tr.Tr(t, i + 1, c - 1)));
                var saveVars = vars; var saveTypes = varTypes;
                vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase); varTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                try { Run(Parser.Parse(Lexer.Lex(sql))); }
                finally { vars = saveVars; varTypes = saveTypes; }
                return;
            }
            string proc = ObjNameAnyDb(t, ref i);
            var args = new List<KeyValuePair<string, object>>();
            foreach (var a in Translator.Args(t, i, t.Count))
            {
                var x = a.Where(z => !z.Is("OUTPUT") && !z.Is("OUT")).ToList();
                if (x.Count >= 2 && x[0].Kind == K.Var && x[1].Text == "=") args.Add(new KeyValuePair<string, object>(x[0].Text, ArgValue(x.Skip(2).ToList())));
                else args.Add(new KeyValuePair<string, object>(null, ArgValue(x)));
            }
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var saveVars = vars; var saveTypes = varTypes;
                vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase); varTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                // Values bind by their given names, and unnamed ones are called @p plus their
                // argument index. The declaration string in the second argument is never read, so
                // values keep their own types instead of being converted to the declared ones as
                // in SQL Server.
                for (int k = 2; k < args.Count; k++) vars[args[k].Key ?? "@p" + k] = args[k].Value;
                try { Run(Parser.Parse(Lexer.Lex(Values.ToText(args[0].Value)))); }
                finally { vars = saveVars; varTypes = saveTypes; }
            }
            else CallProc(proc, args);
            // The return variable of EXEC @r = ... is always set to 0, because each procedure here
            // either completes or throws.
            if (retVar != null) SetVar(retVar, 0L);
        }

        string ObjNameAnyDb(List<Tok> t, ref int i)
        {
            string name = t[i++].Text;
            while (i + 1 < t.Count && t[i].Kind == K.Dot) { if (t[i + 1].Kind == K.Dot) { i++; continue; } name = t[i + 1].Text; i += 2; }
            return name;
        }

        static readonly Dictionary<string, string[]> ProcParams = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "sp_addextendedproperty", new[] { "@name", "@value", "@level0type", "@level0name", "@level1type", "@level1name", "@level2type", "@level2name" } },
            { "sp_updateextendedproperty", new[] { "@name", "@value", "@level0type", "@level0name", "@level1type", "@level1name", "@level2type", "@level2name" } },
            { "sp_dropextendedproperty", new[] { "@name", "@level0type", "@level0name", "@level1type", "@level1name", "@level2type", "@level2name" } },
            { "sp_addrolemember", new[] { "@rolename", "@membername" } },
            { "sp_droprolemember", new[] { "@rolename", "@membername" } },
            { "sp_password", new[] { "@old", "@new", "@loginame" } },
            { "sp_change_users_login", new[] { "@Action", "@UserNamePattern", "@LoginName", "@Password" } },
            { "sp_changedbowner", new[] { "@loginame", "@map" } },
            { "sp_detach_db", new[] { "@dbname", "@skipchecks", "@keepfulltextindexfile" } },
            { "sp_attach_db", new[] { "@dbname", "@filename1", "@filename2", "@filename3" } },
            { "sp_attach_single_file_db", new[] { "@dbname", "@physname" } },
            { "sp_addlogin", new[] { "@loginame", "@passwd", "@defdb", "@deflanguage" } },
            { "sp_droplogin", new[] { "@loginame" } },
            { "sp_grantdbaccess", new[] { "@loginame", "@name_in_db" } },
            { "sp_revokedbaccess", new[] { "@name_in_db" } },
            { "sp_adduser", new[] { "@loginame", "@name_in_db", "@grpname" } },
            { "sp_dropuser", new[] { "@name_in_db" } },
            { "sp_addrole", new[] { "@rolename", "@ownername" } },
            { "sp_droprole", new[] { "@rolename" } },
            { "sp_addsrvrolemember", new[] { "@loginame", "@rolename" } },
            { "sp_dropsrvrolemember", new[] { "@loginame", "@rolename" } },
            { "sp_defaultdb", new[] { "@loginame", "@defdb" } },
            { "sp_rename", new[] { "@objname", "@newname", "@objtype" } },
        };

        void CallProc(string proc, List<KeyValuePair<string, object>> args)
        {
            string[] names;
            // Only the system procedures listed in ProcParams exist. Any other name, including a
            // user procedure, gives error 2812.
            if (!ProcParams.TryGetValue(proc, out names))
                throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
            var a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int k = 0; k < args.Count; k++)
            {
                string n = args[k].Key ?? (k < names.Length ? names[k] : null);
                if (n == null || !names.Contains(n, StringComparer.OrdinalIgnoreCase))
                    throw new SqlError(8145, "'" + (args[k].Key ?? "#" + (k + 1)) + "' is not a parameter for procedure '" + proc + "'.");
                a[n] = args[k].Value;
            }
            Func<string, string> S = n => { object v; return a.TryGetValue(n, out v) ? Text(v) : null; };
            switch (proc.ToLowerInvariant())
            {
                case "sp_addextendedproperty": case "sp_updateextendedproperty": case "sp_dropextendedproperty":
                    ExtendedProperty(proc.ToLowerInvariant(), S("@name"), a.ContainsKey("@value") ? a["@value"] : DBNull.Value,
                        new[] { S("@level0type"), S("@level0name"), S("@level1type"), S("@level1name"), S("@level2type"), S("@level2name") });
                    break;
                case "sp_addrolemember": case "sp_droprolemember": RoleMember(S("@rolename"), S("@membername"), proc.ToLowerInvariant() == "sp_addrolemember"); break;
                case "sp_addrole": RequireDbAdmin(); AddPrincipal(S("@rolename"), "R", null, null); break;
                case "sp_droprole": DropPrincipal(S("@rolename"), true); break;
                case "sp_password": SetPassword(S("@loginame") ?? Login.Name, S("@new"), S("@old")); break;
                case "sp_change_users_login": ChangeUsersLogin(S("@Action"), S("@UserNamePattern"), S("@LoginName"), S("@Password")); break;
                case "sp_changedbowner":
                    {
                        RequireSysadmin();
                        var sid = LoginSid(S("@loginame"));
                        if (sid == null) throw new SqlError(15007, "'" + S("@loginame") + "' is not a valid login or you do not have permission.");
                        Catalog.Exec(conn, "UPDATE main.__sys_users SET sid = NULL WHERE sid = @s AND name <> 'dbo'", "@s", sid);
                        Catalog.Exec(conn, "UPDATE main.__sys_users SET sid = @s WHERE name = 'dbo'", "@s", sid);
                        using (var c = Catalog.Open(Cat.MasterFile)) Catalog.Exec(c, "UPDATE __sys_databases SET owner = @o WHERE name = @n", "@o", S("@loginame"), "@n", Db);
                        break;
                    }
                case "sp_detach_db": lock (Cat.Sync) RemoveDatabase(S("@dbname"), false, 3703); break;
                case "sp_attach_db": RequireSysadmin(); lock (Cat.Sync) AddDatabase(S("@dbname"), S("@filename1"), S("@filename2"), true); break;
                case "sp_attach_single_file_db": RequireSysadmin(); lock (Cat.Sync) AddDatabase(S("@dbname"), S("@physname"), null, true); break;
                case "sp_addlogin":
                    {
                        var t = Lexer.Lex("CREATE LOGIN x WITH PASSWORD = 'x'");
                        t[2] = new Tok(K.QId, S("@loginame")); t[6] = new Tok(K.Str, S("@passwd") ?? "");
                        if (S("@defdb") != null) { t.Add(new Tok(K.Comma, ",")); t.AddRange(Lexer.Lex("DEFAULT_DATABASE =")); t.Add(new Tok(K.QId, S("@defdb"))); }
                        CreateLogin(t, 2);
                        break;
                    }
                case "sp_droplogin": Drop(new List<Tok> { new Tok(K.Word, "DROP"), new Tok(K.Word, "LOGIN"), new Tok(K.QId, S("@loginame")) }); return;
                case "sp_grantdbaccess": case "sp_adduser":
                    {
                        string user = S("@name_in_db") ?? S("@loginame");
                        CreateUser(new List<Tok> { new Tok(K.QId, user), new Tok(K.Word, "FOR"), new Tok(K.Word, "LOGIN"), new Tok(K.QId, S("@loginame")) }, 0);
                        if (S("@grpname") != null) RoleMember(S("@grpname"), user, true);
                        break;
                    }
                case "sp_revokedbaccess": case "sp_dropuser": DropPrincipal(S("@name_in_db"), false); break;
                case "sp_addsrvrolemember": case "sp_dropsrvrolemember":
                    RequireSysadmin();
                    // sysadmin is the only server role here, so other fixed server roles that SQL
                    // Server accepts are refused with 15402.
                    if (!S("@rolename").Equals("sysadmin", StringComparison.OrdinalIgnoreCase)) throw new SqlError(15402, "'" + S("@rolename") + "' is not a fixed server role.");
                    using (var c = Catalog.Open(Cat.MasterFile))
                        if (Catalog.Exec(c, "UPDATE __sys_logins SET sysadmin = @v WHERE name = @n", "@v", proc.ToLowerInvariant() == "sp_addsrvrolemember" ? 1 : 0, "@n", S("@loginame")) == 0)
                            throw new SqlError(15007, "'" + S("@loginame") + "' is not a valid login or you do not have permission.");
                    break;
                case "sp_defaultdb":
                    AlterLogin(new List<Tok> { new Tok(K.QId, S("@loginame")), new Tok(K.Word, "WITH"), new Tok(K.Word, "DEFAULT_DATABASE"), new Tok(K.Op, "="), new Tok(K.QId, S("@defdb")) }, 0);
                    break;
                case "sp_rename":
                    {
                        string obj = S("@objname"), nn = S("@newname");
                        if (S("@objtype") != null && S("@objtype").Equals("COLUMN", StringComparison.OrdinalIgnoreCase))
                        {
                            var parts = obj.Split('.');
                            Sql("ALTER TABLE " + Translator.Q(parts[parts.Length - 2].Trim('[', ']')) + " RENAME COLUMN " + Translator.Q(parts.Last().Trim('[', ']')) + " TO " + Translator.Q(nn));
                        }
                        else
                        {
                            obj = obj.Split('.').Last().Trim('[', ']');
                            // Without @objtype = 'COLUMN', only tables can be renamed. Views,
                            // indexes and other objects that SQL Server's sp_rename handles give
                            // error 15248 here.
                            if (!Exists("table", obj)) throw new SqlError(15248, "Either the parameter @objname is ambiguous or the claimed @objtype () is wrong.");
                            Sql("ALTER TABLE " + Translator.Q(obj) + " RENAME TO " + Translator.Q(nn));
                        }
                        colTypes = null; declTypes = null;
                        w.Info(15477, "Caution: Changing any part of an object name could break scripts and stored procedures.");
                        break;
                    }
            }
            w.ReturnStatus(0);
            w.Done(0, 0, 0, inProc ? (byte)0xFF : (byte)0xFD);
        }

        void ChangeUsersLogin(string action, string user, string login, string password)
        {
            RequireDbAdmin();
            switch ((action ?? "").ToLowerInvariant())
            {
                case "report":
                    {
                        var rs = Query("SELECT name AS UserName, sid AS UserSID FROM main.__sys_users u WHERE type = 'S' AND sid IS NOT NULL AND NOT EXISTS (SELECT 1 FROM srv.__sys_logins l WHERE l.principal_id = u.sid) AND name NOT IN ('dbo', 'guest', 'sys', 'INFORMATION_SCHEMA')", null);
                        w.Result(rs);
                        Done(0xC1, rs.Rows.Count, true);
                        return;
                    }
                case "auto_fix":
                    {
                        if (Catalog.Scalar(conn, "SELECT 1 FROM main.__sys_users WHERE name = @n AND type <> 'R'", "@n", user) == null || login != null && login != user)
                            throw new SqlError(15291, "Terminating this procedure. The User name '" + user + "' is absent or invalid.");
                        var sid = LoginSid(user);
                        if (sid == null)
                        {
                            if (password == null) throw new SqlError(15600, "An invalid parameter or option was specified for procedure 'sys.sp_change_users_login'.");
                            using (var c = Catalog.Open(Cat.MasterFile))
                                Catalog.Exec(c, "INSERT INTO __sys_logins VALUES (@n, 256 + abs(random() % 1000000000), @p, 'S', @d, 'us_english', 0, 0, @c)", "@n", user, "@p", password, "@d", Db, "@c", Values.Date(DateTime.Now));
                            sid = LoginSid(user);
                        }
                        Catalog.Exec(conn, "UPDATE main.__sys_users SET sid = NULL WHERE sid = @s AND name <> @n", "@s", sid, "@n", user);
                        Catalog.Exec(conn, "UPDATE main.__sys_users SET sid = @s WHERE name = @n", "@s", sid, "@n", user);
                        w.Info(15293, "Barring a conflict, the row for user '" + user + "' will be fixed by updating its link to a new login.");
                        w.Info(15294, "The number of orphaned users fixed by updating users was 1.");
                        return;
                    }
                case "update_one":
                    {
                        var sid = LoginSid(login);
                        if (sid == null) throw new SqlError(15291, "Terminating this procedure. The Login name '" + login + "' is absent or invalid.");
                        if (Catalog.Exec(conn, "UPDATE main.__sys_users SET sid = @s WHERE name = @n AND type <> 'R'", "@s", sid, "@n", user) == 0)
                            throw new SqlError(15291, "Terminating this procedure. The User name '" + user + "' is absent or invalid.");
                        return;
                    }
            }
            throw new SqlError(15600, "An invalid parameter or option was specified for procedure 'sys.sp_change_users_login'.");
        }

        void ExtendedProperty(string proc, string name, object value, string[] levels)
        {
            if (name == null) throw new SqlError(15600, "An invalid parameter or option was specified for procedure '" + proc + "'.");
            int depth = levels[4] != null ? 3 : levels[2] != null ? 2 : levels[0] != null ? 1 : 0;
            for (int k = 0; k < 6; k++) if (k / 2 >= depth) levels[k] = null;
            for (int k = 0; k < 6; k += 2) if (levels[k] != null) levels[k] = levels[k].ToUpperInvariant();
            if (depth >= 2 && levels[2] == "TABLE" && !Exists("table", levels[3]))
                throw new SqlError(15135, "Object is invalid. Extended properties are not permitted on 'dbo." + levels[3] + "', or the object does not exist.");
            string where = "depth = @d AND name = @n AND IFNULL(level0type,'') = IFNULL(@t0,'') AND IFNULL(level0name,'') = IFNULL(@n0,'') AND IFNULL(level1type,'') = IFNULL(@t1,'') AND IFNULL(level1name,'') = IFNULL(@n1,'') AND IFNULL(level2type,'') = IFNULL(@t2,'') AND IFNULL(level2name,'') = IFNULL(@n2,'')";
            object[] p = { "@d", depth, "@n", name, "@t0", levels[0], "@n0", levels[1], "@t1", levels[2], "@n1", levels[3], "@t2", levels[4], "@n2", levels[5], "@v", value is DBNull ? (object)DBNull.Value : Values.ToText(value) };
            bool exists = Catalog.Scalar(conn, "SELECT 1 FROM main.__sys_extended_properties WHERE " + where, p) != null;
            string target = depth == 0 ? "object" : "'" + levels[2 * depth - 1] + "'";
            if (proc == "sp_addextendedproperty")
            {
                if (exists) throw new SqlError(15233, "Property cannot be added. Property '" + name + "' already exists for " + target + ".");
                Catalog.Exec(conn, "INSERT INTO main.__sys_extended_properties VALUES (@d, @t0, @n0, @t1, @n1, @t2, @n2, @n, @v)", p);
            }
            else
            {
                if (!exists) throw new SqlError(15217, "Property cannot be updated or deleted. Property '" + name + "' does not exist for " + target + ".");
                Catalog.Exec(conn, proc == "sp_updateextendedproperty" ? "UPDATE main.__sys_extended_properties SET value = @v WHERE " + where : "DELETE FROM main.__sys_extended_properties WHERE " + where, p);
            }
        }

        // ---------------------------------------------------------------- BACKUP / RESTORE

        List<string> Disks(List<Tok> t, int from, out int next)
        {
            var r = new List<string>();
            int i = from;
            while (i + 2 < t.Count && (t[i].Is("DISK") || t[i].Is("TAPE")) && t[i + 1].Text == "=")
            {
                object v = ArgValue(new List<Tok> { t[i + 2] });
                r.Add(Text(v));
                i += 3;
                if (i < t.Count && t[i].Kind == K.Comma) i++;
            }
            next = i;
            return r;
        }

        void Backup(List<Tok> t)
        {
            if (t.Count < 4) throw SqlError.Syntax("BACKUP");
            // BACKUP LOG always fails as if the database used SIMPLE recovery, whatever RECOVERY
            // was set to, because that setting is not stored.
            if (t[1].Is("LOG")) throw new SqlError(4208, "The statement BACKUP LOG is not allowed while the recovery model is SIMPLE. Use BACKUP DATABASE or change the recovery model using ALTER DATABASE.");
            if (!t[1].Is("DATABASE")) throw SqlError.Syntax(t[1].Text);
            string db = t[2].Kind == K.Var ? Text(ArgValue(new List<Tok> { t[2] })) : t[2].Text;
            if (!t[3].Is("TO")) throw SqlError.Syntax(t[3].Text);
            int next;
            var disks = Disks(t, 4, out next);
            if (disks.Count == 0) throw SqlError.Syntax(t[4].Text);
            if (!Login.Sysadmin) throw new SqlError(262, 14, "BACKUP DATABASE permission denied in database '" + db + "'.");
            string file = Cat.FileOf(db);
            if (file == null) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            // Each listed device gets a full copy made with SQLite's VACUUM INTO, whereas SQL
            // Server stripes one backup across all of them. WITH options such as INIT, FORMAT or
            // COMPRESSION are not read.
            foreach (var disk in disks)
            {
                string target = Cat.MapPath(disk);
                if (!Directory.Exists(Path.GetDirectoryName(target)))
                {
                    w.Error(new SqlError(3201, "Cannot open backup device '" + disk + "'. Operating system error 3(The system cannot find the path specified.)."));
                    throw new SqlError(3013, "BACKUP DATABASE is terminating abnormally.");
                }
                string tmp = target + ".tmp-" + Guid.NewGuid().ToString("N");
                try
                {
                    using (var c = Catalog.Open(file))
                    using (var cmd = new SqliteCommand("VACUUM INTO @f", c)) { cmd.Parameters.AddWithValue("@f", tmp); cmd.ExecuteNonQuery(); }
                    File.Copy(tmp, target, true);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    w.Error(new SqlError(3201, "Cannot open backup device '" + disk + "'. Operating system error 5(Access is denied.)."));
                    throw new SqlError(3013, "BACKUP DATABASE is terminating abnormally.");
                }
                finally { if (File.Exists(tmp)) File.Delete(tmp); }
                // The page count is the file length in 8 KB units plus one; for example, a
                // 20000-byte copy gives 20000 / 8192 = 2, plus 1, so 3 pages. The 0.010 seconds in
                // the message is fixed.
                long pages = new FileInfo(target).Length / 8192 + 1;
                w.Info(4035, "Processed " + pages + " pages for database '" + db + "', file '" + db + "' on file 1.");
                w.Info(3014, "BACKUP DATABASE successfully processed " + pages + " pages in 0.010 seconds.");
            }
            Done(0, 0, false);
        }

        void Restore(List<Tok> t)
        {
            if (t.Count < 5 || !t[1].Is("DATABASE")) throw new SqlError(50000, "Only RESTORE DATABASE ... FROM DISK is supported by this server.");
            RequireSysadmin();
            string db = t[2].Text;
            if (!t[3].Is("FROM")) throw SqlError.Syntax(t[3].Text);
            int next;
            var disks = Disks(t, 4, out next);
            // Exactly one backup device is accepted; a backup spread over several devices is
            // refused here.
            if (disks.Count != 1) throw SqlError.Syntax(t[4].Text);
            string src = Cat.MapPath(disks[0]);
            // Only MOVE is read from WITH. REPLACE, NORECOVERY, FILE = n and STATS have no effect.
            var opt = next < t.Count && t[next].Is("WITH") ? Translator.Args(t, next + 1, t.Count) : new List<List<Tok>>();
            string moveMdf = null, moveLdf = null;
            foreach (var o in opt)
                if (o.Count >= 4 && o[0].Is("MOVE"))
                {
                    string to = Text(ArgValue(new List<Tok> { o[3] }));
                    // MOVE targets are told apart by a .ldf ending, not by the logical file name
                    // given after MOVE. Any other target is taken as the data file.
                    if (to.EndsWith(".ldf", StringComparison.OrdinalIgnoreCase)) moveLdf = to; else moveMdf = to;
                }
            if (!File.Exists(src) || !Catalog.IsSqliteFile(src))
            {
                w.Error(new SqlError(3201, "Cannot open backup device '" + disks[0] + "'. Operating system error 2(The system cannot find the file specified.)."));
                throw new SqlError(3013, "RESTORE DATABASE is terminating abnormally.");
            }
            lock (Cat.Sync)
            {
                string file = Cat.FileOf(db);
                // An existing database is overwritten in place at its current file path, whenever
                // no connection is using it. Any MOVE targets are ignored in this case.
                if (file != null)
                {
                    if (Users(db).Count > 0 || db.Equals(Db, StringComparison.OrdinalIgnoreCase))
                        throw new SqlError(3101, "Exclusive access could not be obtained because the database is in use.");
                    SqliteConnection.ClearAllPools();
                    File.Copy(src, file, true);
                }
                else
                {
                    string mdf = moveMdf ?? Path.Combine(Cat.Folder, db + ".mdf");
                    string target = Cat.MapPath(mdf);
                    if (target.StartsWith(Cat.Folder + "/")) Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(src, target, true);
                    AddDatabase(db, mdf, moveLdf, true);
                }
            }
            w.Info(3014, "RESTORE DATABASE successfully processed the backup of database '" + db + "'.");
            Done(0, 0, false);
        }
    }
}
