/*
 * Exports a two-dimensional object array either to a live Excel workbook through Office automation
 * or to a CSV file that the user picks. The two-argument Export asks the user to choose: Yes goes
 * to Excel and No goes to CSV. The options-based Export first shows a settings dialog. It then
 * builds a new array holding only the chosen columns, with an optional header row and optional
 * uppercasing, and sends it to the same Excel or CSV writer. ExportToExcel switches the thread
 * culture to Excel's UI language while it works and sets the original back on each return path
 * after that switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.IO;
using System.Drawing;
using System.Globalization;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;

namespace Brividor.VelriTra.Office
{
    public static class ExcelExporter
    {
        public static void Export(object[,] array)
        {
            // Comma is the default separator when the caller gives none.
            Export(array, ",");
        }

        public static void Export(object[,] array, string csvSeparator)
        {
            // The answer picks the target: Yes writes to Excel, No writes to CSV and Cancel writes
            // nothing.
            DialogResult result = MessageBox.Show(Properties.Resources.ExportDirectToExcelString, "XLS / CSV",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                ExportToExcel(array);
                return;
            }

            if (result == DialogResult.No)
            {
                ExportInCSV(array, csvSeparator);
                return;
            }
            if (result == DialogResult.Cancel)
            {
                return;
            }
        }

        public static void ExportToExcel(object[,] array)
        {
            ExportToExcel(array, false);
        }
        /// <summary>
        /// firstRowHeaders only changes formatting: row 1 is written like every other row and then
        /// made bold.
        /// </summary>
        public static void ExportToExcel(object[,] array, bool firstRowHeaders)
        {
            //check if Excel is istalled...

            Microsoft.Office.Interop.Excel.Application appCheckCompatibility = null;
            try
            {
                appCheckCompatibility = null;
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("File di interoperabilità di Office non installati, consultare il manuale o contattare l'assistenza");
                return;
            }
            

            // START EXCEL
            Microsoft.Office.Interop.Excel.Application app = null;
            // If Excel cannot be started, a warning with the COM error text is shown and the
            // method returns before the thread culture is touched.
            try
            {
                app = new Microsoft.Office.Interop.Excel.ApplicationClass();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.NoOfficePIAString
                    + "\r\n\r\n" + ex.Message,
                    "Microsoft Office Automation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //the automation API uses the current's thread culture to parse strings into value types.
            //In order to avoid parsing errors, Excel language must be used; StatusBar.Value = "..." 
            //parses a string into a double internally.
            int xlLanguageID = app.LanguageSettings.LanguageID[Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI];
            // The current culture is saved so that each later return can restore it after the
            // switch to Excel's language.
            CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            CultureInfo cultureForCOMAPI = new System.Globalization.CultureInfo(xlLanguageID);
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureForCOMAPI;

            // This check comes after the culture switch, so it restores the saved culture before
            // returning.
            if (app == null)
            {
                MessageBox.Show(Properties.Resources.CantStartExcelString);
                System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
                return;
            }
            app.Visible = true;

            // CREATE WORKSPACE
            Microsoft.Office.Interop.Excel.Workbook workbook = app.Workbooks.Add(Microsoft.Office
                .Interop.Excel.XlWBATemplate.xlWBATWorksheet);
            // Worksheets is 1-based, so index 1 is the first sheet of the new single-sheet
            // workbook.
            Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.
                Worksheet)workbook.Worksheets[1];
            if (worksheet == null)
            {
                MessageBox.Show(Properties.Resources.CantCreateWorksheetString);
                System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
                return;
            }
            

            Exception exception = null;
            int errorsCount = 0;
            // User input in Excel is blocked while cells are filled and turned back on near the
            // end of the method.
            app.Interactive = false;
            Excel.Range range = worksheet.Cells;
            // Every cell is set to text format before any value is written, so Excel stores each
            // value as given; for example "00123" keeps its leading zeros instead of becoming 123.
            range.NumberFormat = "@"; // text format

            // Excel cells are 1-based, so array[0,0] lands in cell (1,1): x is the row and y is
            // the column.
            for (int x = 0; x < array.GetLength(0); x++)
            {
                for (int y = 0; y < (array.GetLength(1)); y++)
                {
                    try
                    {
                        worksheet.Cells[x+1 , y+1] = array[x, y];
                    }
                    catch(Exception ex)
                    {
                        // A failing cell does not stop the export; the count and the last
                        // exception are kept for one summary message after the loop.
                        errorsCount++;
                        exception = ex;
                    }
                }
            }


            //headers bold
            if (firstRowHeaders)
            {
                // Bolds row 1 from column 1 to column (array width + 1), building both corner
                // addresses with Helpers.GetExcelCellString.
                worksheet.get_Range(Helpers.GetExcelCellString(1, 1), Helpers.GetExcelCellString(1, array.GetLength(1) + 1)).Font.Bold = true;
            }

            if (exception != null)
            {
                Win32MessageBox.Show(String.Format("Errors: {0}\r\nLast error: {1}", errorsCount, exception.Message), "", true);
            }

            //automatica column sizing
            worksheet.UsedRange.Columns.AutoFit();

            app.Interactive = true;
            // The culture saved before the switch is restored only after all automation calls have
            // finished.
            System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture; 
            GC.Collect();
        }

        public static void ExportInCSV(object[,] array)
        {
            ExportInCSV(array, ",");
        }
        /// <summary>
        /// Writes one line per array row, ending in CRLF, with cells joined by the separator.
        /// </summary>
        public static void ExportInCSV(object[,] array, string separator)
        {
            SaveFileDialog export = new SaveFileDialog();
            export.Title = "File CSV in cui esportare";
            export.AddExtension = true;
            export.DefaultExt = "csv";
            export.Filter = "Comma Separated Value Files|*.csv";
            // If the save dialog is cancelled, nothing is built or written.
            if (export.ShowDialog() == DialogResult.OK)
            {
                StringBuilder sb = new StringBuilder();
                int iWidth = array.GetLength(1);
                int iHeight = array.GetLength(0);
                // numberOfCommas is the index of the last column; that cell ends the line instead
                // of taking a separator, so a 3-column row ["a","b","c"] becomes "a,b,c" followed
                // by CRLF.
                int numberOfCommas = iWidth - 1;
                string cellContent = null;

                for (int y = 0; y < iHeight; y++)
                {
                    for (int x = 0; x < iWidth; x++)
                    {
                        // Null cells become empty text so each row keeps its column count: ["a",
                        // null, "c"] gives "a,,c".
                        if (array[y, x] != null)
                            cellContent = array[y, x].ToString();
                        else
                            cellContent = "";

                        //remove newlines:
                        if (cellContent.Contains("\r\n"))
                            cellContent = cellContent.Replace("\r\n", " ");
                        // "\r\n" is replaced first, so a Windows line break becomes one space, not
                        // two: "x\r\ny" gives "x y".
                        if (cellContent.Contains("\r"))
                            cellContent = cellContent.Replace("\r", " ");
                        if (cellContent.Contains("\n"))
                            cellContent = cellContent.Replace("\n", " ");

                        if (x != numberOfCommas)
                            sb = sb.AppendFormat("{0}{1}", cellContent, separator);
                        else
                            sb = sb.AppendFormat("{0}\r\n", cellContent);
                    }
                }
                // Encoding.UTF8 with File.WriteAllText writes a byte order mark; write failures
                // are shown in a message box instead of being thrown to the caller.
                try
                { File.WriteAllText(export.FileName, sb.ToString(), Encoding.UTF8); }
                catch (Exception ex)
                { MessageBox.Show("Error: " + ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Hand); }
            }
        }


        /// <summary>
        /// Returns the options to keep for the next call; on Cancel it returns the options passed
        /// in, unchanged, which may be null.
        /// </summary>
        public static ImportExportOptions Export(object[,] fullArray, string[] fullColumnList, ImportExportOptions options)
        {
            ImportExportSettingsDialog settingsDialog = new ImportExportSettingsDialog(fullColumnList);
            // Options from an earlier call prefill the dialog; when null, the dialog keeps its own
            // defaults.
            if (options != null)
                settingsDialog.Options = options;
            if (settingsDialog.ShowDialog() == DialogResult.Cancel)
            {
                settingsDialog.Dispose();
                return options; //return old options
            }
            // Options are read before Dispose, and both the Cancel and OK paths dispose the
            // dialog.
            options = settingsDialog.Options;
            settingsDialog.Dispose();
    
            List<int> columnIndexesToExport = options.ColumnIndexesToExport;
            // The header adds one row: 5 data rows with FirstRowIsHeader give 6 rows, with the
            // header at row 0 and data rows 1 to 5 read from fullArray rows 0 to 4.
            int rowNumber = fullArray.GetLength(0) + (options.FirstRowIsHeader ? 1 : 0);
            // ColumnIndexesToExport maps each output column to a source column; [2, 0] takes
            // output column 0 from source column 2 and output column 1 from source column 0.
            int colNumber = options.ColumnCountToExport;
            object[,] safeArray = new object[rowNumber, colNumber];

            int safeIndex = 0;
            if (options.FirstRowIsHeader)
            { 
                for (int colIndex = 0; colIndex < colNumber; colIndex++)
                    safeArray[0, colIndex] = fullColumnList[columnIndexesToExport[colIndex]];
                safeIndex++;
            }
            // The source row counter is separate from safeIndex because the header row shifts
            // output rows down by one.
            int fullArrayCounter = 0;
            for (; safeIndex < rowNumber; safeIndex++)
            {
                for (int colIndex = 0; colIndex < colNumber; colIndex++)
                {
                     safeArray[safeIndex, colIndex] = fullArray[fullArrayCounter, columnIndexesToExport[colIndex]];
                }
                fullArrayCounter++;
            }
            //end columns counter loop

            if (options.ConvertToUppercase)
            {
                // Uppercasing covers the header row too and touches only string values; numbers,
                // dates and nulls stay as they are.
                for (safeIndex = 0; safeIndex < rowNumber; safeIndex++)
                {
                    for (int colIndex = 0; colIndex < colNumber; colIndex++)
                    {
                        object obj = safeArray[safeIndex, colIndex];
                        if (obj is string)
                            safeArray[safeIndex, colIndex] = ((string)obj).ToUpper();
                    }
                }
            }

            // The Excel path receives FirstRowIsHeader so it can bold the header; the CSV path
            // uses the separator chosen in the dialog.
            if (options.Mode == ImportExportMode.Excel)
                ExportToExcel(safeArray, options.FirstRowIsHeader);
            else
                ExportInCSV(safeArray, options.Separator);

            return options;
        }
    }//end class

}//end namespace
