using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geoprocessing tool value of a layer or table.
/// </summary>
internal static class arf
{
    public static string duae(object table, bool quoted)
    {
        string value = ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(table)[0];
        return quoted ? "\"" + value + "\"" : value;
    }
}
