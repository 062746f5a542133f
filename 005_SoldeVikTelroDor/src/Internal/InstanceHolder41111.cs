using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The return value of a geoprocessing result.
/// </summary>
internal static class InstanceHolder41111
{
    public static string dubw(IGPResult result) => result.ReturnValue;
}
