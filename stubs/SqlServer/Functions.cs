// Stands in for SQL Server's built-in functions and value conversions: the T-SQL functions this
// suite calls, registered in SQLite, and the conversions between stored values and SQL Server types.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Only the parts listed below map to a name; microsecond and nanosecond raise error 155 here,
    /// while SQL Server accepts them in DATEPART, DATEADD and DATEDIFF.
    /// </summary>
    public static class Values
    {
        public const string DateFormat = "yyyy-MM-ddTHH:mm:ss.fff";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly string[] DateFormats =
        {
            "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
            "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm", "yyyyMMdd HH:mm:ss.FFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK",
            "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss", "MM/dd/yyyy HH:mm", "M/d/yyyy", "M/d/yyyy H:mm:ss", "M/d/yyyy h:mm:ss tt",
            "HH:mm:ss", "HH:mm",
        };

        public static string Date(DateTime d) { return d.ToString(DateFormat, Inv); }

        public static bool TryDate(object v, out DateTime d)
        {
            d = default(DateTime);
            if (v is DateTime) { d = (DateTime)v; return true; }
            var s = v as string;
            if (s == null) return false;
            s = s.Trim();
            return DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out d)
                || DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d);
        }

        public static DateTime ToDateTime(object v)
        {
            DateTime d;
            if (TryDate(v, out d)) return d;
            // An empty string is SQL Server's day zero, 1900-01-01 (ISDATE('') is still 0)
            if (v is string && ((string)v).Trim().Length == 0) return new DateTime(1900, 1, 1);
            if (v is long || v is double)
            {
                double days = System.Convert.ToDouble(v);
                if (days < -53690 || days > 2958463) throw new SqlError(8115, "Arithmetic overflow error converting expression to data type datetime.");
                return new DateTime(1900, 1, 1).AddDays(days);
            }
            throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
        }

        public static long ToLong(object v)
        {
            if (v is long) return (long)v;
            if (v is bool) return (bool)v ? 1 : 0;
            if (v is double) return (long)(double)v;
            if (v is decimal) return (long)(decimal)v;
            if (v is string)
            {
                long l;
                if (long.TryParse(((string)v).Trim(), NumberStyles.Integer, Inv, out l)) return l;
                throw new SqlError(245, "Conversion failed when converting the nvarchar value '" + v + "' to data type int.");
            }
            return System.Convert.ToInt64(v, Inv);
        }

        public static double ToDouble(object v)
        {
            if (v is string)
            {
                double d;
                if (double.TryParse(((string)v).Trim(), NumberStyles.Float, Inv, out d)) return d;
                throw new SqlError(8114, "Error converting data type nvarchar to float.");
            }
            if (v is bool) return (bool)v ? 1 : 0;
            return System.Convert.ToDouble(v, Inv);
        }

        public static decimal ToDecimal(object v)
        {
            if (v is double) return (decimal)(double)v;
            if (v is string)
            {
                decimal d;
                if (decimal.TryParse(((string)v).Trim(), NumberStyles.Float, Inv, out d)) return d;
                throw new SqlError(8114, "Error converting data type nvarchar to numeric.");
            }
            if (v is bool) return (bool)v ? 1 : 0;
            return System.Convert.ToDecimal(v, Inv);
        }

        public static bool ToBool(object v)
        {
            if (v is bool) return (bool)v;
            if (v is string) { string s = ((string)v).Trim(); if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return true; if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return false; }
            return ToDouble(v) != 0;
        }

        public static Guid ToGuid(object v)
        {
            if (v is Guid) return (Guid)v;
            if (v is byte[] && ((byte[])v).Length == 16) return new Guid((byte[])v);
            Guid g;
            if (Guid.TryParse(System.Convert.ToString(v, Inv), out g)) return g;
            throw new SqlError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
        }

        public static byte[] ToBytes(object v)
        {
            if (v is byte[]) return (byte[])v;
            if (v is string) return Encoding.UTF8.GetBytes((string)v);
            return Encoding.UTF8.GetBytes(ToText(v));
        }

        public static string ToText(object v)
        {
            if (v is string) return (string)v;
            if (v is DateTime) return Date((DateTime)v);
            if (v is bool) return (bool)v ? "1" : "0";
            if (v is double) return ((double)v).ToString("R", Inv);
            if (v is Guid) return ((Guid)v).ToString().ToUpperInvariant();
            if (v is byte[]) return Encoding.UTF8.GetString((byte[])v);
            return System.Convert.ToString(v, Inv);
        }

        /// <summary>A .NET value as SQLite stores it.</summary>
        public static object ToSqlite(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is DateTime) return Date((DateTime)v);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is decimal) return (double)(decimal)v;
            if (v is Guid) return ((Guid)v).ToString().ToUpperInvariant();
            if (v is int || v is short || v is byte) return System.Convert.ToInt64(v);
            return v;
        }
    }

    static class F
    {
        public static bool Null(object[] a) { return a.Any(x => x == null || x is DBNull); }
        public static string S(object o) { return Values.ToText(o); }
        public static long L(object o) { return Values.ToLong(o); }

        public static string Part(object p)
        {
            switch (S(p).ToLowerInvariant())
            {
                case "yy": case "yyyy": case "year": return "year";
                case "qq": case "q": case "quarter": return "quarter";
                case "mm": case "m": case "month": return "month";
                case "dy": case "y": case "dayofyear": return "dayofyear";
                case "dd": case "d": case "day": return "day";
                case "wk": case "ww": case "week": return "week";
                case "dw": case "w": case "weekday": return "weekday";
                case "hh": case "hour": return "hour";
                case "mi": case "n": case "minute": return "minute";
                case "ss": case "s": case "second": return "second";
                case "ms": case "millisecond": return "millisecond";
            }
            throw new SqlError(155, "'" + S(p) + "' is not a recognized datepart option.");
        }

        public static void Register()
        {
            foreach (var t in typeof(F).Assembly.GetTypes())
                if (t.IsSubclassOf(typeof(SqliteFunction)))
                    SqliteFunction.RegisterFunction(t);
        }
    }

    /// <summary>
    /// A negative length gives an empty string here, where SQL Server's RIGHT raises an invalid
    /// length error.
    /// </summary>
    [SqliteFunction(Name = "sqlsrv_right", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FRight : SqliteFunction { public override object Invoke(object[] a) { if (F.Null(a)) return DBNull.Value; string s = F.S(a[0]); int n = (int)Math.Min(s.Length, Math.Max(0, F.L(a[1]))); return s.Substring(s.Length - n); } }

    [SqliteFunction(Name = "sqlsrv_charindex", Arguments = -1, FuncType = FunctionType.Scalar)]
    class FCharIndex : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (F.Null(a)) return DBNull.Value;
            int start = a.Length > 2 ? (int)Math.Max(1, F.L(a[2])) - 1 : 0;
            string s = F.S(a[1]);
            if (start > s.Length) return 0L;
            return (long)(s.IndexOf(F.S(a[0]), start, StringComparison.OrdinalIgnoreCase) + 1);
        }
    }

    [SqliteFunction(Name = "sqlsrv_newid", Arguments = 0, FuncType = FunctionType.Scalar)]
    class FNewId : SqliteFunction { public override object Invoke(object[] a) { return Guid.NewGuid().ToString().ToUpperInvariant(); } }

    [SqliteFunction(Name = "sqlsrv_datepart", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FDatePart : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (F.Null(a)) return DBNull.Value;
            DateTime d = Values.ToDateTime(a[1]);
            switch (F.Part(a[0]))
            {
                case "year": return (long)d.Year;
                case "quarter": return (long)((d.Month - 1) / 3 + 1);
                case "month": return (long)d.Month;
                case "dayofyear": return (long)d.DayOfYear;
                case "day": return (long)d.Day;
                // Week and weekday both count Sunday as the first day of the week, whatever the
                // session's SET DATEFIRST says; SQL Server follows that setting for both parts.
                case "week": return (long)(CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday));
                case "weekday": return (long)d.DayOfWeek + 1;
                case "hour": return (long)d.Hour;
                case "minute": return (long)d.Minute;
                case "second": return (long)d.Second;
                default: return (long)d.Millisecond;
            }
        }
    }

    [SqliteFunction(Name = "sqlsrv_dateadd", Arguments = 3, FuncType = FunctionType.Scalar)]
    class FDateAdd : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (F.Null(a)) return DBNull.Value;
            DateTime d = Values.ToDateTime(a[2]);
            long n = F.L(a[1]);
            switch (F.Part(a[0]))
            {
                case "year": d = d.AddYears((int)n); break;
                case "quarter": d = d.AddMonths((int)n * 3); break;
                case "month": d = d.AddMonths((int)n); break;
                case "week": d = d.AddDays(n * 7); break;
                case "hour": d = d.AddHours(n); break;
                case "minute": d = d.AddMinutes(n); break;
                case "second": d = d.AddSeconds(n); break;
                case "millisecond": d = d.AddMilliseconds(n); break;
                default: d = d.AddDays(n); break;
            }
            return Values.Date(d);
        }
    }

    [SqliteFunction(Name = "sqlsrv_datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
    class FDateDiff : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (F.Null(a)) return DBNull.Value;
            DateTime x = Values.ToDateTime(a[1]), y = Values.ToDateTime(a[2]);
            switch (F.Part(a[0]))
            {
                case "year": return (long)(y.Year - x.Year);
                case "quarter": return (long)((y.Year - x.Year) * 4 + (y.Month - 1) / 3 - (x.Month - 1) / 3);
                case "month": return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                case "week": return (long)Math.Floor(((y.Date - y.Date.AddDays(-(int)y.DayOfWeek)) - (x.Date - x.Date.AddDays(-(int)x.DayOfWeek)) + (y.Date - x.Date)).TotalDays / 7);
                case "hour": return (long)Math.Floor((new DateTime(y.Year, y.Month, y.Day, y.Hour, 0, 0) - new DateTime(x.Year, x.Month, x.Day, x.Hour, 0, 0)).TotalHours);
                case "minute": return (long)Math.Floor((y.AddSeconds(-y.Second).AddMilliseconds(-y.Millisecond) - x.AddSeconds(-x.Second).AddMilliseconds(-x.Millisecond)).TotalMinutes);
                case "second": return (long)Math.Floor((y.AddMilliseconds(-y.Millisecond) - x.AddMilliseconds(-x.Millisecond)).TotalSeconds);
                case "millisecond": return (long)(y - x).TotalMilliseconds;
                default: return (long)(y.Date - x.Date).TotalDays;
            }
        }
    }

    [SqliteFunction(Name = "sqlsrv_int", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FInt : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (F.Null(a)) return DBNull.Value;
            if (a[0] is double) return (long)Math.Truncate((double)a[0]);
            return F.L(a[0]);
        }
    }

    [SqliteFunction(Name = "sqlsrv_bit", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FBit : SqliteFunction { public override object Invoke(object[] a) { if (F.Null(a)) return DBNull.Value; return Values.ToBool(a[0]) ? 1L : 0L; } }

    [SqliteFunction(Name = "sqlsrv_datetime", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FDateTime : SqliteFunction { public override object Invoke(object[] a) { if (F.Null(a)) return DBNull.Value; return Values.Date(Values.ToDateTime(a[0])); } }

    [SqliteFunction(Name = "sqlsrv_text", Arguments = 3, FuncType = FunctionType.Scalar)]
    class FText : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] == null || a[0] is DBNull) return DBNull.Value;
            string s;
            DateTime d;
            var s0 = a[0] as string;
            bool isDate = s0 != null && s0.Length >= 19 && s0[10] == 'T' && Values.TryDate(s0, out d);
            if (isDate && Values.TryDate(s0, out d))
            {
                long style = a[1] is DBNull ? 0 : F.L(a[1]);
                var inv = CultureInfo.InvariantCulture;
                // Styles not listed, such as 102 (yyyy.mm.dd) or 111 (yyyy/mm/dd), fall to the
                // style 0 layout here instead of their own format; taking the style modulo 100
                // lets 8 also serve 108, 20 serve 120 and 26 serve 126.
                switch (style % 100)
                {
                    case 1: s = d.ToString(style > 100 ? "MM/dd/yyyy" : "MM/dd/yy", inv); break;
                    case 3: s = d.ToString(style > 100 ? "dd/MM/yyyy" : "dd/MM/yy", inv); break;
                    case 4: s = d.ToString(style > 100 ? "dd.MM.yyyy" : "dd.MM.yy", inv); break;
                    case 5: s = d.ToString(style > 100 ? "dd-MM-yyyy" : "dd-MM-yy", inv); break;
                    case 8: s = d.ToString("HH:mm:ss", inv); break;
                    case 12: s = d.ToString(style > 100 ? "yyyyMMdd" : "yyMMdd", inv); break;
                    case 20: s = d.ToString("yyyy-MM-dd HH:mm:ss", inv); break;
                    case 21: s = d.ToString("yyyy-MM-dd HH:mm:ss.fff", inv); break;
                    case 26: s = d.ToString("yyyy-MM-ddTHH:mm:ss.fff", inv); break;
                    default: s = d.ToString("MMM d yyyy h:mmtt", inv).Replace(" " + d.Day + " ", (d.Day < 10 ? "  " : " ") + d.Day + " "); break;
                }
            }
            else s = F.S(a[0]);
            long len = a[2] is DBNull ? -1 : F.L(a[2]);
            if (len > 0 && s.Length > len) s = s.Substring(0, (int)len);
            return s;
        }
    }

    [SqliteFunction(Name = "sqlsrv_stuff", Arguments = 4, FuncType = FunctionType.Scalar)]
    class FStuff : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] is DBNull || a[1] is DBNull || a[2] is DBNull) return DBNull.Value;
            string s = F.S(a[0]);
            int st = (int)F.L(a[1]) - 1, n = (int)F.L(a[2]);
            if (st < 0 || st >= s.Length || n < 0) return DBNull.Value;
            return s.Substring(0, st) + (a[3] is DBNull ? "" : F.S(a[3])) + s.Substring(Math.Min(s.Length, st + n));
        }
    }

    [SqliteFunction(Name = "sqlsrv_str", Arguments = -1, FuncType = FunctionType.Scalar)]
    class FStr : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] is DBNull) return DBNull.Value;
            int len = a.Length > 1 ? (int)F.L(a[1]) : 10, dec = a.Length > 2 ? (int)F.L(a[2]) : 0;
            string s = Math.Round(Values.ToDouble(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, CultureInfo.InvariantCulture);
            return s.Length > len ? new string('*', len) : s.PadLeft(len);
        }
    }

    /// <summary>
    /// A negative count gives an empty string here, where SQL Server's REPLICATE returns NULL.
    /// </summary>
    [SqliteFunction(Name = "sqlsrv_replicate", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FReplicate : SqliteFunction { public override object Invoke(object[] a) { if (F.Null(a)) return DBNull.Value; var sb = new StringBuilder(); for (long i = 0; i < F.L(a[1]); i++) sb.Append(F.S(a[0])); return sb.ToString(); } }

    [SqliteFunction(Name = "sqlsrv_floor", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FFloor : SqliteFunction { public override object Invoke(object[] a) { if (F.Null(a)) return DBNull.Value; return a[0] is long ? a[0] : Math.Floor(Values.ToDouble(a[0])); } }

    [SqliteFunction(Name = "sqlsrv_ceiling", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FCeiling : SqliteFunction { public override object Invoke(object[] a) { if (F.Null(a)) return DBNull.Value; return a[0] is long ? a[0] : Math.Ceiling(Values.ToDouble(a[0])); } }

    /// <summary>
    /// The result is always a double here, while SQL Server's POWER returns the type of its first
    /// argument, so POWER(2, -1) gives 0 there and 0.5 here.
    /// </summary>
    [SqliteFunction(Name = "sqlsrv_power", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FPower : SqliteFunction { public override object Invoke(object[] a) { if (F.Null(a)) return DBNull.Value; return Math.Pow(Values.ToDouble(a[0]), Values.ToDouble(a[1])); } }

    /// <summary>
    /// A negative argument gives NaN here, where SQL Server's SQRT raises an invalid floating point
    /// operation error.
    /// </summary>
    [SqliteFunction(Name = "sqlsrv_sqrt", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FSqrt : SqliteFunction { public override object Invoke(object[] a) { if (F.Null(a)) return DBNull.Value; return Math.Sqrt(Values.ToDouble(a[0])); } }

    [SqliteFunction(Name = "sqlsrv_sign", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FSign : SqliteFunction { public override object Invoke(object[] a) { if (F.Null(a)) return DBNull.Value; return (long)Math.Sign(Values.ToDouble(a[0])); } }

    /// <summary>
    /// Only text that double.TryParse reads counts as numeric; SQL Server's ISNUMERIC also returns
    /// 1 for currency symbols such as '$' alone and for digits with thousands separators such as
    /// '1,000'.
    /// </summary>
    [SqliteFunction(Name = "sqlsrv_isnumeric", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FIsNumeric : SqliteFunction { public override object Invoke(object[] a) { double d; return a[0] is long || a[0] is double || double.TryParse(F.S(a[0]), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? 1L : 0L; } }

    [SqliteFunction(Name = "sqlsrv_isdate", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FIsDate : SqliteFunction { public override object Invoke(object[] a) { DateTime d; return Values.TryDate(a[0], out d) ? 1L : 0L; } }

    [SqliteFunction(Name = "sqlsrv_serverproperty", Arguments = 1, FuncType = FunctionType.Scalar)]
    class FServerProperty : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            // Version, level, edition, login mode and collation are fixed answers here, whatever
            // the host; a real server reports its own installed build and configuration.
            switch (F.S(a[0]).ToLowerInvariant())
            {
                case "productversion": return "11.0.2100.60";
                case "productlevel": return "RTM";
                case "edition": return "Express Edition";
                case "engineedition": return 4L;
                case "instancename": return Program.Settings.Instance;
                case "servername": return Environment.MachineName + "\\" + Program.Settings.Instance;
                case "machinename": return Environment.MachineName;
                case "isintegratedsecurityonly": return 0L;
                case "collation": return "SQL_Latin1_General_CP1_CI_AS";
            }
            return DBNull.Value;
        }
    }
}
