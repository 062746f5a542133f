using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The extent of a feature source's features (or of its selected ones).
/// </summary>
internal static class TaskCombiner
{
    public static Task<IEnvelope> GetExtentAsync(FeatureSource2 source, bool selectedOnly) => source.LoadInfoAsync(selectedOnly);
}
