/*
 * Source settings plus the output spatial reference and an optional tolerance for polygon
 * alignment.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AlignmentParameters2 : SourceProperties
    {
        public SpatialReference OutputSpatialReference { get; set; }
        public double? Tolerance { get; set; }
    }
}
