namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// How a licence record's time runs, as the native licensing engine numbers it.
    /// </summary>
    internal enum ProcessingMode
    {
        None,
        Standard,
        Deferred,
        Timed,
        StateOne,
        StateTwo
    }
}
