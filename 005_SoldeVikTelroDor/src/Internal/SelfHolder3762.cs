using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder3762
{
    public static UnitType dvly(Unit unit) => unit.UnitType;

    public static UnitType GetUnitType(Unit unit) => unit.UnitType;
}
