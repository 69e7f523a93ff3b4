using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Brividor.VelriTra.Office
{
    /// <summary>
    /// Options of an export: which columns and in which order, header row,
    /// upper case, target (Excel or CSV) and CSV separator.
    /// Serializable, so the caller can keep the user's last choice.
    /// </summary>
    [Serializable]
    public class ImportExportOptions
    {
        private List<ImportExportColumn> columns = new List<ImportExportColumn>();
        private bool firstRowIsHeader = true;
        private bool convertToUppercase = false;
        private ImportExportMode mode = ImportExportMode.Excel;
        private string separator = ",";

        /// <summary>
        /// A public parameterless constructor is required by XmlSerializer.
        /// </summary>
        public ImportExportOptions()
        {
        }

        /// <summary>
        /// Every column exported, in its original order.
        /// </summary>
        public ImportExportOptions(int columnCount)
        {
            for (int i = 0; i < columnCount; i++)
            {
                ImportExportColumn column = new ImportExportColumn();
                column.originalPosition = i;
                column.useMe = true;
                columns.Add(column);
            }
        }

        /// <summary>
        /// Export order: each element names a column of the full list by its original position.
        /// </summary>
        public List<ImportExportColumn> Columns
        {
            get { return columns; }
            set { columns = value; }
        }

        public bool FirstRowIsHeader
        {
            get { return firstRowIsHeader; }
            set { firstRowIsHeader = value; }
        }

        public bool ConvertToUppercase
        {
            get { return convertToUppercase; }
            set { convertToUppercase = value; }
        }

        public ImportExportMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public string Separator
        {
            get { return separator; }
            set { separator = value; }
        }

        /// <summary>
        /// Original positions of the chosen columns, in export order.
        /// </summary>
        [XmlIgnore]
        public List<int> ColumnIndexesToExport
        {
            get
            {
                List<int> indexes = new List<int>();
                foreach (ImportExportColumn column in columns)
                {
                    if (column.useMe)
                        indexes.Add(column.originalPosition);
                }
                return indexes;
            }
        }

        [XmlIgnore]
        public int ColumnCountToExport
        {
            get { return ColumnIndexesToExport.Count; }
        }
    }
}
