/*
 * Declares the shared enums for export mode, gender, sync operation kind, date-range presets and
 * yes/no/some choices, plus the progress callback delegate.
 */
using System.Xml.Serialization;

namespace Brividor.VelriTra.Office
{
    public enum ImportExportMode
    { Excel, CSV }

    public enum Gender
    {
        Unspecified,
        Male,
        Female
    }
    //don't touch
    public enum SyncOperationType
    {
        Create = 0,
        Modify,
        Delete
    }

    public enum FromDatePreset
    {
        Today,
        Yesterday,
        FourDaysAgo,
        AWeekAgo,
        TwoWeeksAgo,
        AMonthAgo,
        TwoMonthsAgo,
        SixMonthsAgo,
        OneYearAgo,
        CustomDate,
        /// <summary>
        /// Setting this to 10 matches the value it would get anyway, since CustomDate is 9.
        /// </summary>
        DontSynchronize = 10

    }

    public enum ToDatePreset
    {
        Tomorrow,
        OneWeekFromNow,
        TwoWeeksFromNow,
        OneMonthFromNow,
        TwoMonthsFromNow,
        SixMonthsFromNow,
        OneYearFromNow,
        CustomDate
    }

    public delegate void TrackerHandler(int progress, int totalProgress, string comment);

    public enum TriState
    { Yes, No, Some }

}//end namespace
