using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The radians in one of an angular unit.
/// </summary>
internal static class InstanceHolder06112
{
    public static double GetRadiansPerUnit(AngularUnit unit) => unit.RadiansPerUnit;
}
