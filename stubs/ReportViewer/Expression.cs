// Part of the stand-in for Microsoft.Reporting.WinForms (Microsoft's report processor evaluates RDL
// expressions, which are Visual Basic). This evaluates the subset the program's reports use: literals
// ("text", numbers, True, False, Nothing), Fields!Name.Value, Parameters!Name.Value, & + - * /, comparisons
// (= <> < > <= >=), And, Or, Not, parentheses, the aggregates Sum, Count, CountRows, Avg, Min, Max, First and
// Last over the rows of the current scope, and IIf, IsNothing, Format, CStr, CDbl, CInt, CBool, CDate.
// A value not starting with "=" is literal text. Anything else is an error (shown as #Error).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Microsoft.Reporting.WinForms
{
    internal class Expression
    {
        private delegate object Node(object row, List<object> rows);

        private readonly string text;
        private readonly Dictionary<string, string> parameters;
        private readonly DataScope scope;
        private readonly List<object> rows;
        private readonly object current;
        private List<string> tokens;
        private int pos;

        public Expression(string text, Dictionary<string, string> parameters, DataScope scope, List<object> rows, object current)
        {
            this.text = text ?? "";
            this.parameters = parameters;
            this.scope = scope;
            this.rows = rows;
            this.current = current;
        }

        public object Evaluate()
        {
            string t = text.Trim();
            if (!t.StartsWith("="))
                return text;
            tokens = Tokenize(t.Substring(1));
            pos = 0;
            Node node = ParseOr();
            if (pos != tokens.Count)
                throw new FormatException("Unexpected '" + tokens[pos] + "' in " + text);
            return node(current, rows);
        }

        public static string ToText(object value)
        {
            if (value == null) return "";
            if (value is bool) return (bool)value ? "True" : "False";
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static List<string> Tokenize(string s)
        {
            List<string> list = new List<string>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '"')
                {
                    StringBuilder sb = new StringBuilder("\"");
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == '"')
                        {
                            if (i + 1 < s.Length && s[i + 1] == '"') { sb.Append('"'); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(s[i++]);
                    }
                    list.Add(sb.ToString());
                    continue;
                }
                if (char.IsDigit(c))
                {
                    int start = i;
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    list.Add(s.Substring(start, i - start));
                    continue;
                }
                if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '!' || s[i] == '.')) i++;
                    list.Add(s.Substring(start, i - start));
                    continue;
                }
                if ((c == '<' || c == '>') && i + 1 < s.Length && (s[i + 1] == '=' || (c == '<' && s[i + 1] == '>')))
                {
                    list.Add(s.Substring(i, 2));
                    i += 2;
                    continue;
                }
                list.Add(c.ToString());
                i++;
            }
            return list;
        }

        private string Peek { get { return pos < tokens.Count ? tokens[pos] : null; } }

        private bool Accept(string token)
        {
            if (Peek != null && string.Equals(Peek, token, StringComparison.OrdinalIgnoreCase))
            {
                pos++;
                return true;
            }
            return false;
        }

        private void Expect(string token)
        {
            if (!Accept(token))
                throw new FormatException("Expected '" + token + "' in " + text);
        }

        private Node ParseOr()
        {
            Node left = ParseAnd();
            // Or short-circuits here like OrElse, so the right side is skipped once the left is
            // true; in Visual Basic, Or always evaluates both operands.
            while (Accept("Or") || Accept("OrElse"))
            {
                Node l = left, r = ParseAnd();
                left = (row, rs) => ToBool(l(row, rs)) || ToBool(r(row, rs));
            }
            return left;
        }

        private Node ParseAnd()
        {
            Node left = ParseNot();
            // And short-circuits here like AndAlso, so the right side is skipped once the left is
            // false; in Visual Basic, And always evaluates both operands.
            while (Accept("And") || Accept("AndAlso"))
            {
                Node l = left, r = ParseNot();
                left = (row, rs) => ToBool(l(row, rs)) && ToBool(r(row, rs));
            }
            return left;
        }

        private Node ParseNot()
        {
            if (Accept("Not"))
            {
                Node n = ParseNot();
                return (row, rs) => !ToBool(n(row, rs));
            }
            return ParseComparison();
        }

        private Node ParseComparison()
        {
            Node left = ParseConcat();
            string op = Peek;
            if (op == "=" || op == "<>" || op == "<" || op == ">" || op == "<=" || op == ">=")
            {
                pos++;
                Node l = left, r = ParseConcat();
                return (row, rs) => Compare(l(row, rs), r(row, rs), op);
            }
            return left;
        }

        private Node ParseConcat()
        {
            Node left = ParseAdditive();
            while (Accept("&"))
            {
                Node l = left, r = ParseAdditive();
                left = (row, rs) => ToText(l(row, rs)) + ToText(r(row, rs));
            }
            return left;
        }

        private Node ParseAdditive()
        {
            Node left = ParseMultiplicative();
            while (Peek == "+" || Peek == "-")
            {
                string op = tokens[pos++];
                Node l = left, r = ParseMultiplicative();
                if (op == "+")
                    left = (row, rs) =>
                    {
                        object a = l(row, rs), b = r(row, rs);
                        if (a is string && b is string) return (string)a + (string)b;
                        return ToDouble(a) + ToDouble(b);
                    };
                else
                    left = (row, rs) => ToDouble(l(row, rs)) - ToDouble(r(row, rs));
            }
            return left;
        }

        private Node ParseMultiplicative()
        {
            Node left = ParseUnary();
            while (Peek == "*" || Peek == "/")
            {
                string op = tokens[pos++];
                Node l = left, r = ParseUnary();
                if (op == "*")
                    left = (row, rs) => ToDouble(l(row, rs)) * ToDouble(r(row, rs));
                else
                    left = (row, rs) => ToDouble(l(row, rs)) / ToDouble(r(row, rs));
            }
            return left;
        }

        private Node ParseUnary()
        {
            if (Accept("-"))
            {
                Node n = ParseUnary();
                return (row, rs) => -ToDouble(n(row, rs));
            }
            return ParsePrimary();
        }

        private Node ParsePrimary()
        {
            string token = Peek;
            if (token == null)
                throw new FormatException("Incomplete expression " + text);
            pos++;
            if (token == "(")
            {
                Node inner = ParseOr();
                Expect(")");
                return inner;
            }
            if (token.StartsWith("\""))
            {
                string s = token.Substring(1);
                return (row, rs) => s;
            }
            if (char.IsDigit(token[0]))
            {
                // Every number literal becomes a Double here, whereas in Visual Basic a literal
                // such as 5 is an Integer.
                double d = double.Parse(token, CultureInfo.InvariantCulture);
                return (row, rs) => d;
            }
            if (token.Equals("True", StringComparison.OrdinalIgnoreCase)) return (row, rs) => true;
            if (token.Equals("False", StringComparison.OrdinalIgnoreCase)) return (row, rs) => false;
            if (token.Equals("Nothing", StringComparison.OrdinalIgnoreCase)) return (row, rs) => null;

            if (token.StartsWith("Fields!", StringComparison.OrdinalIgnoreCase))
            {
                string field = Member(token);
                return (row, rs) => scope.FieldValue(row, field);
            }
            if (token.StartsWith("Parameters!", StringComparison.OrdinalIgnoreCase))
            {
                string name = Member(token);
                if (!parameters.ContainsKey(name))
                    throw new InvalidOperationException("The expression refers to the parameter '" + name + "', which does not exist.");
                // The value is the string passed to SetParameters, whereas the real processor
                // gives Parameters!Name.Value the parameter's declared data type.
                return (row, rs) => parameters[name];
            }
            if (token.StartsWith("Globals!", StringComparison.OrdinalIgnoreCase))
            {
                string name = token.Substring(8);
                // ExecutionTime is read anew at each evaluation in this stub; in the real
                // processor it holds the time the report began processing and stays the same for
                // the whole run.
                if (name == "ExecutionTime") return (row, rs) => DateTime.Now;
                // Every global other than ExecutionTime gives the fixed value 1 in this stub,
                // while the real processor gives globals such as ReportName or TotalPages their
                // actual values.
                return (row, rs) => (object)1;
            }

            // A function call.
            List<Node> args = new List<Node>();
            Expect("(");
            if (!Accept(")"))
            {
                do { args.Add(ParseOr()); } while (Accept(","));
                Expect(")");
            }
            return Function(token, args);
        }

        private static string Member(string token)
        {
            string name = token.Substring(token.IndexOf('!') + 1);
            int dot = name.IndexOf('.');
            return dot >= 0 ? name.Substring(0, dot) : name;
        }

        private Node Function(string name, List<Node> args)
        {
            switch (name.ToLowerInvariant())
            {
                case "sum":
                    return (row, rs) => { double s = 0; foreach (object r in rs) { object v = args[0](r, rs); if (v != null) s += ToDouble(v); } return s; };
                case "count":
                    return (row, rs) => { int c = 0; foreach (object r in rs) if (args[0](r, rs) != null) c++; return c; };
                case "countrows":
                    return (row, rs) => rs.Count;
                case "avg":
                    return (row, rs) => { double s = 0; int c = 0; foreach (object r in rs) { object v = args[0](r, rs); if (v != null) { s += ToDouble(v); c++; } } return c == 0 ? (object)null : s / c; };
                case "min":
                case "max":
                    bool min = name.Equals("min", StringComparison.OrdinalIgnoreCase);
                    return (row, rs) =>
                    {
                        object best = null;
                        foreach (object r in rs)
                        {
                            object v = args[0](r, rs);
                            if (v == null) continue;
                            if (best == null || (min ? Compare(v, best, "<") : Compare(v, best, ">"))) best = v;
                        }
                        return best;
                    };
                case "first":
                    return (row, rs) => rs.Count > 0 ? args[0](rs[0], rs) : null;
                case "last":
                    return (row, rs) => rs.Count > 0 ? args[0](rs[rs.Count - 1], rs) : null;
                case "iif":
                    // Only the chosen branch is evaluated here; Visual Basic's IIf is an ordinary
                    // function that evaluates all three arguments, so in the real processor an
                    // error in the unused branch still yields #Error.
                    return (row, rs) => ToBool(args[0](row, rs)) ? args[1](row, rs) : args[2](row, rs);
                case "isnothing":
                    return (row, rs) => args[0](row, rs) == null;
                case "format":
                    return (row, rs) =>
                    {
                        object v = args[0](row, rs);
                        string f = ToText(args[1](row, rs));
                        return v is IFormattable ? ((IFormattable)v).ToString(f, null) : ToText(v);
                    };
                case "cstr":
                    return (row, rs) => ToText(args[0](row, rs));
                case "cdbl":
                case "cdec":
                    return (row, rs) => ToDouble(args[0](row, rs));
                case "cint":
                    return (row, rs) => (int)Math.Round(ToDouble(args[0](row, rs)));
                case "cbool":
                    return (row, rs) => ToBool(args[0](row, rs));
                case "cdate":
                    return (row, rs) => { object v = args[0](row, rs); return v is DateTime ? v : DateTime.Parse(ToText(v)); };
            }
            throw new FormatException("Unknown function " + name + " in " + text);
        }

        private static double ToDouble(object v)
        {
            if (v == null) return 0;
            if (v is string)
            {
                double d;
                if (double.TryParse((string)v, NumberStyles.Any, CultureInfo.CurrentCulture, out d)) return d;
                return double.Parse((string)v, CultureInfo.InvariantCulture);
            }
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        private static bool ToBool(object v)
        {
            if (v == null) return false;
            if (v is bool) return (bool)v;
            if (v is string) return bool.Parse((string)v);
            return ToDouble(v) != 0;
        }

        private static bool Compare(object a, object b, string op)
        {
            int c;
            if (a == null || b == null)
                c = (a == null ? 0 : 1) - (b == null ? 0 : 1);
            else if (a is string || b is string)
            {
                double da, db;
                if (!(a is string) && double.TryParse(ToText(b), out db)) c = ToDouble(a).CompareTo(db);
                else if (!(b is string) && double.TryParse(ToText(a), out da)) c = da.CompareTo(ToDouble(b));
                else c = string.Compare(ToText(a), ToText(b), StringComparison.OrdinalIgnoreCase);
            }
            else if (a is DateTime && b is DateTime) c = ((DateTime)a).CompareTo((DateTime)b);
            else if (a is bool && b is bool) c = ((bool)a).CompareTo((bool)b);
            else c = ToDouble(a).CompareTo(ToDouble(b));
            switch (op)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                default: return c >= 0;
            }
        }
    }
}
