// Stand-in for Microsoft.Reporting.WinForms' ReportDataSource, its collection and ReportParameter (part of
// Microsoft's report viewer): plain holders with the members the statistics program uses.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        public ReportDataSource() { }

        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        /// <summary>The report's DataSet name this data feeds.</summary>
        public string Name { get; set; }

        /// <summary>A BindingSource, DataTable, DataView or any IEnumerable of objects.</summary>
        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        public ReportDataSource this[string name]
        {
            get
            {
                foreach (ReportDataSource source in this)
                    if (source.Name == name)
                        return source;
                return null;
            }
        }
    }

    public class ReportParameter
    {
        public ReportParameter() { Values = new List<string>(); }

        public ReportParameter(string name) : this() { Name = name; }

        public ReportParameter(string name, string value) : this(name) { Values.Add(value); }

        public ReportParameter(string name, string[] values) : this(name) { Values.AddRange(values); }

        public string Name { get; set; }

        public List<string> Values { get; private set; }
    }
}
