// Stand-in for Microsoft.Reporting.WinForms.ReportViewer (Microsoft's report viewer control), only the
// members the statistics program calls. Instead of laying out pages it shows, as text, the local report's
// parameters, its free text boxes and each table of the report evaluated over the data source given for it
// (see LocalReport). Errors the real viewer would show in its area (missing data source, undefined
// parameter, unreadable definition) are shown the same way, in place of the report.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private readonly LocalReport localReport = new LocalReport();
        private readonly ServerReport serverReport = new ServerReport();
        private readonly TextBox reportText;
        private PageSettings pageSettings;

        public ReportViewer()
        {
            reportText = new TextBox();
            reportText.Name = "reportText";
            reportText.Multiline = true;
            reportText.ReadOnly = true;
            reportText.WordWrap = false;
            reportText.ScrollBars = ScrollBars.Both;
            reportText.BackColor = Color.White;
            reportText.Font = new Font(FontFamily.GenericMonospace, 9f);
            reportText.Dock = DockStyle.Fill;
            Controls.Add(reportText);
        }

        public LocalReport LocalReport { get { return localReport; } }

        public ServerReport ServerReport { get { return serverReport; } }

        public bool ShowBackButton { get; set; }

        public bool ShowRefreshButton { get; set; }

        public bool ShowStopButton { get; set; }

        /// <summary>
        /// Processes the local report with its current definition, parameters and data sources and
        /// shows the result (or the processing error) in the viewer.
        /// </summary>
        public void RefreshReport()
        {
            string text;
            try
            {
                text = localReport.RenderText();
            }
            catch (LocalProcessingException ex)
            {
                text = "An error occurred during local report processing.\r\n" + ex.Message;
            }
            reportText.Text = text;
        }

        public PageSettings GetPageSettings()
        {
            if (pageSettings == null)
                pageSettings = new PageSettings();
            return (PageSettings)pageSettings.Clone();
        }

        public void SetPageSettings(PageSettings pageSettings)
        {
            this.pageSettings = (PageSettings)pageSettings.Clone();
        }
    }

    /// <summary>
    /// Server reports are not processed here; only the property the designer code sets.
    /// </summary>
    public class ServerReport
    {
        public string BearerToken { get; set; }
    }

    public class LocalProcessingException : Exception
    {
        public LocalProcessingException(string message) : base(message) { }
    }
}
