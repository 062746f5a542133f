using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class PerimeterCalculator
{
    public static Unit drmk(Distance distance) => distance.Units;
    public static Unit GetUnit(Distance distance) => distance.Units;
}
