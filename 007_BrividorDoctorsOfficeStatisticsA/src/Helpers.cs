/*
 * Gathers static utilities for the reports. Three methods load an embedded report definition as
 * XML, rewrite it (localized strings, a named element's content, or matching content) and reload
 * it into the viewer. Alongside them are a registry lookup of the install directory, an Easter and
 * holiday calendar, and gender and age derivations for patients. The three rewriters share one
 * pattern: read the stream named by ReportEmbeddedResource, edit the XmlDocument, clear that name,
 * then call LoadReportDefinition with the edited XML. A second rewrite on the same viewer
 * therefore finds no resource name unless it is set again.
 */
namespace Brividor.DoctorsOffice.StatisticsAndReports {
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Reporting.WinForms;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;

public static class Helpers {


    /// <summary>
    /// A named holiday; year 0 stands for the current year. Month and day must form a valid date
    /// for that year, or the DateTime constructor throws.
    /// </summary>
    public class Festivita {
        public Festivita(string name, int day, int month, int year = 0) {
            if (year == 0)
                year = DateTime.Now.Year;
            this.Date = new DateTime(year, month, day);
            this.Name = name;
        }
        public DateTime Date { get; set; }
        public string Name { get; set; }
    }


        /// <summary>
        /// Each Value, ToolTip or Label element that carries an rd:LocID attribute and non-empty
        /// text gets the resource string with that ID; a missing or empty string keeps the original
        /// text.
        /// </summary>
        public static void LocalizeReport(ReportViewer reportViewer) {

            ResourceManager res = Brividor.DoctorsOffice.StatisticsAndReports.Reports.ReportsResource.ResourceManager;

            LocalReport report = reportViewer.LocalReport;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            XmlNamespaceManager xnm;

            try {
                using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(report.ReportEmbeddedResource))
                    doc.Load(s);
            }
            catch (XmlException) {
                // Malformed XML leaves the report as it was, unlocalized.
                return;
            }


            xnm = new XmlNamespaceManager(doc.NameTable);
            xnm.AddNamespace("nm", "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition");
            xnm.AddNamespace("rd", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");

            foreach (string name in new string[] { "Value", "ToolTip", "Label" }) 
                {
                    foreach (XmlNode node in doc.DocumentElement.SelectNodes(
                        string.Format("//nm:{0}[@rd:LocID]", name), xnm)) {
                        string text = node.InnerText;
                        if (!string.IsNullOrEmpty(text)) {
                            try {
                                // GetString looks the ID up for the current UI culture, falling
                                // back to neutral resources.
                                string s = res.GetString(node.Attributes["rd:LocID"].Value);
                                if (!string.IsNullOrEmpty(s)) {
                                    node.InnerText = s;
                                }
                            }
                            catch (InvalidOperationException) {
                                // happens when non-string resource is requested
                            }
                        }
                    }
            }

            // Cleared before loading, so the edited XML, not the embedded stream, becomes the
            // definition.
            report.ReportEmbeddedResource = string.Empty;

            using (StringReader strRdr = new StringReader(doc.DocumentElement.OuterXml)) {
                report.LoadReportDefinition(strRdr);
            }
        }

        /// <summary>
        /// Get the where the db files and report directory are,
        /// from registry installation path
        /// </summary>
        internal static string ApplicationDirectory {
            // Reads InstallationDirectory under baseKey; Registry.GetValue returns the empty
            // default when the value is missing and null when the key itself does not exist.
            get {
                return (string)Microsoft.Win32.Registry.GetValue(baseKey,
                    "InstallationDirectory", "");
            }
        }

        /// <summary>
        /// Replaces the inner XML of every element whose name exactly equals field, or only of the
        /// first in document order when justOne is set, then reloads the edited definition.
        /// </summary>
        internal static void ReplaceInnerXmlInReport(ReportViewer reportViewer, string field,
                                                     string innerXmlNew, bool justOne) {
            LocalReport report = reportViewer.LocalReport;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            XmlNamespaceManager xnm;

            try {
                using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(report.ReportEmbeddedResource))
                    doc.Load(s);
            }
            catch (XmlException) {
                return;
            }


