using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The extent of a raster source.
/// </summary>
internal static class ProjectItemWrapper
{
    public static Task<IEnvelope> GetExtentAsync(RasterSource source) => source.LoadInfoAsync();
}
