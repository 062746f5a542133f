/*
 * Names date and time components, with separate 12-hour and 24-hour hour parts and a catch-all
 * Other.
 */
namespace SoldeVik.TelroDor.UI.View
{
    [System.Serializable]
    public enum DateTimePart
    {
        Day,
        DayName,
        AmPmDesignator,
        Millisecond,
        Hour12,
        Hour24,
        Minute,
        Month,
        MonthName,
        Other,
        Period,
        TimeZone,
        Second,
        Year
    }
}
