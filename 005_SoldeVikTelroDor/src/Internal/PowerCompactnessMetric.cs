/*
 * Scores polygon compactness as 16·area/perimeter² raised to the power 1.45399, returning 0 for
 * non-polygons, empty polygons and zero perimeter.
 */
using System;

using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Степенная метрика компактности формы</summary>
    internal sealed class PowerCompactnessMetric : IGeometryMeasurer
    {
        private const double m_minSector = 16D;
        private const double m_maxSect = 1.45399D;

        public double CalculateSinuosity(Geometry a_geometry)
        {
            Polygon l_polygon = a_geometry as Polygon;
            if (l_polygon is null || l_polygon.IsEmpty)
            {
                return 0;
            }
            double l_area = l_polygon.Area;
            double l_perimeter = l_polygon.Length;
            if (l_perimeter == 0D)
            {
                return 0;
            }
            // A unit square gives 16·1/16 = 1, and 1 to any power stays 1; a circle gives 4/π ≈
            // 1.27, which raised to the power becomes ≈ 1.42.
            return Math.Pow(m_minSector * l_area / (l_perimeter * l_perimeter), m_maxSect);
        }
    }
}
