using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An angle in one angular unit in another.
/// </summary>
internal static class SelfHolder4082
{
    public static double ConvertAngular(AngularUnit unit, double value, AngularUnit target) => unit.ConvertTo(value, target);
}
