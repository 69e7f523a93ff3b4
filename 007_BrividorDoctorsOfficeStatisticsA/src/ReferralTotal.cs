/*
 * Holds a referral name with its summed amount and count, and uppercases the name's first letter
 * on construction. Only Percentage is publicly settable, and it stays 0 until the caller fills it.
 */
namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    internal class ReferralTotal
    {
        public ReferralTotal(string name, double total, int count)
        {
            // A null or empty name becomes "". Otherwise only the first character is uppercased
            // and the rest is kept unchanged, so "clinic" becomes "Clinic".
            if (string.IsNullOrEmpty(name))
                Name = "";
            else if (name.Length == 1)
                Name = char.ToUpper(name[0]).ToString();
            else
                Name = char.ToUpper(name[0]).ToString() + name.Substring(1);

            Total = total;
            Count = count;
        }

        public string Name
        {
            get;
            private set;
        }
        public double Total
        {
            get;
            private set;
        }
        public int Count
        {
            get;
            private set;
        }
        public float Percentage
        {
            get;
            set;
        }
    }
}
