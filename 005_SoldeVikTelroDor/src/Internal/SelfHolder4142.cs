using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder4142
{
    public static double dvow(double value, Unit from, Unit to) => from == null || to == null ? value : value * from.ConversionFactor / to.ConversionFactor;
}
