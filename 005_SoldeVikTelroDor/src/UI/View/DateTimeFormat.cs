/*
 * Enumerates date-time display styles; Custom comes first, so zero, the default, selects Custom.
 */
namespace SoldeVik.TelroDor.UI.View
{
    [System.Serializable]
    public enum DateTimeFormat
    {
        Custom,
        FullDateTime,
        LongDate,
        LongTime,
        MonthDay,
        RFC1123,
        ShortDate,
        ShortTime,
        SortableDateTime,
        UniversalSortableDateTime,
        YearMonth
    }
}
