using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds the dataset at a path to the active map.
/// </summary>
internal static class LayerPathConverter
{
    public static Task ConvertAsync(string path) => MapHelpers.AddLayerAsync(path, null);
}
