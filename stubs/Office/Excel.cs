// Stands in for Microsoft Excel and its automation library (Microsoft.Office.Interop.Excel): only the
// members Brividor.VelriTra calls. There is no COM under Mono, so `new ApplicationClass()` makes an
// in-process Excel: made Visible it shows the active worksheet's cells in a plain grid window, and when
// EXCEL_STORE names a file every change of a cell (value, bold, number format) rewrites that file
// (XML, one element per cell), so an export can be seen and read.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate
    {
        xlWBATChart = -4109,
        xlWBATExcel4IntlMacroSheet = 4,
        xlWBATExcel4MacroSheet = 3,
        xlWBATWorksheet = -4167
    }

    public class Application
    {
        private readonly LanguageSettings languageSettings = new LanguageSettings();
        private readonly Workbooks workbooks;
        private ExcelWindow window;
        private bool visible;

        public Application()
        {
            workbooks = new Workbooks(this);
            Interactive = true;
        }

        public LanguageSettings LanguageSettings { get { return languageSettings; } }
        public Workbooks Workbooks { get { return workbooks; } }
        /// <summary>
        /// Interactive is only stored here and changes nothing, whereas Excel blocks keyboard and
        /// mouse input while it is false.
        /// </summary>
        public bool Interactive { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (value && (window == null || window.IsDisposed))
                {
                    window = new ExcelWindow();
                    window.Show(ActiveSheet);
                }
                else if (!value && window != null && !window.IsDisposed)
                    window.Hide();
            }
        }

        internal Worksheet ActiveSheet
        {
            get { return workbooks.list.Count == 0 ? null : workbooks.list[workbooks.list.Count - 1].sheets[0]; }
        }

        /// <summary>Called by a worksheet after each change: refreshes the window and the file.</summary>
        internal void Changed(Worksheet sheet)
        {
            if (window != null && !window.IsDisposed && visible)
                window.Show(ActiveSheet);
            string path = Environment.GetEnvironmentVariable("EXCEL_STORE");
            if (string.IsNullOrEmpty(path))
                return;
            XElement root = new XElement("Excel");
            for (int w = 0; w < workbooks.list.Count; w++)
            {
                XElement book = new XElement("Workbook", new XAttribute("Name", "Book" + (w + 1)));
                foreach (Worksheet s in workbooks.list[w].sheets)
                    book.Add(s.ToXml());
                root.Add(book);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            new XDocument(root).Save(path);
        }
    }

    /// <summary>What `new Excel.ApplicationClass()` makes.</summary>
    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        private readonly Application application;
        internal readonly List<Workbook> list = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public int Count { get { return list.Count; } }

        /// <summary>A new workbook with one empty worksheet.</summary>
        public Workbook Add(object template)
        {
            // The template argument is ignored: every new workbook gets exactly one worksheet
            // named Sheet1, whereas Excel makes a chart or macro sheet when one of those templates
            // is passed.
            Workbook workbook = new Workbook(application);
            list.Add(workbook);
            application.Changed(workbook.sheets[0]);
            return workbook;
        }
    }

    public class Workbook
    {
        internal readonly List<Worksheet> sheets = new List<Worksheet>();
        private readonly Sheets worksheets;

        internal Workbook(Application application)
        {
            sheets.Add(new Worksheet(application, "Sheet1"));
            worksheets = new Sheets(this);
        }

        public Sheets Worksheets { get { return worksheets; } }
    }

    public class Sheets
    {
        private readonly Workbook workbook;

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count { get { return workbook.sheets.Count; } }

        /// <summary>1-based, or by name, as in Excel.</summary>
        public object this[object index]
        {
            get
            {
                // A name that matches no sheet gives null in this stub, unlike Excel, which
                // throws. A number out of range throws ArgumentOutOfRangeException rather than a
                // COM error.
                if (index is string)
                    return workbook.sheets.Find(s => s.Name == (string)index);
                return workbook.sheets[Convert.ToInt32(index) - 1];
            }
        }
    }

    public class Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        private readonly Application application;
        internal readonly SortedDictionary<long, object> values = new SortedDictionary<long, object>();
        /// <summary>Formats set on ranges, in order; the last one covering a cell wins.</summary>
        internal readonly List<KeyValuePair<Range, string>> numberFormats = new List<KeyValuePair<Range, string>>();
        internal readonly List<KeyValuePair<Range, bool>> boldRanges = new List<KeyValuePair<Range, bool>>();

        internal Worksheet(Application application, string name)
        {
            this.application = application;
            Name = name;
        }

        public string Name { get; set; }

        public Range Cells { get { return new Range(this, 1, 1, MaxRows, MaxColumns); } }

        /// <summary>
        /// This always starts at A1, always covers at least one cell, and counts only cells that
        /// hold a value. Excel's used range starts at the first used cell and also counts cells
        /// that only carry formatting.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int rows = 1, columns = 1;
                foreach (long key in values.Keys)
                {
                    rows = Math.Max(rows, (int)(key / (MaxColumns + 1)));
                    columns = Math.Max(columns, (int)(key % (MaxColumns + 1)));
                }
                return new Range(this, 1, 1, rows, columns);
            }
        }

        /// <summary>A range between two cells named like "A1" and "C4".</summary>
        public Range get_Range(object cell1, object cell2)
        {
            // Only single-cell addresses such as "B3" are read, and anything else throws, for
            // example "A1:C4" given as cell1. Excel also accepts "A1:C4", defined names and Range
            // objects.
            int r1, c1, r2, c2;
            ParseCell((string)cell1, out r1, out c1);
            if (cell2 == null)
            {
                r2 = r1;
                c2 = c1;
            }
            else
                ParseCell((string)cell2, out r2, out c2);
            return new Range(this, Math.Min(r1, r2), Math.Min(c1, c2), Math.Max(r1, r2), Math.Max(c1, c2));
        }

        internal static void ParseCell(string cell, out int row, out int column)
        {
            int i = 0;
            column = 0;
            while (i < cell.Length && char.IsLetter(cell[i]))
                column = column * 26 + (char.ToUpperInvariant(cell[i++]) - 'A' + 1);
            row = int.Parse(cell.Substring(i), CultureInfo.InvariantCulture);
            if (column < 1 || column > MaxColumns || row < 1 || row > MaxRows)
                throw new ArgumentException("Not a cell: " + cell);
        }

        internal static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        internal static long Key(int row, int column)
        {
            return (long)row * (MaxColumns + 1) + column;
        }

        internal object GetValue(int row, int column)
        {
            object value;
            return values.TryGetValue(Key(row, column), out value) ? value : null;
        }

        internal void SetValue(int row, int column, object value)
        {
            if (value == null)
                values.Remove(Key(row, column));
            else
                values[Key(row, column)] = value;
            application.Changed(this);
        }

        internal bool IsBold(int row, int column)
        {
            bool bold = false;
            foreach (KeyValuePair<Range, bool> pair in boldRanges)
            {
                if (pair.Key.Contains(row, column))
                    bold = pair.Value;
            }
            return bold;
        }

        internal string NumberFormat(int row, int column)
        {
            string format = "General";
            foreach (KeyValuePair<Range, string> pair in numberFormats)
            {
                if (pair.Key.Contains(row, column))
                    format = pair.Value;
            }
            return format;
        }

        internal void FormatChanged()
        {
            application.Changed(this);
        }

        internal XElement ToXml()
        {
            XElement sheet = new XElement("Worksheet", new XAttribute("Name", Name));
            foreach (KeyValuePair<long, object> pair in values)
            {
                int row = (int)(pair.Key / (MaxColumns + 1)), column = (int)(pair.Key % (MaxColumns + 1));
                XElement cell = new XElement("Cell", new XAttribute("Ref", ColumnName(column) + row),
                    new XAttribute("Row", row), new XAttribute("Column", column),
                    new XAttribute("Type", pair.Value.GetType().Name), Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                if (IsBold(row, column))
                    cell.Add(new XAttribute("Bold", "true"));
                if (NumberFormat(row, column) != "General")
                    cell.Add(new XAttribute("NumberFormat", NumberFormat(row, column)));
                sheet.Add(cell);
            }
            return sheet;
        }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        internal readonly int row1, column1, row2, column2;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2)
        {
            this.sheet = sheet;
            this.row1 = row1;
            this.column1 = column1;
            this.row2 = row2;
            this.column2 = column2;
        }

        internal bool Contains(int row, int column)
        {
            return row >= row1 && row <= row2 && column >= column1 && column <= column2;
        }

        /// <summary>The cell at 1-based row and column inside this range; setting it sets the cell's value.</summary>
        public object this[object rowIndex, object columnIndex]
        {
            get
            {
                int row = row1 + Convert.ToInt32(rowIndex) - 1, column = column1 + Convert.ToInt32(columnIndex) - 1;
                return new Range(sheet, row, column, row, column);
            }
            set
            {
                int row = row1 + Convert.ToInt32(rowIndex) - 1, column = column1 + Convert.ToInt32(columnIndex) - 1;
                Range cell = value as Range;
                sheet.SetValue(row, column, cell != null ? cell.Value2 : value);
            }
        }

        /// <summary>The top-left cell's value when read; every cell of the range when set.</summary>
        public object Value2
        {
            // For a range of several cells this gives only the top-left value, whereas Excel
            // returns a two-dimensional array holding all of them.
            get { return sheet.GetValue(row1, column1); }
            set
            {
                for (int r = row1; r <= row2; r++)
                    for (int c = column1; c <= column2; c++)
                        sheet.SetValue(r, c, value);
            }
        }

        /// <summary>
        /// Here Value is the same as Value2. In Excel, Value gives dates as DateTime and currency
        /// as decimal, while Value2 gives both as double.
        /// </summary>
        public object Value
        {
            get { return Value2; }
            set { Value2 = value; }
        }

        public object NumberFormat
        {
            // This gives the top-left cell's format, whereas Excel gives null when the cells of
            // the range have different formats.
            get { return sheet.NumberFormat(row1, column1); }
            set
            {
                sheet.numberFormats.Add(new KeyValuePair<Range, string>(this, Convert.ToString(value, CultureInfo.InvariantCulture)));
                sheet.FormatChanged();
            }
        }

        public Font Font { get { return new Font(sheet, this); } }

        /// <summary>
        /// This gives the range itself rather than a range of whole columns, as Excel does.
        /// </summary>
        public Range Columns { get { return this; } }

        public int Row { get { return row1; } }
        public int Column { get { return column1; } }

        /// <summary>Widths follow the contents in the grid window by themselves; nothing to do here.</summary>
        public object AutoFit()
        {
            return true;
        }
    }

    public class Font
    {
        private readonly Worksheet sheet;
        private readonly Range range;

        internal Font(Worksheet sheet, Range range)
        {
            this.sheet = sheet;
            this.range = range;
        }

        public object Bold
        {
            // Like NumberFormat, this reads only the top-left cell, whereas Excel gives null when
            // the range is partly bold.
            get { return sheet.IsBold(range.row1, range.column1); }
            set
            {
                sheet.boldRanges.Add(new KeyValuePair<Range, bool>(range, Convert.ToBoolean(value)));
                sheet.FormatChanged();
            }
        }
    }

    /// <summary>Excel's window: the active worksheet's used cells in a grid, bold where the cell is bold.</summary>
    internal class ExcelWindow : Form
    {
        private readonly DataGridView grid = new DataGridView();
        private System.Drawing.Font boldFont;

        internal ExcelWindow()
        {
            Text = "Microsoft Excel (stand-in)";
            Size = new Size(720, 420);
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersWidth = 50;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            Controls.Add(grid);
            boldFont = new System.Drawing.Font(grid.Font, FontStyle.Bold);
        }

        internal void Show(Worksheet sheet)
        {
            if (sheet == null)
            {
                Show();
                return;
            }
            Text = "Microsoft Excel (stand-in) - " + sheet.Name;
            Range used = sheet.UsedRange;
            while (grid.Columns.Count < used.column2)
            {
                int column = grid.Columns.Count + 1;
                grid.Columns.Add("C" + column, Worksheet.ColumnName(column));
            }
            if (grid.RowCount < used.row2)
                grid.RowCount = used.row2;
            for (int r = 1; r <= used.row2; r++)
            {
                grid.Rows[r - 1].HeaderCell.Value = r.ToString(CultureInfo.InvariantCulture);
                for (int c = 1; c <= used.column2; c++)
                {
                    DataGridViewCell cell = grid.Rows[r - 1].Cells[c - 1];
                    object value = sheet.GetValue(r, c);
                    cell.Value = value == null ? null : value.ToString();
                    cell.Style.Font = sheet.IsBold(r, c) ? boldFont : null;
                }
            }
            if (!Visible)
                Show();
        }
    }
}
