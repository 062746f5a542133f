/*
 * Scores how compact a polygon is by comparing its area with its perimeter; anything that is not a
 * non-empty polygon scores 0.
 */
using System;

using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Возвращает компактность полигона: 4Pi x Площадь/(Периметр^2)
    /// </summary>
    internal sealed class PolsbyPopperMetric : IGeometryMeasurer
    {
        public double CalculateSinuosity(Geometry a_geometry)
        {
            Polygon l_polygon = a_geometry as Polygon;
            if (l_polygon is null || l_polygon.IsEmpty)
            {
                return 0;
            }
            double l_area = l_polygon.Area;
            double l_perimeter = l_polygon.Length;
            // A circle scores 1, and a unit square gives 4π·1/16 ≈ 0.785.
            return 4 * Math.PI * l_area / (l_perimeter * l_perimeter);
        }
    }
}
