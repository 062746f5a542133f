/*
 * Carries the settings for building a polygon from points: spatial reference text, XY tolerance, Z
 * and M flags, and ordered mode.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.PolygonsFromPoints
{
    public class PolygonsFromPointsProps
    {
        public string SpatialReference { get; set; }

        public double XYTolerance  { get; set; }
        public bool HasZ           { get; set; }
        public bool HasM           { get; set; }

        public bool UseOrder { get; set; }
    }
}
