/*
 * Converts one-based column and row numbers into spreadsheet cell references such as "B3", writing
 * columns beyond 26 as two letters.
 */
using System.Runtime;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Brividor.VelriTra.Office
{
    public static class Helpers
    {
        #region Public Methods

        public static string GetExcelColumnString(int columnIndexBaseOne)
        {
            int columnIndex = columnIndexBaseOne - 1;
            if (columnIndex < 26)
            {
                return ((char)(65 + columnIndex)).ToString();
            }
            else
            {
                // Columns past Z are counted from AA: column 53 gives columnIndex 52, mod 26, div
                // 1, rem 0, and so "BA".
                int mod = (columnIndex - 26);
                 int div = mod / 26;
                 int rem = mod % 26;
                
                char char1 = (char)(65 + div);
                char char2 = (char)(65 + rem);
                
                return string.Format("{0}{1}", char1, char2) ;
            }

        }

        public static string GetExcelCellString(int rowBaseOne, int columnIndexBaseOne)
        {
            return string.Format("{0}{1}", GetExcelColumnString(columnIndexBaseOne), rowBaseOne);
        }
        #endregion
    }
}
