namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// What a licence record's code for a feature says: not granted, granted, or granted for the record's duration only.
    /// </summary>
    internal enum OperationResult
    {
        None,
        Success,
        Partial
    }
}
