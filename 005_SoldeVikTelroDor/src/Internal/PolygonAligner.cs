/*
 * Matches each input feature against features in one or more search sources, collecting those that
 * intersect it and then the nearest others, with distance, side, along-line offset and angle where
 * the settings ask for them. The constructor fixes the working spatial reference, tolerance and
 * search radius, then `Initialize` works out the combined search extent and whether any candidates
 * can exist. `FindNearbyPoints` is the entry point: it runs `FindIntersecting` first and hands its
 * results to `FindNearest`, so a feature found by intersection is not reported again.
 * `FindNearest` grows a search envelope until it has enough candidates, measures them through
 * `GeodesicMeasurer`, sorts them and yields those within the search radius. Shapes of search
 * features are cached by object id and source across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PolygonAligner
{
    private readonly MeasurementSettings _settings;
    private readonly FeatureSource _source;
    private readonly FeatureClassQuery[] _searchSources;
    /// <summary>
    /// Set in `Initialize` when no search feature can match, so `FindNearbyPoints` returns an empty
    /// list without querying.
    /// </summary>
    private bool _hasNoCandidates;
    private readonly GeodesicMeasurer _measurer;
    /// <summary>
    /// 0.001 in geodesic mode, otherwise the XY tolerance of the working spatial reference; it is
    /// also the smallest search radius and the distance below which no angle is computed.
    /// </summary>
    private readonly double _tolerance;
    /// <summary>
    /// True only for geographic input measured geodesically; input extents and shapes are then
    /// projected to the working reference before each search.
    /// </summary>
    private readonly bool _projectInput;
    /// <summary>
    /// Union of all search source extents in the working reference; used to test overlap with the
    /// input and to stop the envelope growth in `FindNearest`.
    /// </summary>
    private Envelope _searchExtent;
    /// <summary>
    /// Padding added to each feature's extent before the nearest search; computed only for point
    /// and multipoint input and left at zero otherwise.
    /// </summary>
    private double _pointSearchSize;
    /// <summary>
    /// Raw shapes keyed first by object id and then by source, because the same id can occur in
    /// several sources; entries are never removed during the aligner's lifetime.
    /// </summary>
    private readonly Dictionary<long, Dictionary<FeatureClassQuery, Geometry>> _shapeCache;
    /// <summary>
    /// Counts features handled by `FindNearbyPoints` to trigger the memory check every 250 calls.
    /// </summary>
    private int _processedCount;
    private readonly SpatialReference _spatialReference;
    /// <summary>
    /// True when the input extent and the search extent both exist and overlap; only then is the
    /// intersection search run.
    /// </summary>
    private bool _isCompleted;

    public PolygonAligner(FeatureSource source, IEnumerable<FeatureSource> searchSources, MeasurementSettings settings)
    {
        _shapeCache = new Dictionary<long, Dictionary<FeatureClassQuery, Geometry>>();
        _source = source;
        _settings = settings;
        // The shared settings object is changed here: angles and along-line offsets need
        // locations, so locations are switched on for them.
        if (_settings.CalculateAngle || _settings.MeasureAlongLine)
        {
            _settings.IncludeLocations = true;
        }

        bool isGeodesic = _settings.MeasurementMode == LengthMeasurementType.Geodesic;
        SpatialReference sourceSpatialReference = _source.SpatialReference;
        _projectInput = sourceSpatialReference.IsGeographic & isGeodesic;
        // Geographic input measured geodesically is searched in a projected system; every later
        // search, envelope and point uses this reference.
        _spatialReference = _projectInput ? ToProjectedSpatialReference(sourceSpatialReference) : sourceSpatialReference;
        _tolerance = isGeodesic ? 0.001 : SpatialReference.XYTolerance;

        // A missing radius becomes `double.MaxValue`, so every candidate passes
        // `IsWithinSearchRadius`; a radius smaller than the tolerance is raised to it.
        _settings.SearchRadius = Math.Max(_settings.SearchRadius ?? double.MaxValue, _tolerance);

        string inputPath = _source.GetFullPath();
        // Each search source is wrapped with a flag that is true when its full path equals the
        // input's, ignoring case.
        _searchSources = searchSources
            .Select(searchSource => new FeatureClassQuery(
                searchSource,
                false,
                string.Equals(searchSource.GetFullPath(), inputPath, StringComparison.OrdinalIgnoreCase),
                SpatialReference))
            .ToArray();

        var measurer = new GeodesicMeasurer(SpatialReference, isGeodesic);
        // Locations are needed from the measurer only when the settings include them.
        measurer.IsCalibrated = _settings.IncludeLocations;
        _measurer = measurer;

        // Must run last, as it reads `_source`, `_settings` and `_searchSources`.
        Initialize();
    }

    public SpatialReference SpatialReference => _spatialReference;

    public bool IsCompleted
    {
        get => _isCompleted;
        private set => _isCompleted = value;
    }

    private void Initialize()
    {
        Envelope inputExtent = _source.GetExtent(false, _settings.InputFilter);
        if (_projectInput)
        {
            inputExtent = (Envelope)GeometryEngine.Instance.Project(inputExtent, SpatialReference);
        }

        GeometryType inputType = _source.GetGeometryType();
        if (inputType == GeometryType.Point || inputType == GeometryType.Multipoint)
        {
            var query = new FeatureQuery();
            query.Source = _source;
            query.Filter = _settings.InputFilter;
            using (RowCursor cursor = query.OpenCursor(null, out long featureCount))
            {
                // Four times the average spacing along the wider axis: an extent of 1000 by 500
                // with 100 points gives 4 × max(10, 5) = 40.
                _pointSearchSize = 4d * Math.Max(inputExtent.Width / featureCount, inputExtent.Height / featureCount);
                if (_pointSearchSize <= 0d)
                {
                    // A degenerate extent, for example all points at one spot, gives zero, so a
                    // fixed padding is used instead.
                    _pointSearchSize = 0.04;
                }
            }
        }

        // Starts from an empty envelope so the union below holds only search source extents.
        _searchExtent = new EnvelopeBuilderEx(SpatialReference).ToGeometry();

        FeatureClassQuery[] sources = _searchSources;
        for (int index = 0; index < sources.Length; index++)
        {
            FeatureClassQuery searchSource = sources[index];
            Envelope extent = searchSource.Table2.GetExtent();
            if (searchSource.HasSpatialReferenceMismatch2)
            {
                // Extents are brought into the working reference before the union so all bounds
                // are comparable.
                extent = extent.ProjectTo<Envelope>(SpatialReference);
            }

            _searchExtent = _searchExtent.Union(extent);
        }

        if (inputExtent.IsEmpty || _searchExtent.IsEmpty)
        {
            IsCompleted = false;
        }
        else
        {
            // Two extents overlap unless one lies wholly to one side of the other; touching edges
            // still count as overlap.
            IsCompleted = !(inputExtent.XMin > _searchExtent.XMax)
                          && !(inputExtent.YMin > _searchExtent.YMax)
                          && !(inputExtent.XMax < _searchExtent.XMin)
                          && !(inputExtent.YMax < _searchExtent.YMin);
        }

        if (_searchExtent.IsEmpty)
        {
            _hasNoCandidates = true;
            return;
        }

        // With a single search source carrying `IsReadOnly2`, the input feature's own id is
        // filtered out later, so a source with only one row has nothing to offer; the second
        // `MoveNext` tests for at least two rows.
        if (_searchSources.Length == 1 && _searchSources[0].IsReadOnly2)
        {
            using (RowCursor cursor = _searchSources[0].Search(null))
            {
                cursor.MoveNext();
                _hasNoCandidates = !cursor.MoveNext();
            }
        }
    }

    public IReadOnlyList<AlignedPoint> FindNearbyPoints(Feature feature, int? maxCount)
    {
        if (!maxCount.HasValue)
        {
            maxCount = int.MaxValue;
        }

        var results = new List<AlignedPoint>();
        // An empty shape cannot be measured or intersected, so it yields no matches.
        if (_hasNoCandidates || feature.GetShape().IsEmpty)
        {
            return results;
        }

        results.AddRange(FindIntersecting(feature, maxCount));
        if (results.Count < maxCount)
        {
            // Only the remaining count is requested, and the intersecting results are passed in so
            // `FindNearest` skips their ids.
            results.AddRange(FindNearest(feature, maxCount - results.Count, results));
        }

        _processedCount++;
        if (_processedCount % 250 == 0)
        {
            try
            {
                // Every 250 features, a full collection is forced when the managed heap exceeds
                // 1024 MB; any failure of this check is ignored.
                if (GC.GetTotalMemory(false) / 1048576L > 1024L)
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
            }
            catch
            {
            }
        }

        return results;
    }

    /// <summary>
    /// Yields search features whose shapes intersect the input feature, each with distance 0 and
    /// the left side. When locations or along-line offsets are wanted, a feature is yielded only if
    /// actual intersection points are found.
    /// </summary>
    private IEnumerable<AlignedPoint> FindIntersecting(Feature feature, int? maxCount)
    {
        if (!maxCount.HasValue)
        {
            maxCount = int.MaxValue;
        }

        int count = 0;
        if (!IsCompleted)
        {
            yield break;
        }

        long featureId = feature.GetObjectID();
        Geometry shape = feature.GetShape();
        if (_projectInput)
        {
            shape = GeometryEngine.Instance.Project(shape, SpatialReference);
        }

        foreach (FeatureClassQuery searchSource in _searchSources)
        {
            IEnumerable<long> ids = searchSource.GetObjectIds(shape);
            // For the source flagged by `IsReadOnly2`, the input feature itself is dropped from
            // its own result.
            if (searchSource.IsReadOnly2)
            {
                ids = ids.Where(id => id != featureId);
            }

            foreach (long id in ids)
            {
                if (count >= maxCount)
                {
                    yield break;
                }

                var point = new AlignedPoint(id, searchSource);
                point.MatchId = featureId;
                point.Distance = 0d;
                point.Side = LeftOrRightSide.LeftSide;

                // Without locations or offsets no geometry work is needed, so the id alone is
                // returned.
                if (!_settings.IncludeLocations && !_settings.MeasureAlongLine)
                {
                    count++;
                    yield return point;
                    continue;
                }

                List<MapPoint> points = shape.GetIntersectionPoints(searchSource.FindFeature(id).GetShape(), false)?.ToList();
                if (points == null || points.Count == 0)
                {
                    // A feature returned by the spatial query but with no intersection points is
                    // skipped and not counted toward `maxCount`.
                    continue;
                }

                MapPoint location = null;
                // Outside along-line measuring on a polyline source, the first intersection point
                // is taken as the location.
                if (!_settings.MeasureAlongLine || searchSource.Layer2.GetGeometryType() != GeometryType.Polyline)
                {
                    location = CreatePoint(points[0].X, points[0].Y, SpatialReference);
                }
                else
                {
                    var line = (Polyline)searchSource.FindFeature(id).GetShape();
                    double shortest = double.MaxValue;
                    foreach (MapPoint intersection in points)
                    {
                        MapPoint candidate = CreatePoint(intersection.X, intersection.Y, SpatialReference);
                        GeometryEngine.Instance.QueryPointAndDistance(line, SegmentExtensionType.NoExtension, candidate, AsRatioOrLength.AsLength, out double along, out double _, out LeftOrRightSide _);
                        if (_settings.MeasurementMode == LengthMeasurementType.Geodesic)
                        {
                            along = GetGeodesicLengthAlong(line, along, candidate);
                        }

                        along = ConvertDistance(along, _settings.DistanceUnits);
                        // Keeps the intersection with the smallest along-line length and records
                        // it as the offset; on equal lengths the earlier point stays.
                        if (!(along >= shortest))
                        {
                            point.Offset = shortest = along;
                            location = candidate;
                        }
                    }
                }

                // Falls back to the origin when no location was chosen.
                MapPoint resolved = location ?? CreatePoint(0d, 0d, SpatialReference);
                point.TargetLocation = resolved;
                point.Location = resolved;
                count++;
                yield return point;
            }
        }
    }

    /// <summary>
    /// Yields up to `maxCount` nearest search features not in `excluded`, in increasing distance,
    /// stopping at the first one beyond the search radius. Distances are measured in the measurer's
    /// units and converted to the output units just before each item is yielded.
    /// </summary>
    private IEnumerable<AlignedPoint> FindNearest(Feature feature, int? maxCount, IReadOnlyList<AlignedPoint> excluded = null)
    {
        if (!maxCount.HasValue)
        {
            maxCount = int.MaxValue;
        }

        long featureId = feature.GetObjectID();
        Geometry shape = feature.GetShape();
        if (_projectInput)
        {
            shape = GeometryEngine.Instance.Project(shape, SpatialReference);
        }

        GeometryMeasure featureMeasure = _measurer.ToGeodesicGeometry(shape, false);

        // Seen ids are tracked per layer path, so each search source needs a distinct path, since
        // `Add` throws on a repeated key.
        var excludedIds = new Dictionary<string, HashSet<long>>();
        foreach (FeatureClassQuery searchSource in _searchSources)
        {
            HashSet<long> sourceIds;
            excludedIds.Add(searchSource.Layer2.GetFullPath(), sourceIds = new HashSet<long>());
            if (searchSource.IsReadOnly2)
            {
                sourceIds.Add(featureId);
            }
        }

        if (excluded != null)
        {
            foreach (AlignedPoint previous in excluded)
            {
                // Earlier results are matched by `DatasetPath`, the same layer path used as the
                // key above.
                if (excludedIds.TryGetValue(previous.DatasetPath, out HashSet<long> previousIds))
                {
                    previousIds.Add(previous.ObjectId);
                }
            }
        }

        Envelope searchEnvelope = shape.Extent.Expand(_pointSearchSize, _pointSearchSize, false);
        // A point or flat line has zero width or height, and an envelope that flat would catch
        // little, so it is widened by the tolerance.
        searchEnvelope = EnsureMinimumSize(searchEnvelope);
        double growFactor = 2d;
        // When the input lies outside the search extent, the envelope is first moved to touch it
        // and then grows more slowly (1.4 instead of 2 per round).
        if (!IsCompleted)
        {
            GetOffsetTowards(searchEnvelope, _searchExtent, out double offsetX, out double offsetY);
            searchEnvelope = EnvelopeBuilderEx.CreateEnvelope(searchEnvelope.XMin + offsetX, searchEnvelope.YMin + offsetY, searchEnvelope.XMax + offsetX, searchEnvelope.YMax + offsetY, SpatialReference);
            growFactor = 1.4;
        }

        var candidates = new List<AlignedPoint>();
        // Each round queries every source and adds unseen ids; growth stops once enough candidates
        // are collected, the envelope covers the whole search extent, or it is empty.
        while (candidates.Count < maxCount)
        {
            foreach (FeatureClassQuery searchSource in _searchSources)
            {
                HashSet<long> ids = excludedIds[searchSource.Layer2.GetFullPath()];
                List<AlignedPoint> found = SelectCandidates(searchSource, ids, searchEnvelope).ToList();
                candidates.AddRange(found);
                foreach (AlignedPoint item in found)
                {
                    ids.Add(item.ObjectId);
                }
            }

            if (GeometryEngine.Instance.Contains(searchEnvelope, _searchExtent) || searchEnvelope.IsEmpty)
            {
                break;
            }

            searchEnvelope = searchEnvelope.Expand(growFactor, growFactor, true);
        }

        foreach (AlignedPoint candidate in candidates)
        {
            GeometryMeasure candidateMeasure = GetMeasure(candidate.Source, candidate.ObjectId);
            double distance = _measurer.MeasureGeometryDistance(featureMeasure, candidateMeasure);
            candidate.Distance = distance;
            // Location and TargetLocation are built from the measures' Tolerance and Resolution
            // values, used as X and Y.
            candidate.Location = CreatePoint(featureMeasure.Tolerance, featureMeasure.Resolution, SpatialReference);
            candidate.TargetLocation = CreatePoint(candidateMeasure.Tolerance, candidateMeasure.Resolution, SpatialReference);
        }

        // The envelope grows by √2 (about 1.414), so features outside the last box but nearer than
        // its corners are also found and measured before sorting.
        searchEnvelope = searchEnvelope.Expand(2d / Math.Sqrt(2d), 2d / Math.Sqrt(2d), true);
        foreach (FeatureClassQuery searchSource in _searchSources)
        {
            HashSet<long> ids = excludedIds[searchSource.Layer2.GetFullPath()];
            List<AlignedPoint> found = SelectCandidates(searchSource, ids, searchEnvelope).ToList();
            candidates.AddRange(found);
            foreach (AlignedPoint item in found)
            {
                GeometryMeasure itemMeasure = GetMeasure(item.Source, item.ObjectId);
                double distance = _measurer.MeasureGeometryDistance(featureMeasure, itemMeasure);
                item.Distance = distance;
                item.Location = CreatePoint(featureMeasure.Tolerance, featureMeasure.Resolution, SpatialReference);
                item.TargetLocation = CreatePoint(itemMeasure.Tolerance, itemMeasure.Resolution, SpatialReference);
            }
        }

        // After sorting, the first candidate beyond the radius ends the loop, because every later
        // one is at least as far.
        candidates = candidates.OrderBy(item => item.Distance).ToList();

        for (int index = 0; index < maxCount && index < candidates.Count; index++)
        {
            AlignedPoint nearest = candidates[index];
            // The radius check uses the unconverted distance, converted inside
            // `IsWithinSearchRadius` to the radius units.
            if (!IsWithinSearchRadius(nearest.Distance))
            {
                yield break;
            }

            double distance = nearest.Distance;
            if (_settings.MeasureAlongLine && nearest.Source.Layer2.GetGeometryType() == GeometryType.Polyline)
            {
                var line = (Polyline)nearest.Source.FindFeature(nearest.ObjectId).GetShape();
                var location = (MapPoint)nearest.Location.Clone();
                // The input-side location is projected onto the target polyline to get the
                // along-line length, the perpendicular distance and the side.
                MapPoint pointOnLine = GeometryEngine.Instance.QueryPointAndDistance(line, SegmentExtensionType.NoExtension, location, AsRatioOrLength.AsLength, out double along, out double fromLine, out LeftOrRightSide side);
                if (_settings.MeasurementMode == LengthMeasurementType.Geodesic)
                {
                    along = GetGeodesicLengthAlong(line, along, pointOnLine);
                }

                along = ConvertDistance(along, _settings.DistanceUnits);
                if (_settings.MeasurementMode == LengthMeasurementType.Planar)
                {
                    // In planar mode the distance to the line replaces the measured distance; in
                    // geodesic mode the measured value is kept.
                    distance = fromLine;
                }

                nearest.Offset = along;
                nearest.Side = side;
            }

            nearest.MatchId = featureId;
            // Features closer than the tolerance have no meaningful direction, so their angle
            // stays at its default.
            if (_settings.CalculateAngle && distance >= _tolerance)
            {
                nearest.Angle = GetAngle(nearest.Location, nearest.TargetLocation);
            }

            distance = ConvertDistance(distance, _settings.DistanceUnits);
            nearest.Distance = distance;
            yield return nearest;
        }
    }

    /// <summary>
    /// Lazily yields ids in the search geometry that are not yet excluded; callers call `ToList`
    /// before adding the found ids to the same set.
    /// </summary>
    private static IEnumerable<AlignedPoint> SelectCandidates(FeatureClassQuery searchSource, ICollection<long> excludedIds, Geometry searchGeometry)
    {
        return searchSource.GetObjectIds(searchGeometry)
            .Where(id => !excludedIds.Contains(id))
            .Select(id => new AlignedPoint(id, searchSource));
    }

    private GeometryMeasure GetMeasure(FeatureClassQuery searchSource, long objectId)
    {
        Geometry shape = null;
        // A hit needs both the id entry and the source entry; on a miss `shapes` may still hold
        // the dictionary for other sources with this id.
        if (_shapeCache.TryGetValue(objectId, out Dictionary<FeatureClassQuery, Geometry> shapes)
            && shapes.TryGetValue(searchSource, out shape))
        {
            return _measurer.ToGeodesicGeometry(shape, false);
        }

        if (shapes == null)
        {
            shapes = new Dictionary<FeatureClassQuery, Geometry>();
            _shapeCache[objectId] = shapes;
        }

        shape = searchSource.FindFeature(objectId).GetShape();
        shapes[searchSource] = shape;
        // Only the raw shape is cached; the geodesic measure is rebuilt on every call.
        return _measurer.ToGeodesicGeometry(shape, false);
    }

    /// <summary>
    /// Turns a planar length along a polyline into an ellipsoidal length by walking its segments
    /// across all parts. With segments of planar length 100 and 100 and `distanceAlong` 150, the
    /// first segment's full arc is added, then the arc from the second segment's start to `point`.
    /// A value past the end gives the whole line's length.
    /// </summary>
    private double GetGeodesicLengthAlong(Polyline line, double distanceAlong, MapPoint point)
    {
        double length = 0d;
        double traversed = 0d;
        MapPoint start;
        MapPoint end;

        foreach (Segment segment in line.Parts.SelectMany(part => part))
        {
            start = (MapPoint)segment.StartPoint.Clone();
            end = (MapPoint)segment.EndPoint.Clone();

            // The segment holding `distanceAlong` is the first one whose end, in planar length,
            // reaches it.
            if (!(traversed + segment.Length < distanceAlong))
            {
                double offsetX = point.X - segment.StartPoint.X;
                double offsetY = point.Y - segment.StartPoint.Y;
                if (offsetX == 0d && offsetY == 0d)
                {
                    // A point on the segment's start point adds nothing more.
                    return length;
                }

                end = (MapPoint)point.Clone();
                if (segment.SegmentType == SegmentType.Line)
                {
                    length += _measurer.ComputeEllipsoidalArc(start.Y, start.X, end.Y, end.X);
                    return length;
                }

                double chordToPoint = Math.Sqrt(offsetX * offsetX + offsetY * offsetY);
                double remaining = distanceAlong - traversed;
                // For a curve, the arc to the point is scaled by the planar length still to go
                // divided by the straight chord to the point.
                double partial = _measurer.ComputeEllipsoidalArc(start.Y, start.X, end.Y, end.X) * remaining / chordToPoint;
                length += partial;
                return length;
            }

            traversed += segment.Length;
            double segmentDistance = _measurer.ComputeEllipsoidalArc(start.Y, start.X, end.Y, end.X);
            if (segment.SegmentType == SegmentType.Line)
            {
                length += segmentDistance;
                continue;
            }

            double chordX = end.X - start.X;
            double chordY = end.Y - start.Y;
            double chord = Math.Sqrt(chordX * chordX + chordY * chordY);
            // A full curve adds its chord's arc scaled by the curve's planar length over its chord
            // length.
            double curveDistance = segmentDistance * segment.Length / chord;
            length += curveDistance;
        }

        return length;
    }

    private double GetAngle(MapPoint from, MapPoint to)
    {
        if (_settings.MeasurementMode == LengthMeasurementType.Geodesic)
        {
            return GeodesicMeasurer.ComputeBearing(from, to);
        }

        // Planar mode converts the segment's `Angle` from radians to degrees.
        return LineBuilderEx.CreateLineSegment(from, to, null).Angle * 180d / Math.PI;
    }

    private bool IsWithinSearchRadius(double distance)
    {
        double converted = ConvertDistance(distance, _settings.SearchRadiusUnits);
        double? radius = _settings.SearchRadius;
        // `SearchRadius` is never null here, because the constructor always sets it.
        return converted <= radius;
    }

    private double ConvertDistance(double value, Units units)
    {
        // `Units.Unknown` means no conversion: the value keeps the spatial reference's unit or
        // meters.
        if (units == Units.Unknown)
        {
            return value;
        }

        // Planar distances are in the working spatial reference's unit, geodesic distances in
        // meters.
        if (_settings.MeasurementMode != LengthMeasurementType.Geodesic)
        {
            return GeometryHelpers.ConvertDistance(value, SpatialReference.Unit, UnitCatalog.ToUnit(units));
        }

        return GeometryHelpers.ConvertDistance(value, LinearUnit.Meters, UnitCatalog.ToUnit(units));
    }

    // A projected system for searching features whose own system is geographic.
    private static SpatialReference ToProjectedSpatialReference(SpatialReference spatialReference) =>
        spatialReference.IsGeographic ? SpatialReferences.WebMercator : spatialReference;

    // The envelope grown, where it has no width or height, to the search tolerance.
    private Envelope EnsureMinimumSize(Envelope envelope)
    {
        // Only an axis of zero size is widened; an axis with any width or height keeps its size.
        double dx = envelope.Width > 0d ? 0d : _tolerance;
        double dy = envelope.Height > 0d ? 0d : _tolerance;
        return envelope.Expand(dx, dy, false);
    }

    // How far the envelope must move to reach the target envelope (0 on an axis where they overlap).
    private static void GetOffsetTowards(Envelope envelope, Envelope target, out double offsetX, out double offsetY)
    {
        // Example: an envelope spanning X 0 to 10 and a target spanning X 50 to 80 give offsetX
        // 40, so the moved envelope spans 40 to 50 and touches the target.
        offsetX = target.XMin > envelope.XMax ? target.XMin - envelope.XMax : target.XMax < envelope.XMin ? target.XMax - envelope.XMin : 0d;
        offsetY = target.YMin > envelope.YMax ? target.YMin - envelope.YMax : target.YMax < envelope.YMin ? target.YMax - envelope.YMin : 0d;
    }

    private static MapPoint CreatePoint(double x, double y, SpatialReference spatialReference)
    {
        var builder = new MapPointBuilderEx(spatialReference);
        builder.X = x;
        builder.Y = y;
        return builder.ToGeometry();
    }

    /// <summary>
    /// One match between an input feature (`MatchId`) and a search feature (`ObjectId` in
    /// `Source`). `Location` is on the input side and `TargetLocation` on the matched feature.
    /// `Offset` is the along-line length on a polyline target. `Distance` and `Offset` hold output
    /// units once yielded.
    /// </summary>
    public sealed class AlignedPoint
    {
        private long _objectId;
        private readonly FeatureClassQuery _source;
        private long _matchId;
        private MapPoint _location;
        private MapPoint _targetLocation;
        private double _offset;
        private double _distance;
        private LeftOrRightSide _side;
        private double _angle;

        public AlignedPoint(long objectId, FeatureClassQuery source)
        {
            ObjectId = objectId;
            _source = source;
        }

        public long ObjectId
        {
            get => _objectId;
            set => _objectId = value;
        }

        public FeatureClassQuery Source => _source;

        public FeatureClass FeatureClass => Source.Table2;

        public string DatasetPath => Source.Layer2.GetFullPath();

        public long MatchId
        {
            get => _matchId;
            set => _matchId = value;
        }

        public MapPoint Location
        {
            get => _location;
            set => _location = value;
        }

        public MapPoint TargetLocation
        {
            get => _targetLocation;
            set => _targetLocation = value;
        }

        public double Offset
        {
            get => _offset;
            set => _offset = value;
        }

        public double Distance
        {
            get => _distance;
            set => _distance = value;
        }

        public LeftOrRightSide Side
        {
            get => _side;
            set => _side = value;
        }

        public double Angle
        {
            get => _angle;
            set => _angle = value;
        }
    }
}
