using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the altitude unit.
/// </summary>
internal static class InstanceHolder3562
{
    public static void eehu(AltitudeOptions options, Unit unit) => options.AltitudeUnit = unit;
}
