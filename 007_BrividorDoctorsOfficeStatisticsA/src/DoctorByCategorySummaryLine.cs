/*
 * Holds one doctor's row in a per-category summary. The constructor copies fifty category amounts
 * from a double array into float properties, adds them into Total and stores the name.
 * CalculateTotalPercentage must then be called with the grand total across all rows to fill
 * TotalPercentage, which stays 0 until then.
 */
namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    public class DoctorByCategorySummaryLine
    {
        /// <summary>
        /// The array must hold at least 50 elements: a shorter one throws IndexOutOfRangeException
        /// at the first missing index, and elements past index 49 are ignored. Each value is
        /// narrowed to float, so precision beyond about seven significant digits is lost.
        /// </summary>
        public DoctorByCategorySummaryLine(string doctorName, double[] categoryDoctorTotals)                
        {
            Category1 = (float)categoryDoctorTotals[0];
            Category2 = (float)categoryDoctorTotals[1];
            Category3 = (float)categoryDoctorTotals[2];
            Category4 = (float)categoryDoctorTotals[3];
            Category5 = (float)categoryDoctorTotals[4];
            Category6 = (float)categoryDoctorTotals[5];
            Category7 = (float)categoryDoctorTotals[6];
            Category8 = (float)categoryDoctorTotals[7];
            Category9 = (float)categoryDoctorTotals[8];
            Category10 = (float)categoryDoctorTotals[9];
            Category11 = (float)categoryDoctorTotals[10];
            Category12 = (float)categoryDoctorTotals[11];
            Category13 = (float)categoryDoctorTotals[12];
            Category14 = (float)categoryDoctorTotals[13];
            Category15 = (float)categoryDoctorTotals[14];
            Category16 = (float)categoryDoctorTotals[15];
            Category17 = (float)categoryDoctorTotals[16];
            Category18 = (float)categoryDoctorTotals[17];
            Category19 = (float)categoryDoctorTotals[18];
            Category20 = (float)categoryDoctorTotals[19];
            Category21 = (float)categoryDoctorTotals[20];
            Category22 = (float)categoryDoctorTotals[21];
            Category23 = (float)categoryDoctorTotals[22];
            Category24 = (float)categoryDoctorTotals[23];
            Category25 = (float)categoryDoctorTotals[24];
            Category26 = (float)categoryDoctorTotals[25];
            Category27 = (float)categoryDoctorTotals[26];
            Category28 = (float)categoryDoctorTotals[27];
            Category29 = (float)categoryDoctorTotals[28];
            Category30 = (float)categoryDoctorTotals[29];
            Category31 = (float)categoryDoctorTotals[30];
            Category32 = (float)categoryDoctorTotals[31];
            Category33 = (float)categoryDoctorTotals[32];
            Category34 = (float)categoryDoctorTotals[33];
            Category35 = (float)categoryDoctorTotals[34];
            Category36 = (float)categoryDoctorTotals[35];
            Category37 = (float)categoryDoctorTotals[36];
            Category38 = (float)categoryDoctorTotals[37];
            Category39 = (float)categoryDoctorTotals[38];
            Category40 = (float)categoryDoctorTotals[39];
            Category41 = (float)categoryDoctorTotals[40];
            Category42 = (float)categoryDoctorTotals[41];
            Category43 = (float)categoryDoctorTotals[42];
            Category44 = (float)categoryDoctorTotals[43];
            Category45 = (float)categoryDoctorTotals[44];
            Category46 = (float)categoryDoctorTotals[45];
            Category47 = (float)categoryDoctorTotals[46];
            Category48 = (float)categoryDoctorTotals[47];
            Category49 = (float)categoryDoctorTotals[48];
            Category50 = (float)categoryDoctorTotals[49];

            // The loop sums the float-cast values rather than the original doubles, so Total
            // matches the sum of the CategoryN properties. For example, 10.5 and 4.5 followed by
            // 48 zeros give a Total of 15. Total starts from the float default of 0, and
            // categoryCount keeps the loop bound in step with the fifty properties.
            for(int i=0; i<categoryCount; i++)
                Total += (float)categoryDoctorTotals[i];
                
            DoctorName = doctorName;
        }

        /// <summary>
        /// The constructor does not set ID, so it stays 0 until the caller assigns it.
        /// </summary>
        public int ID { get; set; }

        public string DoctorName { get; set; }
        
        public float Category1 { get; set; }
        
        public float Category2 { get; set; }
        
        public float Category3 { get; set; }

        public float Category4 { get; set; }

        public float Category5 { get; set; }

        public float Category6 { get; set; }

        public float Category7 { get; set; }
        
        public float Category8 { get; set; }
        
        public float Category9 { get; set; }
        
        public float Category10 { get; set; }

        public float Category11 { get; set; }

        public float Category12 { get; set; }

        public float Category13 { get; set; }

        public float Category14 { get; set; }

        public float Category15 { get; set; }

        public float Category16 { get; set; }

        public float Category17 { get; set; }

        public float Category18 { get; set; }

        public float Category19 { get; set; }

        public float Category20 { get; set; }

        public float Category21 { get; set; }

        public float Category22 { get; set; }

        public float Category23 { get; set; }

        public float Category24 { get; set; }

        public float Category25 { get; set; }

        public float Category26 { get; set; }

        public float Category27 { get; set; }

        public float Category28 { get; set; }

        public float Category29 { get; set; }

        public float Category30 { get; set; }

        public float Category31 { get; set; }

        public float Category32 { get; set; }

        public float Category33 { get; set; }

        public float Category34 { get; set; }

        public float Category35 { get; set; }

        public float Category36 { get; set; }

        public float Category37 { get; set; }

        public float Category38 { get; set; }

        public float Category39 { get; set; }

        public float Category40 { get; set; }

        public float Category41 { get; set; }

        public float Category42 { get; set; }

        public float Category43 { get; set; }

        public float Category44 { get; set; }

        public float Category45 { get; set; }

        public float Category46 { get; set; }

        public float Category47 { get; set; }

        public float Category48 { get; set; }

        public float Category49 { get; set; }

        public float Category50 { get; set; }

        /// <summary>
        /// Total is computed only once, in the constructor. Changing a CategoryN property later
        /// does not update it.
        /// </summary>
        public float Total { get; set; }

        /// <summary>
        /// This is a fraction, not a value scaled by 100: a Total of 15 out of 60 gives 0.25.
        /// </summary>
        public float TotalPercentage { get; set; }

        /// <summary>
        /// Total is promoted to double, divided and cast back, for example 15 / 60 = 0.25. Because
        /// this is floating-point division, a finalTotal of 0 gives Infinity, or NaN when Total is
        /// also 0, rather than throwing.
        /// </summary>
        internal void CalculateTotalPercentage(double finalTotal)
        {
            TotalPercentage = (float)(Total / finalTotal);
        }

        /// <summary>
        /// This must equal the number of CategoryN properties and the highest index used in the
        /// constructor plus one, or Total will sum a different set than the properties hold.
        /// </summary>
        public const int categoryCount = 50;
    }
}
