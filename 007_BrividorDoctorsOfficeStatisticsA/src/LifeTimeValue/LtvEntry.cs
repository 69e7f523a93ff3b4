/*
 * Plain data holders for life-time-value figures: LtvEntries groups LtvEntry rows (code, quantity,
 * cost, doctor fee) with aggregate quantity, total and average fields.
 */
using System.Collections.Generic;

namespace Brividor.DoctorsOffice.StatisticsAndReports.LifeTimeValue
{
	public enum Section { FirstVisit, OtherVisits, Upsell, UpsellPaid, Other1, Other2 }

	public class LtvEntries
	{
		/// <summary>
		/// Initialised empty, so rows can be added to a new group without a null check.
		/// </summary>
		public List<LtvEntry> entries = new List<LtvEntry>();
		public float quantity;
		public float totalAmount;
		public float totalDoctorFee;
		public float averageAmount;
		public float averageDoctorFee;
	}

	public class LtvEntry
	{
		public string Code { get; set; }
		public float Quantity { get; set; }
		public float Cost { get; set; }
		public float DoctorFee { get; set; }
	}
}
