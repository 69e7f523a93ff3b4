// Stands in for SQL Server's master database: the server catalog (databases and their files,
// logins with passwords) kept in a SQLite file in the data folder, the database-level catalog
// tables (users, role members, permissions, extended properties) kept in each database file, and
// the catalog views (sys.objects, sysdatabases, sys.server_principals, ...) built on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class Login
    {
        public string Name, DefaultDb;
        public bool Sysadmin;
    }

    public class Catalog
    {
        public readonly string Folder, MasterFile;
        public readonly object Sync = new object();

        public static readonly string[] FixedRoles =
        { "public", "db_owner", "db_accessadmin", "db_securityadmin", "db_ddladmin", "db_backupoperator", "db_datareader", "db_datawriter", "db_denydatareader", "db_denydatawriter" };

        public Catalog(string folder, string saPassword)
        {
            Folder = folder;
            MasterFile = Path.Combine(folder, "master.mdf");
            F.Register();
            bool fresh = !File.Exists(MasterFile);
            using (var c = Open(MasterFile))
            {
                Exec(c, @"CREATE TABLE IF NOT EXISTS __sys_databases (name TEXT PRIMARY KEY COLLATE NOCASE, database_id INTEGER, file TEXT, filename TEXT, ldf TEXT,
                          owner TEXT, created TEXT, read_only INTEGER DEFAULT 0, trustworthy INTEGER DEFAULT 0, user_access TEXT DEFAULT 'MULTI_USER');
                          CREATE TABLE IF NOT EXISTS __sys_logins (name TEXT PRIMARY KEY COLLATE NOCASE, principal_id INTEGER, password TEXT, type TEXT,
                          default_db TEXT, language TEXT, disabled INTEGER DEFAULT 0, sysadmin INTEGER DEFAULT 0, created TEXT);");
                InitDatabase(c);
                if (fresh)
                    Exec(c, "INSERT INTO __sys_logins VALUES ('sa', 1, @p, 'S', 'master', 'us_english', 0, 1, @d)", "@p", saPassword, "@d", Values.Date(DateTime.Now));
            }
        }

        public static SqliteConnection Open(string file)
        {
            var c = new SqliteConnection("Data Source=" + file + ";Version=3;");
            c.Open();
            Exec(c, "PRAGMA busy_timeout = 10000; PRAGMA foreign_keys = ON;");
            return c;
        }

        public static int Exec(SqliteConnection c, string sql, params object[] p)
        {
            using (var cmd = new SqliteCommand(sql, c))
            {
                for (int i = 0; i + 1 < p.Length; i += 2) cmd.Parameters.AddWithValue((string)p[i], Values.ToSqlite(p[i + 1]));
                return cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(SqliteConnection c, string sql, params object[] p)
        {
            using (var cmd = new SqliteCommand(sql, c))
            {
                for (int i = 0; i + 1 < p.Length; i += 2) cmd.Parameters.AddWithValue((string)p[i], Values.ToSqlite(p[i + 1]));
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>The database-level catalog tables every database file holds.</summary>
        public static void InitDatabase(SqliteConnection c)
        {
            Exec(c, @"CREATE TABLE IF NOT EXISTS __sys_users (name TEXT PRIMARY KEY COLLATE NOCASE, principal_id INTEGER, type TEXT, sid INTEGER, default_schema TEXT, created TEXT);
                      CREATE TABLE IF NOT EXISTS __sys_role_members (role TEXT COLLATE NOCASE, member TEXT COLLATE NOCASE, PRIMARY KEY (role, member));
                      CREATE TABLE IF NOT EXISTS __sys_permissions (state TEXT, permission TEXT COLLATE NOCASE, object TEXT COLLATE NOCASE, principal TEXT COLLATE NOCASE);
                      CREATE TABLE IF NOT EXISTS __sys_extended_properties (depth INTEGER, level0type TEXT COLLATE NOCASE, level0name TEXT COLLATE NOCASE,
                          level1type TEXT COLLATE NOCASE, level1name TEXT COLLATE NOCASE, level2type TEXT COLLATE NOCASE, level2name TEXT COLLATE NOCASE, name TEXT COLLATE NOCASE, value);");
            if (Convert.ToInt64(Scalar(c, "SELECT COUNT(*) FROM __sys_users")) == 0)
            {
                string now = Values.Date(DateTime.Now);
                Exec(c, "INSERT INTO __sys_users VALUES ('dbo', 1, 'S', 1, 'dbo', @d), ('guest', 2, 'S', NULL, 'guest', @d), ('INFORMATION_SCHEMA', 3, 'S', NULL, NULL, @d), ('sys', 4, 'S', NULL, NULL, @d)", "@d", now);
                int id = 16384;
                foreach (var r in FixedRoles)
                    Exec(c, "INSERT INTO __sys_users VALUES (@n, @i, 'R', NULL, NULL, @d)", "@n", r, "@i", r == "public" ? 0 : id++, "@d", now);
                Exec(c, "INSERT INTO __sys_role_members VALUES ('db_owner', 'dbo')");
            }
        }

        /// <summary>Views named as the translator names sys.xxx (sys_xxx), over main and the server catalog (srv).</summary>
        public const string Views = @"
CREATE TEMP VIEW sys_objects AS SELECT name, rowid + 1000 AS object_id, NULL AS principal_id, 1 AS schema_id,
  CASE WHEN type = 'trigger' THEN (SELECT t.rowid + 1000 FROM main.sqlite_master t WHERE t.type = 'table' AND t.name = m.tbl_name) ELSE 0 END AS parent_object_id,
  CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS type,
  CASE type WHEN 'table' THEN 'USER_TABLE' WHEN 'view' THEN 'VIEW' ELSE 'SQL_TRIGGER' END AS type_desc,
  NULL AS create_date, NULL AS modify_date, 0 AS is_ms_shipped
  FROM main.sqlite_master m WHERE type IN ('table', 'view', 'trigger') AND name NOT LIKE '\_\_sys\_%' ESCAPE '\' AND name NOT LIKE 'sqlite\_%' ESCAPE '\';
CREATE TEMP VIEW sysobjects AS SELECT name, object_id AS id, type AS xtype, type, 1 AS uid, parent_object_id AS parent_obj, create_date AS crdate FROM sys_objects;
CREATE TEMP VIEW sys_sysobjects AS SELECT * FROM sysobjects;
CREATE TEMP VIEW sys_tables AS SELECT * FROM sys_objects WHERE type = 'U';
CREATE TEMP VIEW sys_views AS SELECT * FROM sys_objects WHERE type = 'V';
CREATE TEMP VIEW sys_triggers AS SELECT name, object_id, parent_object_id AS parent_id, 'OBJECT_OR_COLUMN' AS parent_class_desc, 0 AS is_disabled FROM sys_objects WHERE type = 'TR';
CREATE TEMP VIEW sys_columns AS SELECT o.object_id, p.name, p.cid + 1 AS column_id, p.type AS type_name, p.""notnull"" = 0 AS is_nullable, p.pk > 0 AS is_identity
  FROM sys_objects o, pragma_table_info(o.name) p WHERE o.type IN ('U', 'V');
CREATE TEMP VIEW syscolumns AS SELECT object_id AS id, name, column_id AS colid FROM sys_columns;
CREATE TEMP VIEW information_schema_tables AS SELECT (SELECT name FROM srv.__sys_databases WHERE file = (SELECT file FROM pragma_database_list WHERE name = 'main')) AS TABLE_CATALOG,
  'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, CASE type WHEN 'U' THEN 'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE FROM sys_objects WHERE type IN ('U', 'V');
CREATE TEMP VIEW information_schema_columns AS SELECT 'dbo' AS TABLE_SCHEMA, o.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION,
  p.dflt_value AS COLUMN_DEFAULT, CASE WHEN p.""notnull"" THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, lower(p.type) AS DATA_TYPE
  FROM sys_objects o, pragma_table_info(o.name) p WHERE o.type IN ('U', 'V');
CREATE TEMP VIEW information_schema_routines AS SELECT NULL AS ROUTINE_NAME WHERE 0;
CREATE TEMP VIEW sys_databases AS SELECT 'master' AS name, 1 AS database_id, NULL AS source_database_id, x'01' AS owner_sid, NULL AS create_date, 110 AS compatibility_level,
  'SQL_Latin1_General_CP1_CI_AS' AS collation_name, 'MULTI_USER' AS user_access_desc, 0 AS is_read_only, 'ONLINE' AS state_desc, 0 AS state, 0 AS is_trustworthy_on, 'SIMPLE' AS recovery_model_desc
  UNION ALL SELECT name, database_id, NULL, owner, created, 110, 'SQL_Latin1_General_CP1_CI_AS', user_access, read_only, 'ONLINE', 0, trustworthy, 'SIMPLE' FROM srv.__sys_databases;
CREATE TEMP VIEW sysdatabases AS SELECT name, database_id AS dbid, owner_sid AS sid, 0 AS mode, 0 AS status, create_date AS crdate, 110 AS cmptlevel,
  CASE WHEN name = 'master' THEN (SELECT file FROM pragma_database_list WHERE name = 'srv') ELSE (SELECT filename FROM srv.__sys_databases d WHERE d.name = x.name) END AS filename, 661 AS version
  FROM sys_databases x;
CREATE TEMP VIEW sys_sysdatabases AS SELECT * FROM sysdatabases;
CREATE TEMP VIEW sys_server_principals AS SELECT name, principal_id, principal_id AS sid, type, CASE type WHEN 'S' THEN 'SQL_LOGIN' WHEN 'U' THEN 'WINDOWS_LOGIN' ELSE 'SERVER_ROLE' END AS type_desc,
  disabled AS is_disabled, created AS create_date, created AS modify_date, default_db AS default_database_name, language AS default_language_name FROM srv.__sys_logins
  UNION ALL SELECT 'sysadmin', 3, x'03', 'R', 'SERVER_ROLE', 0, NULL, NULL, NULL, NULL
  UNION ALL SELECT 'public', 2, x'02', 'R', 'SERVER_ROLE', 0, NULL, NULL, NULL, NULL;
CREATE TEMP VIEW sys_sql_logins AS SELECT *, 0 AS is_policy_checked, 0 AS is_expiration_checked FROM sys_server_principals WHERE type = 'S';
CREATE TEMP VIEW syslogins AS SELECT name, name AS loginname, principal_id AS sid, default_db AS dbname, language, created AS createdate, sysadmin, type = 'S' AS isntname, 1 AS hasaccess FROM srv.__sys_logins;
CREATE TEMP VIEW sys_syslogins AS SELECT * FROM syslogins;
CREATE TEMP VIEW sys_database_principals AS SELECT name, principal_id, type, CASE type WHEN 'R' THEN 'DATABASE_ROLE' WHEN 'U' THEN 'WINDOWS_USER' ELSE 'SQL_USER' END AS type_desc,
  default_schema AS default_schema_name, created AS create_date, created AS modify_date, (SELECT l.name FROM srv.__sys_logins l WHERE l.principal_id = u.sid) AS login_name, sid, 0 AS is_fixed_role FROM main.__sys_users u;
CREATE TEMP VIEW sysusers AS SELECT principal_id AS uid, name, type = 'R' AS issqlrole, type = 'S' AS issqluser, sid, created AS createdate FROM main.__sys_users;
CREATE TEMP VIEW sys_sysusers AS SELECT * FROM sysusers;
CREATE TEMP VIEW sys_database_role_members AS SELECT r.principal_id AS role_principal_id, m.principal_id AS member_principal_id
  FROM main.__sys_role_members x JOIN main.__sys_users r ON r.name = x.role JOIN main.__sys_users m ON m.name = x.member;
CREATE TEMP VIEW sysmembers AS SELECT member_principal_id AS memberuid, role_principal_id AS groupuid FROM sys_database_role_members;
CREATE TEMP VIEW sys_database_permissions AS SELECT p.permission AS permission_name, p.state AS state_desc, p.object AS object_name, u.principal_id AS grantee_principal_id
  FROM main.__sys_permissions p LEFT JOIN main.__sys_users u ON u.name = p.principal;
CREATE TEMP VIEW sys_extended_properties AS SELECT CASE depth WHEN 0 THEN 0 ELSE 1 END AS class, 0 AS major_id, 0 AS minor_id, name, value, level1name AS object_name FROM main.__sys_extended_properties;
CREATE TEMP VIEW sys_schemas AS SELECT 'dbo' AS name, 1 AS schema_id, 1 AS principal_id UNION ALL SELECT 'guest', 2, 2 UNION ALL SELECT 'sys', 4, 4;
";

        /// <summary>A path as the server's host would see it: C:\x\y.mdf lives under data/C/x/y.mdf.</summary>
        public string MapPath(string path)
        {
            string p = path.Trim();
            var m = Regex.Match(p, @"^([A-Za-z]):[\\/]*(.*)$");
            if (m.Success) p = Path.Combine(Folder, m.Groups[1].Value.ToUpperInvariant(), m.Groups[2].Value.Replace('\\', '/'));
            else p = p.Replace('\\', '/');
            if (!Path.IsPathRooted(p)) p = Path.Combine(Folder, p);
            return Path.GetFullPath(p);
        }

        public Login Authenticate(string user, string password, bool integrated)
        {
            using (var c = Open(MasterFile))
            {
                // Any name that arrives with integrated security is added on first use as a
                // Windows login with sysadmin and passes without a password check, unlike SQL
                // Server, which admits a Windows account only through an existing login or group
                // that grants it access.
                if (integrated)
                {
                    // The local administrator (root) is sysadmin, as BUILTIN\Administrators is.
                    if (Scalar(c, "SELECT name FROM __sys_logins WHERE name = @n", "@n", user) == null)
                        Exec(c, "INSERT INTO __sys_logins VALUES (@n, 256 + abs(random() % 1000000000), NULL, 'U', 'master', 'us_english', 0, 1, @d)", "@n", user, "@d", Values.Date(DateTime.Now));
                }
                using (var cmd = new SqliteCommand("SELECT name, password, default_db, disabled, sysadmin, type FROM __sys_logins WHERE name = @n", c))
                {
                    cmd.Parameters.AddWithValue("@n", user);
                    using (var r = cmd.ExecuteReader())
                    {
                        if (!r.Read() || (!integrated && (Convert.ToString(r.GetValue(5)) != "S" || Convert.ToString(r.GetValue(1)) != password)) || Convert.ToInt64(r.GetValue(3)) != 0)
                            throw new SqlError(18456, 14, "Login failed for user '" + user + "'.");
                        return new Login { Name = r.GetString(0), DefaultDb = r.IsDBNull(2) ? "master" : r.GetString(2), Sysadmin = Convert.ToInt64(r.GetValue(4)) != 0 };
                    }
                }
            }
        }

        /// <summary>The SQLite file of a database, or null when there is no such database.</summary>
        public string FileOf(string db)
        {
            if (string.Equals(db, "master", StringComparison.OrdinalIgnoreCase)) return MasterFile;
            using (var c = Open(MasterFile))
                return Scalar(c, "SELECT file FROM __sys_databases WHERE name = @n", "@n", db) as string;
        }

        public string ProperName(string db)
        {
            if (string.Equals(db, "master", StringComparison.OrdinalIgnoreCase)) return "master";
            using (var c = Open(MasterFile))
                return Scalar(c, "SELECT name FROM __sys_databases WHERE name = @n", "@n", db) as string ?? db;
        }

        public static bool IsSqliteFile(string file)
        {
            try
            {
                using (var f = File.OpenRead(file))
                {
                    if (f.Length == 0) return false;
                    var b = new byte[16];
                    f.Read(b, 0, 16);
                    return System.Text.Encoding.ASCII.GetString(b).StartsWith("SQLite format 3");
                }
            }
            catch { return false; }
        }
    }
}