            xnm = new XmlNamespaceManager(doc.NameTable);
            xnm.AddNamespace("nm", "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition");
            xnm.AddNamespace("rd", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");


            // Starting at doc.ChildNodes means the XML declaration and the root element are tested
            // too.
            SearchAndReplaceXml(doc.ChildNodes, field, 
                                innerXmlNew, justOne);
            report.ReportEmbeddedResource = string.Empty;

            using (StringReader strRdr = new StringReader(doc.DocumentElement.OuterXml)) {
                report.LoadReportDefinition(strRdr);
            }
        }

        /// <summary>
        /// Depth-first, in document order. After a replacement, the new content is searched too.
        /// Returns true when justOne is set and a node was replaced, so the callers stop too.
        /// </summary>
        private static bool SearchAndReplaceXml(XmlNodeList xmlNodeList, string field, string innerXmlNew, bool justOne)
        {

            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.Name == field)
                {
                    // InnerXml is parsed, so innerXmlNew must be well-formed in this node's
                    // context, or an XmlException reaches the caller.
                    childNode.InnerXml = innerXmlNew;
                    if (justOne)
                        return true;
                }
                if (childNode.HasChildNodes && SearchAndReplaceXml(childNode.ChildNodes, field, innerXmlNew, justOne))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the content of nodes whose whole inner XML string equals innerXmlOld. The
        /// comparison is exact, so any difference in whitespace or attribute order prevents a
        /// match.
        /// </summary>
        internal static void ReplaceInnerXmlInReportByContent(ReportViewer reportViewer,
                                                              string innerXmlOld, string innerXmlNew,
                                                              bool justOne)
        {
            LocalReport report = reportViewer.LocalReport;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            XmlNamespaceManager xnm;

            try {
                using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(report.ReportEmbeddedResource))
                    doc.Load(s);
            }
            catch (XmlException) {
                return;
            }


            xnm = new XmlNamespaceManager(doc.NameTable);
            xnm.AddNamespace("nm", "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition");
            xnm.AddNamespace("rd", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");

            SearchAndReplaceXmlByContent(doc.ChildNodes, innerXmlOld, 
                                         innerXmlNew, justOne);
            report.ReportEmbeddedResource = string.Empty;

            using (StringReader strRdr = new StringReader(doc.DocumentElement.OuterXml)) {
                report.LoadReportDefinition(strRdr);
            }
        }

