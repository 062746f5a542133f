using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An area in one area unit in another.
/// </summary>
internal static class SelfHolder4092
{
    public static double ConvertArea(AreaUnit unit, double value, AreaUnit target) => unit.ConvertTo(value, target);
}
