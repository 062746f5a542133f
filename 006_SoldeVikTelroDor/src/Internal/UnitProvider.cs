using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class UnitProvider
    {
        public static Unit GetUnit() => LinearUnit.Meters;
    }
}