        private static bool SearchAndReplaceXmlByContent(XmlNodeList xmlNodeList, string innerXmlOld, string innerXmlNew, bool justOne)
        {
            foreach (XmlNode childNode in xmlNodeList)
            {
                // Independent of the content match: a Grouping whose first attribute value is
                // table1_GroupByDay gets its PageBreakAtEnd switched on. This covers every such
                // grouping reached before a justOne return.
                if (childNode.Name == "Grouping" &&
                    childNode.Attributes[0].Value == "table1_GroupByDay")
                {
                    SearchAndReplaceGroupPageBreak(childNode.ChildNodes);
                }

                if (childNode.InnerXml == innerXmlOld)
                {
                    childNode.InnerXml = innerXmlNew;
                    if (justOne)
                        return true;
                }
                if (childNode.HasChildNodes && SearchAndReplaceXmlByContent(childNode.ChildNodes, innerXmlOld, innerXmlNew, justOne))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Stops scanning a level at its first PageBreakAtEnd, but subtrees of earlier siblings
        /// have already been searched and may have changed. When no such element exists, none is
        /// added.
        /// </summary>
        private static void SearchAndReplaceGroupPageBreak(XmlNodeList xmlNodeList) {
            foreach (XmlNode childNode in xmlNodeList) {
                if (childNode.Name == "PageBreakAtEnd") {
                    childNode.InnerXml = "true";
                    return;
                }

                if (childNode.HasChildNodes)
                    SearchAndReplaceGroupPageBreak(childNode.ChildNodes);
            }
        }


        /// <summary>
        /// Same registry path as baseKey, exposed for use outside this class.
        /// </summary>
        public static string BaseRegistryKey {
            get
            {
                return "HKEY_LOCAL_MACHINE\\SOFTWARE\\ExampleVendor\\DoctorsOffice";
            }
        }


        private static string baseKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\ExampleVendor\DoctorsOffice";
        

        /// <summary>
        /// Calcola giorno Pasqua usando l'algoritmo di Gauss, funziona fino a 4099
        /// </summary>
        public static DateTime GetEaster(int year) {
            int day = 0;
            int month = 0;
            int g = year % 19;
            int c = year / 100;
            int h = (c - c / 4 - (8 * c + 13) / 25 + 19 * g + 15) % 30;
            int i = h - (h / 28) * (1 - (h / 28) * (29 / (h + 1)) * ((21 - g) / 11));
            day = i - ((year + year / 4 + i + 2 - c + c / 4) % 7) + 28;
            month = 3;
            // day counts from March 1 as day 1, so a result of 35 becomes day 4 of month 4, while
            // anything up to 31 stays in March.
            if (day > 31)
            {
                month++;
                day -= 31;
            }
            return new DateTime(year, month, day);
        }


        /// <summary>
        /// Adds twelve entries for each year from startYear to endYear inclusive: ten fixed dates
        /// plus Easter and the Monday after it. The list is in insertion order, not sorted by date,
        /// and is empty when startYear exceeds endYear.
        /// </summary>
        public static List<Festivita> GetFestivita(int startYear, int endYear) {
            List<Festivita> festivita = new List<Festivita>();
            for (int i = startYear; i <= endYear; i++) {
                festivita.Add(new Festivita("Capodanno", 1,  1, i));
                festivita.Add(new Festivita("Epifania", 6,  1, i));
                festivita.Add(new Festivita("Festa della liberazione", 25,  4, i));
                festivita.Add(new Festivita("Festa del lavoro", 1,  5, i));
                festivita.Add(new Festivita("Festa della repubblica", 2,  6, i));
                festivita.Add(new Festivita("Ferragosto", 15, 8, i));
                festivita.Add(new Festivita("Tutti i santi", 1, 11, i));
                festivita.Add(new Festivita("Immacolata", 8, 12, i));
                festivita.Add(new Festivita("Natale", 25, 12, i));
                festivita.Add(new Festivita("SStefano", 26, 12, i));
                // The constructor's date is overwritten right away by GetEaster(i).
                Festivita pasqua = new Festivita("Pasqua", 1, 1);
                pasqua.Date = GetEaster(i);
                Festivita pasquetta = new Festivita("Pasquetta", 1, 1);
                pasquetta.Date = (pasqua.Date).AddDays(1);
                festivita.Add(pasqua);
                festivita.Add(pasquetta);
            }

            return festivita;
        }

        /// <summary>
        /// A null or empty ID, or one shorter than 16 characters, gives 'N'. Otherwise the
        /// character at index 9 decides: '0' to '3' gives 'M', and any other character, digit or
        /// not, gives 'F'.
        /// </summary>
        internal static char GetGenderFromTaxID(string clientTaxIDNumber) {
            if (string.IsNullOrEmpty(clientTaxIDNumber) || clientTaxIDNumber.Length < 16)
                return 'N';
            else
            {
                try
                {
                    if (clientTaxIDNumber[9] == '0' || clientTaxIDNumber[9] == '1' ||
                        clientTaxIDNumber[9] == '2' || clientTaxIDNumber[9] == '3')
                        return 'M';
                    else
                        return 'F';
                }
                catch
                { return 'N'; }
            }
        }
        // http://stackoverflow.com/questions/9/how-do-i-calculate-someones-age-in-c
        internal static byte GetAgeFromBirthdate(DateTime clientBirthdate, DateTime date)
        {
            // Starts from the difference in calendar years and subtracts one if the birthday has
            // not come yet by date. Born on day 10 of month 6 and checked on day 1 of month 3
            // forty years later, 40 becomes 39. A birthday falling on the date itself counts as
            // reached.
            byte age = (byte)(date.Year - clientBirthdate.Year);
            if (clientBirthdate.Date > date.AddYears(-age))
                age--;
            return age;
        }
    

}
}
