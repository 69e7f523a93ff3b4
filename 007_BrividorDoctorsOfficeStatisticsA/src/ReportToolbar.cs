using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Brividor.ExtendedElleliaControls.Dates;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    /// <summary>
    /// Toolbar shared by the report dialogs: date range (pickers and the preset drop-down), minimum
    /// and maximum bill total, "expand all" and the refresh button that raises RefreshClicked.
    /// </summary>
    public partial class ReportToolbar : UserControl
    {
        /// <summary>
        /// Raised when the refresh button is clicked; the dialog reloads its report.
        /// </summary>
        public event EventHandler RefreshClicked;

        public ReportToolbar()
        {
            InitializeComponent();
            SetDatePreset(DateRangePreset.CurrentMonth);
        }

        /// <summary>
        /// First day of the range, at midnight.
        /// </summary>
        public DateTime StartDate
        {
            get { return startDateTimePicker.Value.Date; }
            set { startDateTimePicker.Value = value.Date; }
        }

        /// <summary>
        /// Last day of the range (included), at midnight.
        /// </summary>
        public DateTime EndDate
        {
            get { return endDateTimePicker.Value.Date; }
            set { endDateTimePicker.Value = value.Date; }
        }

        /// <summary>
        /// Minimum bill total; 0 means no minimum.
        /// </summary>
        public double MinTotal
        {
            get { return (double)minNumericUpDown.Value; }
            set { minNumericUpDown.Value = (decimal)value; }
        }

        /// <summary>
        /// Maximum bill total; 0 means no maximum.
        /// </summary>
        public double MaxTotal
        {
            get { return (double)maxNumericUpDown.Value; }
            set { maxNumericUpDown.Value = (decimal)value; }
        }

        public bool ExpandAll
        {
            get { return expandAllCheckBox.Checked; }
            set { expandAllCheckBox.Checked = value; }
        }

        [DefaultValue(true)]
        public bool ExpandAllVisible
        {
            get { return expandAllCheckBox.Visible; }
            set { expandAllCheckBox.Visible = value; }
        }

        /// <summary>
        /// Text of the "expand all" box; null hides the box.
        /// </summary>
        public string ExpandAllText
        {
            get { return expandAllCheckBox.Visible ? expandAllCheckBox.Text : null; }
            set
            {
                expandAllCheckBox.Text = value ?? "";
                expandAllCheckBox.Visible = value != null;
            }
        }

        /// <summary>
        /// Sets the pickers to a preset range: weeks start on Monday, months and years are whole.
        /// </summary>
        public void SetDatePreset(DateRangePreset preset)
        {
            DateTime today = DateTime.Now.Date;
            DateTime monday = today;
            while (monday.DayOfWeek != DayOfWeek.Monday)
                monday = monday.AddDays(-1);
            DateTime month = new DateTime(today.Year, today.Month, 1);
            DateTime year = new DateTime(today.Year, 1, 1);
            DateTime start, end;
            switch (preset)
            {
                case DateRangePreset.Yesterday:
                    start = end = today.AddDays(-1);
                    break;
                case DateRangePreset.CurrentWeek:
                    start = monday; end = monday.AddDays(6);
                    break;
                case DateRangePreset.LastWeek:
                    start = monday.AddDays(-7); end = monday.AddDays(-1);
                    break;
                case DateRangePreset.CurrentMonth:
                    start = month; end = month.AddMonths(1).AddDays(-1);
                    break;
                case DateRangePreset.LastMonth:
                    start = month.AddMonths(-1); end = month.AddDays(-1);
                    break;
                case DateRangePreset.LastTwoMonths:
                    start = month.AddMonths(-2); end = month.AddDays(-1);
                    break;
                case DateRangePreset.CurrentYear:
                    start = year; end = year.AddYears(1).AddDays(-1);
                    break;
                case DateRangePreset.LastYear:
                    start = year.AddYears(-1); end = year.AddDays(-1);
                    break;
                default:
                    start = end = today;
                    break;
            }
            SetDates(start, end);
        }

        /// <summary>
        /// The SQL condition on the bills' Date (whole days from StartDate to EndDate) and, when set,
        /// on their FinalTotal, for the adapters to paste after AND. Column names are unqualified, so
        /// it fits every query that joins one bills table.
        /// </summary>
        public string GetFilterString()
        {
            string filter = string.Format(CultureInfo.InvariantCulture, "Date >= '{0:s}' AND Date < '{1:s}'", StartDate, EndDate.AddDays(1));
            if (MinTotal != 0)
                filter += string.Format(CultureInfo.InvariantCulture, " AND FinalTotal >= {0}", MinTotal);
            if (MaxTotal != 0)
                filter += string.Format(CultureInfo.InvariantCulture, " AND FinalTotal <= {0}", MaxTotal);
            return filter;
        }

        private void SetDates(DateTime start, DateTime end)
        {
            // The end is set first when moving forward, so the pickers never hold start > end.
            if (start > EndDate)
            {
                endDateTimePicker.Value = end;
                startDateTimePicker.Value = start;
            }
            else
            {
                startDateTimePicker.Value = start;
                endDateTimePicker.Value = end;
            }
        }

        private void dateRangeDropDownButton1_DateRangeSelected(DateTime startDate, DateTime endDate, string title)
        {
            SetDates(startDate, endDate);
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            if (RefreshClicked != null)
                RefreshClicked(this, EventArgs.Empty);
        }
    }
}
