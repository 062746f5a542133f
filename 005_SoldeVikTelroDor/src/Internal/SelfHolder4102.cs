using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A length in one linear unit in another.
/// </summary>
internal static class SelfHolder4102
{
    public static double ConvertLinear(LinearUnit unit, double value, LinearUnit target) => unit.ConvertTo(value, target);
}
