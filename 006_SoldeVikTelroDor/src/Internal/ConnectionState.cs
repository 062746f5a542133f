namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The state the native licensing engine reports after a call (StateRunner throws for the failed ones).
    /// </summary>
    internal enum ConnectionState
    {
        Connected,
        Disconnected,
        Refused,
        TimedOut,
        Faulted
    }
}
