/*
 * Cuts polylines into pieces of a set length. IntervalPolylineSplitter puts a part break at each
 * multiple of the interval along the line. The shared SplitPolyline helper then regroups those
 * parts into pieces no longer than the interval, within XY tolerance. GeometrySplitQueueBase holds
 * a source geometry and a queue for subclasses that hand out pieces one at a time. GroupingOptions
 * carries field, object ID, spatial reference and length settings.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GroupingOptions
    {
        public List<int> FieldIndexes { get; set; }
        public string[] FieldNames { get; set; }
        public string ValueField { get; set; }
        /// <summary>
        /// A selection counts as present whenever a field name array is set, even an empty one.
        /// </summary>
        public bool HasSelection => FieldNames != null;
        public List<int> ObjectIds { get; set; }
        public bool HasItems => ObjectIds != null && ObjectIds.Count > 0;
        public SpatialReference SpatialReference { get; set; }
        public double Length { get; set; }
    }

    internal abstract class GeometrySplitQueueBase
    {
        protected Geometry SourceGeometry { get; private set; }
        protected Queue<Geometry> edited_ = new Queue<Geometry>();

        public void SplitGeometry(Geometry geometry)
        {
            SourceGeometry = geometry;
            DoSplitGeometry();
        }

        /// <summary>
        /// Returns null until SplitGeometry has supplied a source, and after that defers to the
        /// subclass.
        /// </summary>
        public Geometry NextGeometry()
        {
            if (SourceGeometry == null)
                return null;
            return DoNextGeometry();
        }

        /// <summary>
        /// Empties only the queue; the source geometry stays set, so NextGeometry still defers to
        /// the subclass.
        /// </summary>
        public void Clear()
        {
            edited_.Clear();
        }

        protected abstract void DoSplitGeometry();
        protected abstract Geometry DoNextGeometry();
    }

    internal sealed class IntervalPolylineSplitter : PolylineSplitterBase
    {
        private readonly double splitInterval;

        public IntervalPolylineSplitter(double length)
        {
            splitInterval = length;
        }

        public override IEnumerable<Geometry> EnumerateSplits(
            Geometry geometry, SoldeVik.TelroDor.Core.ICancelTracker cancelTracker)
        {
            Polyline polyline = geometry as Polyline;
            if (polyline == null || polyline.IsEmpty)
            {
                return Enumerable.Empty<Geometry>();
            }

            double segmentLength = splitInterval;
            double upper = polyline.Length;
            // Break points sit at each whole multiple of the interval strictly below the total
            // length; with length 25 and interval 10 the loop splits at 10 and 20, giving parts of
            // 10, 10 and 5.
            while (segmentLength < upper)
            {
                MapPoint splitPoint = GeometryEngine.Instance.QueryPoint(
                    polyline,
                    SegmentExtensionType.NoExtension,
                    segmentLength,
                    AsRatioOrLength.AsLength);
                // The true flag makes each split start a new part, and SplitPolyline later groups
                // on those parts.
                polyline = (Polyline)GeometryEngine.Instance.SplitAtPoint(
                    polyline, splitPoint, false, true, out _, out _, out _);
                segmentLength += splitInterval;
            }

            return SplitPolyline(polyline, splitInterval);
        }
    }

    internal abstract class PolylineSplitterBase
    {
        protected static IEnumerable<Geometry> SplitPolyline(Polyline polyline, double targetLength)
        {
            double progress = 0d;
            var pb = new PolylineBuilderEx(polyline.SpatialReference)
            {
                HasID = polyline.HasID,
                HasM = polyline.HasM
            };
            double tolerance = polyline.SpatialReference.XYTolerance;

            foreach (var segments in polyline.Parts)
            {
                double partLength = segments.Sum(seg => seg.Length);
                // Closes the current piece before a part would push it past the target by more
                // than tolerance; for parts 10, 10 and 5 with target 10 this yields three pieces.
                if (progress + partLength - targetLength > tolerance)
                {
                    yield return pb.ToGeometry();
                    pb.SetEmpty();
                    progress = 0;
                }

                progress += partLength;
                pb.AddPart(segments);
            }
            // Emits the last piece, which may be shorter, unless nothing was collected.
            if (progress > 0d)
            {
                yield return pb.ToGeometry();
            }
        }

        public abstract IEnumerable<Geometry> EnumerateSplits(
            Geometry geometry, SoldeVik.TelroDor.Core.ICancelTracker cancelTracker);
    }
}
