using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Converts a value between two units of one kind through their factors to the base unit.
    /// </summary>
    internal static class MathUtils
    {
        public static double ConvertAngular(double value, AngularUnit from, AngularUnit to) => value * from.ConversionFactor / to.ConversionFactor;

        public static double ConvertArea(double value, AreaUnit from, AreaUnit to) => value * from.ConversionFactor / to.ConversionFactor;

        public static double ConvertLinear(double value, LinearUnit from, LinearUnit to) => value * from.ConversionFactor / to.ConversionFactor;
    }
}
