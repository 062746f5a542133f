using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Loads the extent of a layer with geometry.
/// </summary>
internal static class alde
{
    public static Task<IEnvelope> ewfz(IGeometryLayer layer, bool reload) => layer.GetGeometryAsync(reload);
}
