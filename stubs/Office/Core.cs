// Stands in for Microsoft.Office.Core (office.dll, the shared Office library): only the language
// settings that Excel's automation hands out, answering with this machine's UI culture.
using System.Globalization;

namespace Microsoft.Office.Core
{
    public enum MsoAppLanguageID
    {
        msoLanguageIDInstall = 1,
        msoLanguageIDUI = 2,
        msoLanguageIDHelp = 3,
        msoLanguageIDExeMode = 4,
        msoLanguageIDUIPrevious = 5
    }

    public class LanguageSettings
    {
        private readonly LanguageIDs languageID = new LanguageIDs();

        /// <summary>Indexed like the COM property: LanguageID[msoLanguageIDUI] is a culture's LCID.</summary>
        public LanguageIDs LanguageID
        {
            get { return languageID; }
        }

        public class LanguageIDs
        {
            public int this[MsoAppLanguageID id]
            {
                get { return CultureInfo.CurrentUICulture.LCID; }
            }
        }
    }
}
