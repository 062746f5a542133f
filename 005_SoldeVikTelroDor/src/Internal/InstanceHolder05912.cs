using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a unit.
/// </summary>
internal static class InstanceHolder05912
{
    public static string GetName(Unit unit) => unit.Name;
}
