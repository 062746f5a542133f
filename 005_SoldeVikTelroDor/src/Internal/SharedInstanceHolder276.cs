using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The output table of a zonal statistics source.
/// </summary>
internal static class SharedInstanceHolder276
{
    public static Table GetOutput(ZoneRasterSource source) => source.Table;
}
