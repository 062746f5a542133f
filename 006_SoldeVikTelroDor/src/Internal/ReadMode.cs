namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// How a licence record stands in its product version's records: the primary one, another one, or dropped from the store.
    /// </summary>
    internal enum ReadMode
    {
        Default,
        Primary,
        Cached
    }
}
