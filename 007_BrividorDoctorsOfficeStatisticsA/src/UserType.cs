/*
 * Enums for the user roles and the named date-range presets used by the statistics and reports.
 */
using System.Windows.Forms;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
	public enum UserType { Secretary, Doctor, Admin }

	public enum DateRangePreset
	{
		Today, Yesterday, CurrentWeek,
		LastWeek, CurrentMonth, LastMonth,
		LastTwoMonths, CurrentYear, LastYear
	}
}
