/*
 * Gathers points from feature rows into polylines and writes the results inside an ArcGIS edit
 * operation. FeatureEditTask creates a FeatureSelectionCursor and runs it in the edit callback.
 * For each item, the cursor pairs first-value field accumulators with a point collector. It uses
 * GeometryOperationBase when a value field is set and PolylineBuildOperation otherwise. Both
 * collectors skip points that the chord comparer matches to points already held, then turn the
 * kept points into one polyline, which can be closed. The cursor passes its cancel tracker to each
 * collector so that a running build can be stopped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Builds the line through PolylineBuilder with Tick as its progress callback, simplifies the
    /// result, then copies its parts into a builder that carries the Z and M flags of the source.
    /// </summary>
    internal sealed class PolylineBuildOperation : GeometryOperationBase
    {
        private readonly SpatialReference _spatialReference;
        /// <summary>
        /// This builder is a field reused on every call, so ApplyFilter has to empty it after each
        /// use.
        /// </summary>
        private readonly PolylineBuilderEx _templateBuilder;

        public PolylineBuildOperation(SpatialReference sr, double chord, bool close, bool hasZ, bool hasM)
            : base(chord, close)
        {
            _spatialReference = sr;
            // The builder is created with a null spatial reference, and the stored reference and
            // the source's Z/M flags are then set on it.
            _templateBuilder = new PolylineBuilderEx((SpatialReference)null)
            {
                SpatialReference = _spatialReference,
                HasZ = hasZ,
                HasM = hasM,
            };
        }

        protected override GeometryType GeometryType => GeometryType.Polyline;

        protected override IEnumerable<Geometry> ApplyFilter(IEnumerable<Geometry> geometries)
        {
            List<MapPoint> points = geometries.OfType<MapPoint>().ToList();
            points.TrimExcess();
            PolylineOptions options = new PolylineOptions
            {
                SpatialReference = _spatialReference,
                IsClosed = IsClosed,
            };
            using PolylineBuilder builder = new PolylineBuilder(new ProgressCallbackOptional(Tick));
            builder.BuildPath(options);
            builder.AddPoints(points);
            Polyline line = builder.ToPolyline();
            // Forces a network simplification of the built line before its parts are copied into
            // the template builder.
            line = GeometryEngine.Instance.SimplifyPolyline(line, SimplifyType.Network, true);
            _templateBuilder.AddParts(line.Parts);
            Geometry result = _templateBuilder.ToGeometry();
            // Without this reset, the next call would return this call's parts together with its
            // own.
            _templateBuilder.SetEmpty();
            return new Geometry[] { result };
        }

        /// <summary>
        /// Always returns true. Cancellation works only by the tracker throwing, and without a
        /// tracker the build cannot be stopped.
        /// </summary>
        private bool Tick(int tick)
        {
            ICancelTracker tracker = CancelTracker;
            if (tracker == null)
                return true;
            tracker.ThrowIfCancellationRequested();
            return true;
        }
    }

    /// <summary>
    /// Keeps only MapPoint input and builds one polyline directly from the points in the order they
    /// were added.
    /// </summary>
    internal class GeometryOperationBase : GeometryCollectionBase<MapPoint>
    {
        protected bool IsClosed;
        /// <summary>
        /// Stays null when chord is zero or negative, and then every point is kept.
        /// </summary>
        private readonly MapPointComparerBase _chordComparer;
        private ICancelTracker _cancelTracker;

        public GeometryOperationBase(double chord, bool close)
        {
            IsClosed = close;
            if (chord > 0)
                _chordComparer = new PointDistanceComparer(chord);
        }

        public ICancelTracker CancelTracker { get => _cancelTracker; set => _cancelTracker = value; }

        protected override GeometryType GeometryType => GeometryType.Polyline;

        public override void Add(Geometry geometry)
        {
            if (!(geometry is MapPoint mapPoint))
                return;
            // Contains scans the whole list with the comparer, so adding n points costs on the
            // order of n squared comparisons.
            if (_chordComparer != null && geometries.Contains(mapPoint, (IEqualityComparer<MapPoint>)_chordComparer))
                return;
            geometries.Add(mapPoint);
        }

        protected override IEnumerable<Geometry> ApplyFilter(IEnumerable<Geometry> geometries)
        {
            List<MapPoint> points = geometries.OfType<MapPoint>().ToList();
            // With no points, returns an empty polyline that has no spatial reference.
            if (points.Count == 0)
                return new Geometry[] { PolylineBuilderEx.CreatePolyline((SpatialReference)null) };
            MapPoint part = points[0];
            // Closing needs at least three points. A, B stays A–B, while A, B, C becomes A, B, C,
            // A.
            if (IsClosed && points.Count > 2)
                points.Add(part);
            // The spatial reference and the Z/M flags are taken from the first point only.
            PolylineBuilderEx builderEx = new PolylineBuilderEx(part.SpatialReference)
            {
                HasZ = part.HasZ,
                HasM = part.HasM,
            };
            builderEx.AddPart(points);
            return new Geometry[] { builderEx.ToGeometry() };
        }
    }

    internal sealed class FeatureSelectionCursor : TableQueryCursor
    {
        private bool _closePolygons;

        public FeatureSelectionCursor(
            FeatureSource featureSource,
            bool selectedOnly,
            QueryFilter filter,
            FeatureClass featureClass,
            GroupingOptions options,
            bool closePolygons)
           : base(featureSource, selectedOnly, filter, featureClass, options)
        {
            _closePolygons = closePolygons;
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor rowCursor)
        {
            // Creates one first-value accumulator for each field index in Data.FieldIndexes.
            List<FieldAccumulator> accumulators = Data.FieldIndexes
                .Select<int, FirstValueAccumulator>(CreateAccumulator)
                .ToList<FieldAccumulator>();
            FeatureSource source = (FeatureSource)Source;
            bool hasZ = source.GetHasZ();
            bool hasM = source.HasMeasures();
            // A set ValueField selects the plain point collector, and a null one selects the
            // simplifying builder that uses Data.SpatialReference.
            GeometryOperationBase geomProcessor = Data.ValueField != null
                ? new GeometryOperationBase(Data.Length, _closePolygons)
                : new PolylineBuildOperation(Data.SpatialReference, Data.Length, _closePolygons, hasZ, hasM);
            geomProcessor.CancelTracker = CancelTracker;
            return new RowGeometryProcessor(this, geomProcessor, accumulators);
        }

        private FirstValueAccumulator CreateAccumulator(int fieldIndex)
        {
            // The second argument is the position in Data.ObjectIds of the entry that equals this
            // field index.
            return new FirstValueAccumulator(fieldIndex, Data.ObjectIds.FindIndex(index => index == fieldIndex));
        }
    }

    internal sealed class FeatureEditTask : SpatialOperationBase<GroupingSettings>
    {
        private readonly bool _closePolygons;

        public FeatureEditTask(GroupingSettings settings, bool closePolygons)
            : base(GeometryType.Polyline, settings)
        {
            _closePolygons = closePolygons;
        }

        protected override async Task ProcessAsync(ICancelTracker cancelTracker)
        {
            FeatureClass targetClass = FeatureClass;
            GroupingOptions options = CreateGroupingOptions(false);
            FeatureSelectionCursor selection = new FeatureSelectionCursor(
                Source.FeatureSource,
                Source.UseSelection,
                null,
                targetClass,
                options,
                _closePolygons);
            EditOperation operation = CreateEditOperation(StringResourceDecoder.Decode("", 58356));
            // The cursor runs only when the operation executes. The target class is invalidated
            // before and after the cursor writes to it.
            operation.Callback(context =>
            {
                context.Invalidate(targetClass);
                selection.Execute(cancelTracker, null);
                context.Invalidate(targetClass);
            }, FeatureClass);
            await operation.ExecuteAsync().EnsureSucceeded(true);
        }
    }
}
