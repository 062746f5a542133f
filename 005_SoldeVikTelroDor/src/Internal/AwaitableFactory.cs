using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a feature source has selected rows.
/// </summary>
internal static class AwaitableFactory
{
    public static Task<bool> LoadAsync(FeatureSource2 source) => source.HasSelectedRows.GetValueAsync();
}
