namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The date status of the current licence (DateRules.GetDateStatus), handed to the status window of the licence checks.
    /// </summary>
    internal enum ErrorCode
    {
        None,
        Valid,
        WeekActive,
        WeekExpired,
        DayActive,
        DayExpired,
        MonthActive,
        MonthExpired,
        ServiceUnavailable,
        RetryAllowed
    }
}
