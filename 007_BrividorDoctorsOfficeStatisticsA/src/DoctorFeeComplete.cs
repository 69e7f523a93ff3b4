/*
 * Describes a single doctor fee entry: its amount, the doctor, the fee type, VAT settings and
 * reference data. Read-only properties derive values from these. VAT computes tax from Amount and
 * VATPercent, and for hourly fees also scales it by ExtraValue. The FeeTypeString properties map
 * FeeType to labels of different lengths and groupings for display.
 */
using System;
using Brividor.VelriTra;
using Brividor.Prestations;

namespace Brividor.DoctorsOffice.StatisticsAndReports
{
    public class DoctorFeeComplete
    {
        public float Amount { get; set; }

        public Doctor Doctor { get; set; }

        /// <summary>
        /// When Doctor is null, both name properties return "N/A" instead of throwing, so an entry
        /// without a doctor can still be shown.
        /// </summary>
        public string DoctorFullNameTitleAtTheEnd { get { if (Doctor != null) return Doctor.FullNameTitleAtTheEnd; else return "N/A"; } }

        public string DoctorFullName { get { if (Doctor != null) return Doctor.FullName; else return "N/A"; } }

        public DoctorFeeType FeeType { get; set; }

        public bool CalculatedInPercentage { get; set; }

        public int VATPercent { get; set; }

        public int ExtraValue { get; set; }

        /// <summary>
        /// Dividing by 100f makes the integer percentages floating-point. With Amount 100 and
        /// VATPercent 22 the result is 22. For HourlyRate with ExtraValue 50 it is 100 × 0.22 × 0.5
        /// = 11.
        /// </summary>
        public float VAT
        {
            get
            {
                if (FeeType != DoctorFeeType.HourlyRate)
                    return Amount * (VATPercent / 100f);
                else
                    return Amount * (VATPercent / 100f) * (ExtraValue / 100f);
            }
        }

        public string FeeTypeString
        {
            get
            {
                switch (FeeType)
                {
                    case DoctorFeeType.BilledTask:
                        return "Fatturazione";
                    case DoctorFeeType.AppointmentTask:
                        return "Prestazione";
                    case DoctorFeeType.HourlyRate:
                        return "Orario";
                    case DoctorFeeType.DailyRate:
                        return "Giornata";
                    // FeeType can hold integer values outside the four named members; these get an
                    // empty label.
                    default:
                        return string.Empty;
                }
            }
        }

        public string FeeTypeStringShort
        {
            get
            {
                switch (FeeType)
                {
                    case DoctorFeeType.BilledTask:
                        return "Ft";
                    case DoctorFeeType.AppointmentTask:
                        return "Pr";
                    case DoctorFeeType.HourlyRate:
                        return "H";
                    case DoctorFeeType.DailyRate:
                        return "G";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// This variant separates billed fees from everything else: appointment, hourly and daily
        /// fees all share the "Pr" label.
        /// </summary>
        public string FeeTypeStringShort1
        {
            get
            {
                switch (FeeType)
                {
                    case DoctorFeeType.BilledTask:
                        return "Ft";
                    case DoctorFeeType.AppointmentTask:
                    case DoctorFeeType.HourlyRate:
                    case DoctorFeeType.DailyRate:
                        return "Pr";
                    default:
                        return string.Empty;
                }
            }
        }

        public string FeeTypeStringShort2
        {
            get
            {
                switch (FeeType)
                {
                    // For billed and appointment fees the label depends on CalculatedInPercentage.
                    // Hourly and daily fees ignore that flag.
                    case DoctorFeeType.BilledTask:
                        return CalculatedInPercentage ? "%" : "F";
                    case DoctorFeeType.AppointmentTask:
                        return CalculatedInPercentage ? "%" : "F";
                    case DoctorFeeType.HourlyRate:
                        return "H";
                    case DoctorFeeType.DailyRate:
                        return "G";
                    default:
                        return string.Empty;
                }
            }
        }

        public DateTime DateAndTime { get; set; }

        public string ReferenceName { get; set; }

        public string ReferenceCode { get; set; }

        public int ReferenceID { get; set; }

        public string DiscountListUsed { get; set; }

        public string PrestationCategory { get; set; }

        /// <summary>
        /// BilledTask is explicitly 0 and the others follow as 1, 2 and 3. A new instance's FeeType
        /// therefore defaults to BilledTask.
        /// </summary>
        public enum DoctorFeeType
        {
            BilledTask = 0,

            AppointmentTask,

            HourlyRate,

            DailyRate
        }
    }
}
