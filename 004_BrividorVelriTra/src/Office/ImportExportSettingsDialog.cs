using System.Windows.Forms;

namespace Brividor.VelriTra.Office
{
    /// <summary>
    /// Lets the user choose the columns to export, the header row, upper case,
    /// the target (Excel or CSV) and the CSV separator.
    /// </summary>
    public partial class ImportExportSettingsDialog : Form
    {
        private string[] fullColumnList;
        private ImportExportOptions options;

        /// <summary>
        /// Starts with every column chosen, in its original order.
        /// </summary>
        public ImportExportSettingsDialog(string[] fullColumnList)
        {
            InitializeComponent();
            this.fullColumnList = fullColumnList;
            Options = new ImportExportOptions(fullColumnList.Length);
        }

        /// <summary>
        /// Set before ShowDialog to show earlier choices; read after OK for the user's choices.
        /// </summary>
        public ImportExportOptions Options
        {
            get
            {
                ImportExportOptions result = new ImportExportOptions();
                for (int i = 0; i < options.Columns.Count; i++)
                {
                    ImportExportColumn column = new ImportExportColumn();
                    column.originalPosition = options.Columns[i].originalPosition;
                    column.useMe = columnsCheckedListBox.GetItemChecked(i);
                    result.Columns.Add(column);
                }
                result.FirstRowIsHeader = firstRowIsHeaderCheckBox.Checked;
                result.ConvertToUppercase = convertToUppercaseCheckBox.Checked;
                result.Mode = excelRadioButton.Checked ? ImportExportMode.Excel : ImportExportMode.CSV;
                result.Separator = separatorTextBox.Text;
                return result;
            }
            set
            {
                options = value;
                columnsCheckedListBox.Items.Clear();
                foreach (ImportExportColumn column in options.Columns)
                    columnsCheckedListBox.Items.Add(fullColumnList[column.originalPosition], column.useMe);
                firstRowIsHeaderCheckBox.Checked = options.FirstRowIsHeader;
                convertToUppercaseCheckBox.Checked = options.ConvertToUppercase;
                excelRadioButton.Checked = options.Mode == ImportExportMode.Excel;
                csvRadioButton.Checked = options.Mode == ImportExportMode.CSV;
                separatorTextBox.Text = options.Separator;
            }
        }
    }
}
