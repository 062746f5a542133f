/*
 * Cuts a polyline into segmentCount pieces of equal length. For each ratio index/segmentCount it
 * takes a point from dyeo and lets dyeq replace the polyline, then calls SplitPolyline with the
 * total length divided by segmentCount. For example, a count of 4 gives ratios 0.25, 0.5 and 0.75.
 */
using System.Collections.Generic;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolylineResampler : PolylineSplitterBase
    {
        private readonly int segmentCount;

        public PolylineResampler(int N)
        {
            segmentCount = N;
        }

        public override IEnumerable<Geometry> 
            EnumerateSplits(
                Geometry       inputGeometry,
                ICancelTracker cancelTracker)
        {
            // This method is not an iterator, so the check runs at the call, and non-polylines or
            // empty polylines give an empty sequence.
            if (inputGeometry is not Polyline polyline || SingletonHolder12212.IsEmptyGeometry(polyline))
                return System.Linq.Enumerable.Empty<Geometry>();

            for (int index = 1; index < segmentCount; index++)
            {
                double distance = (double)index / segmentCount;
                MapPoint point = SingletonHolder29012.dyeo(InstanceHolder26211.dtqk(), polyline, SegmentExtensionType.NoExtension, distance, AsRatioOrLength.AsRatio);
                polyline = (Polyline)SingletonHolder29112.dyeq(InstanceHolder26211.dtqk(), polyline, point, false, true, out bool _, out int _, out int _);
            }

            return SplitPolyline(polyline, InstanceHolder34911.GetLength(polyline) / segmentCount);
        }
    }
}
