using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the GPX feature type an export writes.
/// </summary>
internal static class SingletonHolder0012
{
    public static GpxFeatureType GetFeatureType(GpxExportOptions options) => options.FeatureType;
}
