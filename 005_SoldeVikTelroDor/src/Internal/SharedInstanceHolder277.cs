namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The number of values statistics were computed over.
/// </summary>
internal static class SharedInstanceHolder277
{
    public static int GetCount(IStatistics statistics) => statistics.Count;
}
