// Stand-in for Microsoft.Reporting.WinForms.LocalReport (Microsoft's local report processor), the members the
// statistics program calls. The definition is an .rdlc (RDL 2005 or later; element names are read without
// their namespace) taken from an embedded resource or from LoadReportDefinition. Processing checks what the
// real processor checks before rendering: every parameter set is defined, every defined parameter without a
// default has a value, and every DataSet has a data source. Rendering evaluates, as text: the report's text
// boxes outside tables, then each Table: header rows once, for each group (TableGroups, in order) its header
// rows, the detail rows for each data row, its footer rows, then the table's footer rows (rows whose
// Visibility/Hidden is true are left out). Values are
// expressions (see Expression) over the DataSet's fields, the parameters and aggregates of the current scope.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
        private string reportEmbeddedResource;
        private string loadedDefinition;

        public ReportDataSourceCollection DataSources { get { return dataSources; } }

        /// <summary>
        /// The value is only stored and nothing in this stub reads it, unlike the real LocalReport,
        /// where it decides whether external images are loaded.
        /// </summary>
        public bool EnableExternalImages { get; set; }

        /// <summary>
        /// Name of the manifest resource holding the .rdlc; setting it drops a definition loaded
        /// with LoadReportDefinition.
        /// </summary>
        public string ReportEmbeddedResource
        {
            get { return reportEmbeddedResource; }
            set
            {
                reportEmbeddedResource = value;
                if (!string.IsNullOrEmpty(value))
                    loadedDefinition = null;
            }
        }

        public void LoadReportDefinition(TextReader reader)
        {
            loadedDefinition = reader.ReadToEnd();
        }

        public void SetParameters(ReportParameter parameter)
        {
            SetParameters(new[] { parameter });
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            XmlDocument doc = LoadDefinition();
            List<string> defined = new List<string>();
            foreach (XmlElement p in Elements(doc.DocumentElement, "ReportParameter"))
                defined.Add(p.GetAttribute("Name"));
            foreach (ReportParameter p in parameters)
            {
                if (!defined.Contains(p.Name))
                    throw new LocalProcessingException(string.Format("An attempt was made to set a report parameter '{0}' that is not defined in this report.", p.Name));
                // Only the first value is kept, so a multivalue parameter loses its other values,
                // which the real LocalReport passes on to the report as an array.
                this.parameters[p.Name] = p.Values.Count > 0 ? p.Values[0] : null;
            }
        }

        private XmlDocument LoadDefinition()
        {
            string xml = loadedDefinition;
            if (xml == null)
            {
                if (string.IsNullOrEmpty(reportEmbeddedResource))
                    throw new LocalProcessingException("The report definition for report 'Report' has not been specified.");
                Stream stream = null;
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (assembly.IsDynamic) continue;
                    stream = assembly.GetManifestResourceStream(reportEmbeddedResource);
                    if (stream != null) break;
                }
                if (stream == null)
                    throw new LocalProcessingException(string.Format("The report definition for report '{0}' has not been specified.", reportEmbeddedResource));
                using (StreamReader reader = new StreamReader(stream))
                    xml = reader.ReadToEnd();
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(xml);
            }
            catch (XmlException ex)
            {
                throw new LocalProcessingException("The definition of the report is invalid. " + ex.Message);
            }
            return doc;
        }

        internal static IEnumerable<XmlElement> Elements(XmlNode parent, string localName)
        {
            foreach (XmlNode n in parent.SelectNodes(".//*[local-name()='" + localName + "']"))
                yield return (XmlElement)n;
        }

        internal static XmlElement Child(XmlNode parent, string localName)
        {
            if (parent == null) return null;
            foreach (XmlNode n in parent.ChildNodes)
                if (n is XmlElement && n.LocalName == localName)
                    return (XmlElement)n;
            return null;
        }

        internal static IEnumerable<XmlElement> Children(XmlNode parent, string localName)
        {
            if (parent == null) yield break;
            foreach (XmlNode n in parent.ChildNodes)
                if (n is XmlElement && n.LocalName == localName)
                    yield return (XmlElement)n;
        }

        /// <summary>
        /// Processes the report and returns it as text.
        /// </summary>
        internal string RenderText()
        {
            XmlDocument doc = LoadDefinition();
            XmlElement root = doc.DocumentElement;

            Dictionary<string, string> values = new Dictionary<string, string>();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Parameters:");
            foreach (XmlElement p in Elements(root, "ReportParameter"))
            {
                string name = p.GetAttribute("Name");
                string value;
                if (!parameters.TryGetValue(name, out value))
                {
                    XmlElement def = Child(p, "DefaultValue");
                    if (def == null)
                        throw new LocalProcessingException(string.Format("The '{0}' parameter is missing a value", name));
                    // A default written as an expression (starting with "=") is kept as literal
                    // text here, while the real processor evaluates it.
                    value = def.InnerText.Trim();
                }
                values[name] = value;
                sb.AppendLine(string.Format("  {0} = {1}", name, value));
            }

            // Data sets: fields and rows from the data source of the same name.
            Dictionary<string, DataScope> dataSets = new Dictionary<string, DataScope>();
            foreach (XmlElement ds in Elements(root, "DataSet"))
            {
                string name = ds.GetAttribute("Name");
                ReportDataSource source = dataSources[name];
                if (source == null)
                    throw new LocalProcessingException(string.Format("A data source instance has not been supplied for the data source '{0}'.", name));
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (XmlElement f in Elements(ds, "Field"))
                {
                    XmlElement dataField = Child(f, "DataField");
                    fields[f.GetAttribute("Name")] = dataField != null ? dataField.InnerText.Trim() : f.GetAttribute("Name");
                }
                dataSets[name] = new DataScope(fields, Rows(source.Value));
            }
            string firstDataSet = null;
            foreach (string name in dataSets.Keys) { firstDataSet = name; break; }

            // Free text boxes (page header, body, page footer) in the scope of the first data set.
            DataScope reportScope = firstDataSet != null ? dataSets[firstDataSet] : new DataScope(new Dictionary<string, string>(), new List<object>());
            sb.AppendLine();
            foreach (XmlElement textbox in Elements(root, "Textbox"))
            {
                if (InsideTable(textbox)) continue;
                string text = Evaluate(textbox, values, reportScope, reportScope.Rows, reportScope.Rows.Count > 0 ? reportScope.Rows[0] : null);
                if (!string.IsNullOrEmpty(text))
                    sb.AppendLine(text);
            }

            foreach (XmlElement table in Elements(root, "Table"))
            {
                XmlElement dsName = Child(table, "DataSetName");
                string dataSetName = dsName != null ? dsName.InnerText.Trim() : firstDataSet;
                DataScope scope;
                if (dataSetName == null || !dataSets.TryGetValue(dataSetName, out scope))
                    throw new LocalProcessingException(string.Format("The table '{0}' refers to the dataset '{1}', which does not exist.", table.GetAttribute("Name"), dataSetName));
                List<string[]> lines = new List<string[]>();
                TableRows(Child(table, "Header"), values, scope, scope.Rows, lines);
                List<XmlElement> groups = new List<XmlElement>(Children(Child(table, "TableGroups"), "TableGroup"));
                RenderGroup(table, groups, 0, values, scope, scope.Rows, lines);
                TableRows(Child(table, "Footer"), values, scope, scope.Rows, lines);
                sb.AppendLine();
                sb.AppendLine(string.Format("[{0}: {1} rows of {2}]", table.GetAttribute("Name"), scope.Rows.Count, dataSetName));
                AppendColumns(sb, lines);
            }
            return sb.ToString();
        }

        private static bool InsideTable(XmlElement element)
        {
            for (XmlNode n = element.ParentNode; n != null; n = n.ParentNode)
                if (n.LocalName == "Table") return true;
            return false;
        }

        private void RenderGroup(XmlElement table, List<XmlElement> groups, int level, Dictionary<string, string> values, DataScope scope, List<object> rows, List<string[]> lines)
        {
            if (level == groups.Count)
            {
                XmlElement details = Child(table, "Details");
                foreach (object row in rows)
                    TableRows(details, values, scope, new List<object> { row }, lines);
                return;
            }
            XmlElement group = groups[level];
            XmlElement grouping = Child(group, "Grouping");
            List<string> keys = new List<string>();
            Dictionary<string, List<object>> parts = new Dictionary<string, List<object>>();
            foreach (object row in rows)
            {
                string key = "";
                foreach (XmlElement ge in Elements(grouping, "GroupExpression"))
                    key += Expression.ToText(new Expression(ge.InnerText, values, scope, new List<object> { row }, row).Evaluate()) + "\u0001";
                if (!parts.ContainsKey(key))
                {
                    keys.Add(key);
                    parts[key] = new List<object>();
                }
                parts[key].Add(row);
            }
            foreach (string key in keys)
            {
                TableRows(Child(group, "Header"), values, scope, parts[key], lines);
                RenderGroup(table, groups, level + 1, values, scope, parts[key], lines);
                TableRows(Child(group, "Footer"), values, scope, parts[key], lines);
            }
        }

        private void TableRows(XmlElement section, Dictionary<string, string> values, DataScope scope, List<object> rows, List<string[]> lines)
        {
            if (section == null) return;
            object current = rows.Count > 0 ? rows[0] : null;
            foreach (XmlElement tableRow in Elements(section, "TableRow"))
            {
                // A row whose Visibility/Hidden expression is true is left out.
                XmlElement hidden = Child(Child(tableRow, "Visibility"), "Hidden");
                if (hidden != null && Expression.ToText(new Expression(hidden.InnerText, values, scope, rows, current).Evaluate()) == "True")
                    continue;
                List<string> cells = new List<string>();
                foreach (XmlElement cell in Elements(tableRow, "TableCell"))
                {
                    string text = "";
                    foreach (XmlElement textbox in Elements(cell, "Textbox"))
                        text += Evaluate(textbox, values, scope, rows, current);
                    cells.Add(text);
                }
                lines.Add(cells.ToArray());
            }
        }

        private static string Evaluate(XmlElement textbox, Dictionary<string, string> values, DataScope scope, List<object> rows, object current)
        {
            XmlElement valueElement = Child(textbox, "Value");
            if (valueElement == null)
            {
                // RDL 2008 and later keep the value in Paragraphs/TextRuns.
                StringBuilder sb = new StringBuilder();
                foreach (XmlElement v in Elements(textbox, "Value"))
                    sb.Append(Evaluate(v.InnerText, textbox, values, scope, rows, current));
                return sb.ToString();
            }
            return Evaluate(valueElement.InnerText, textbox, values, scope, rows, current);
        }

        private static string Evaluate(string expression, XmlElement textbox, Dictionary<string, string> values, DataScope scope, List<object> rows, object current)
        {
            string format = null;
            XmlElement style = Child(textbox, "Style");
            XmlElement formatElement = Child(style, "Format");
            if (formatElement != null) format = formatElement.InnerText.Trim();
            try
            {
                object value = new Expression(expression, values, scope, rows, current).Evaluate();
                // A Format given as an expression (starting with "=") is ignored here, whereas the
                // real processor evaluates it and applies the result.
                if (value is IFormattable && !string.IsNullOrEmpty(format) && !format.StartsWith("="))
                    return ((IFormattable)value).ToString(format, null);
                return Expression.ToText(value);
            }
            catch (Exception)
            {
                // Every failure becomes #Error here, including expressions that do not parse; the
                // real processor reports an expression that does not compile as a processing error
                // instead of rendering the report.
                return "#Error";
            }
        }

        private static void AppendColumns(StringBuilder sb, List<string[]> lines)
        {
            List<int> widths = new List<int>();
            foreach (string[] line in lines)
                for (int i = 0; i < line.Length; i++)
                {
                    int w = line[i].Replace("\r\n", " ").Length;
                    if (i >= widths.Count) widths.Add(w);
                    else if (w > widths[i]) widths[i] = w;
                }
            foreach (string[] line in lines)
            {
                StringBuilder l = new StringBuilder();
                for (int i = 0; i < line.Length; i++)
                {
                    if (i > 0) l.Append(" | ");
                    l.Append(line[i].Replace("\r\n", " ").PadRight(widths[i]));
                }
                sb.AppendLine(l.ToString().TrimEnd());
            }
        }

        /// <summary>
        /// The items of a data source value: a BindingSource or any IList/IEnumerable, a DataTable
        /// (its default view) or a DataSet's first table.
        /// </summary>
        private static List<object> Rows(object value)
        {
            List<object> rows = new List<object>();
            if (value is DataSet) value = ((DataSet)value).Tables.Count > 0 ? ((DataSet)value).Tables[0] : null;
            if (value is DataTable) value = ((DataTable)value).DefaultView;
            IEnumerable items = value as IEnumerable;
            if (items == null && value is IListSource) items = ((IListSource)value).GetList();
            if (items != null)
                foreach (object item in items)
                    rows.Add(item);
            return rows;
        }
    }

    /// <summary>
    /// A DataSet's fields (name to data member) and rows.
    /// </summary>
    internal class DataScope
    {
        public DataScope(Dictionary<string, string> fields, List<object> rows)
        {
            Fields = fields;
            Rows = rows;
        }

        public Dictionary<string, string> Fields { get; private set; }

        public List<object> Rows { get; private set; }

        public object FieldValue(object row, string field)
        {
            if (row == null) return null;
            string member;
            if (!Fields.TryGetValue(field, out member))
                throw new InvalidOperationException("The expression refers to the field '" + field + "', which does not exist in the data set.");
            PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(member, true);
            if (property == null) return null;
            object value = property.GetValue(row);
            return value == DBNull.Value ? null : value;
        }
    }
}
