/*
 * Carries the settings for building polylines from points: spatial reference text, XY tolerance, Z
 * and M flags, and the ordering and closing choices.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.PolylinesFromPoints
{
    public class PolylinesFromPointsProps
    {
        public string SpatialReference { get; set; }

        public double XYTolerance { get; set; }
        public bool HasZ { get; set; }
        public bool HasM { get; set; }

        public bool UseOrder { get; set; }
        public bool CloseLine { get; set; }
    }
}
