using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The meters in one of a linear unit.
/// </summary>
internal static class InstanceHolder06012
{
    public static double GetMetersPerUnit(LinearUnit unit) => unit.MetersPerUnit;
}
