using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geoprocessing tool value of an optional input (null for none).
/// </summary>
internal static class gwc
{
    public static string cnyp(object value) => value == null ? null : ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(value)[0];
}
