/*
 * Holds the settings for splitting polylines: a split method, a tolerance, segment count,
 * remainder flag and distance, with each length paired with its own unit.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SplitPolylineParameters : SourceDescriptor
    {
        public SplitPolylineMethod SplitMethod { get; set; }

        public double Tolerance { get; set; }

        public Unit ToleranceUnit { get; set; }

        public int SegCount { get; set; }

        public bool IncludeRemainder { get; set; }

        public double Distance { get; set; }

        public Unit DistanceUnit { get; set; }
    }
}
