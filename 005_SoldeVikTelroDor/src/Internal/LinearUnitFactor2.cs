using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class LinearUnitFactor2
{
    public static double cvuq(ISpatialReference spatialReference) => spatialReference.XYTolerance;
}
