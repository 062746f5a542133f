/*
 * Carries the settings for turning polylines into polygons: spatial reference text, XY tolerance,
 * Z and M flags, and which build path to use.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.PolygonsFromPolylines
{
    public class PolygonsFromPolylinesProps
    {
        public string SpatialReference { get; set; }

        public double XYTolerance  { get; set; }
        public bool HasZ           { get; set; }
        public bool HasM           { get; set; }

        public bool UseAdvancedAlgorithm { get; set; }
        public bool UseOrder             { get; set; }
    }
}
