/*
 * Rotates each source polygon so that one of its edges lines up with the nearest line of a target
 * layer, and writes the results as rows of the job's output feature class, whose path then goes to
 * LoadDataAsync. ExecuteAsync drives a fixed sequence: validate the inputs, run setup on the
 * worker thread, let the job run its alignment, add an optional id field, then loop over the
 * source features in AlignFeatures. For each feature, BuildAlignedGeometry asks MeasureRotation
 * for an angle, and MeasureRotation uses FindNearestPath to pick a target line and segment from a
 * spatial index of target segments. The instance fields set during setup and in AlignFeatures are
 * shared state that later steps read, so the steps only work in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal partial class FeatureAligner
    {
        /// <summary>
        /// RunSetupAsync fills these three from the source layer, and they are then passed to the
        /// job and the transformer; they hold default values until setup runs.
        /// </summary>
        private GeometryType geometryType;
        protected bool hasZ;
        protected bool hasM;
        /// <summary>
        /// Both are taken from the job after RunAlignmentAsync, so AddFieldAsync and LoadDataAsync
        /// only work after that point.
        /// </summary>
        private string outputPath;
        private FeatureClass outputClass;
        /// <summary>
        /// AlignFeatures creates these three for the target layer. FindNearestPath reads target
        /// lines through targetReader, the grid cell size from densityProvider and geodesic
        /// distances from measurer, so it only works after AlignFeatures has set them.
        /// </summary>
        private FeatureGeometryReader targetReader;
        /// <summary>
        /// RunSetupAsync builds this with the final spatial reference and the Z and M flags;
        /// BuildAlignedGeometry uses it to rotate polygons.
        /// </summary>
        protected GeometryTransformer transformer;
        private AlignPolygonsJob2 job;
        private FeatureDensityProvider densityProvider;
        private GeodesicMeasurer measurer;

        public FeatureSource SourceLayer { get; set; }
        public bool UseSelectedOnly { get; set; }
        public FeatureSource TargetLayer { get; set; }
        public bool TargetIsValid { get; set; }
        public string SourceName { get; set; }
        public string TargetName { get; set; }
        public string ShapeFieldName { get; set; }
        /// <summary>
        /// All geometry math is done in this reference. When it is left null, RunSetupAsync copies
        /// the source layer's reference, and source or target shapes in any other reference are
        /// projected to it.
        /// </summary>
        public SpatialReference SpatialReference { get; set; }
        public bool ClipToExtent { get; set; }
        /// <summary>
        /// When set and not negative, FindNearestPath searches only within this distance of a
        /// feature and rejects lines that are farther away. When null or negative, the search box
        /// grows until it finds something and there is no distance cap. MeasureRotation also skips
        /// parts whose nearest point is a line end unless a value is set.
        /// </summary>
        public double? Tolerance { get; set; }
        /// <summary>
        /// Names an optional output field for the source object id; null or empty means no field is
        /// added.
        /// </summary>
        public string IdFieldName { get; set; }

        public async Task ExecuteAsync(ICancelTracker cancelTracker)
        {
            SetupContext setup = new SetupContext();
            setup.owner = this;
            setup.cancelTracker = cancelTracker;
            setup.layer = SourceLayer;
            // Validation runs before any job or worker-thread call, so missing inputs throw before
            // any data is touched.
            Validate();
            job = new AlignPolygonsJob2(ShapeFieldName, TargetName, SourceName);
            // Setup must finish first, because it sets geometryType, hasM, hasZ, SpatialReference
            // and transformer, which the alignment call below reads.
            await QueuedTask.Run(new Func<Task>(setup.RunSetupAsync));

            // If edits were already pending before this run, nothing is saved at the end.
            bool hadEdits = Project.Current.HasEdits;
            await job.RunAlignmentAsync(geometryType, SpatialReference, setup.layer, hasM, hasZ, setup.cancelTracker);

            outputPath = job.Label2;
            outputClass = job.SourceFeatures2;
            // The id field is added before AlignFeatures runs, so its source index is already in
            // job.ObjectIds2 when attributes are copied.
            await QueuedTask.Run(new Func<Task>(setup.GetSetupTask));

            await QueuedTask.Run(new Action(setup.CleanUp));

            await ValidateAsync();
            await LoadDataAsync(outputPath);

            if (!hadEdits && Project.Current.HasEdits)
                await Project.Current.SaveEditsAsync();
        }

        /// <summary>
        /// Adds an output field named fieldName with the type and length of the layer's object id
        /// field. On success, the id field's index in the source layer is appended to objectIds,
        /// which AlignFeatures uses for copying attributes. Returns with no change when the name is
        /// null or empty or the layer has no object id field.
        /// </summary>
        protected async Task AddFieldAsync(string fieldName, FeatureSource layer, List<int> objectIds)
        {
            if (string.IsNullOrEmpty(fieldName))
                return;

            IFieldDefinition idField = layer.FindOidField();
            if (idField == null)
                return;

            FieldDescriptor descriptor = new FieldDescriptor();
            descriptor.Name = fieldName;
            descriptor.Alias = fieldName;
            descriptor.Type = idField.FieldType;
            descriptor.Length = idField.Length;

            if (await FeatureImporter<SourceProperties>.AddField(outputPath, outputClass, descriptor))
                objectIds.Add(layer.FindField(idField.Name));
        }

        /// <summary>
        /// Reads the source features, only the selected ones when UseSelectedOnly is set, aligns
        /// each shape against a spatial index of target segments and inserts one output row per
        /// non-empty shape.
        /// </summary>
        private void AlignFeatures(ICancelTracker cancelTracker)
        {
            long total = 0;
            FeatureSource source = SourceLayer;

            FeatureQuery query = new FeatureQuery();
            query.Source = SourceLayer;
            query.UseSelection = UseSelectedOnly;

            using (RowCursor cursor = query.OpenCursor(cancelTracker, out total))
            {
                cancelTracker.InitCancelTracker(0L, total, 1L);
                cancelTracker.SetMessage(string.Format(Properties.Resources.ProcessingFeatures, (object)total));

                FeatureSource target = TargetLayer;
                measurer = new GeodesicMeasurer(SpatialReference, false);
                // When a reference already matches, the reader and the density provider get null
                // and no projection happens.
                bool projectSource = !SpatialReference.AreEqual(SpatialReference, source.SpatialReference, false, false);
                bool projectTarget = !SpatialReference.AreEqual(SpatialReference, target.SpatialReference, false, false);

                targetReader = new FeatureGeometryReader(target, projectTarget ? SpatialReference : null, false);
                densityProvider = new FeatureDensityProvider(FeatureClassResolver2.GetFeatureClass(target), projectTarget ? SpatialReference : null);

                cancelTracker.InitCancelTracker(0L, total, 1L);
                SpatialIndex<SegmentItem> index = densityProvider.QueryFeatureGrid(target, TargetIsValid);
                FeatureClass featureClass = job.SourceFeatures2;
                int shapeIndex = featureClass.GetDefinition().FindField(featureClass.GetDefinition().GetShapeField());
                // One row buffer is reused for every feature; the shape and the copied attributes
                // overwrite the previous values before each insert.
                RowBuffer rowBuffer = featureClass.CreateRowBuffer();
                IReadOnlyList<Field> fields = featureClass.GetDefinition().GetFields();
                List<int> fieldIndexes = job.ObjectIds2;

                foreach (Feature feature in cursor.AsFeatures())
                {
                    using (feature)
                    {
                        cancelTracker.ThrowIfCancellationRequested();

                        Geometry shape = feature.GetShape();
                        // Null or empty shapes produce no output row and do not advance the
                        // tracker.
                        if (shape == null || shape.IsEmpty)
                            continue;

                        if (projectSource)
                            shape = shape.ProjectTo(SpatialReference);

                        rowBuffer[shapeIndex] = BuildAlignedGeometry(index, shape, SpatialReference);
                        AttributeCopier.Copy(rowBuffer, fieldIndexes, feature, fields);
                        // The created row is disposed at once because only the insert is needed.
                        featureClass.CreateRow(rowBuffer).Dispose();
                        cancelTracker.Step();
                    }
                }
            }
        }

        /// <summary>
        /// Checks the aligned output before it is added to the map; the aligners here leave it as written.
        /// </summary>
        protected virtual Task ValidateAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The index of the first segment of a line that meets a geometry; -1 where none does.
        /// </summary>
        private static int GetTouchingSegmentIndex(Geometry geometry, Polyline line)
        {
            // The index runs across all parts. For a line whose first part has three segments, a
            // hit on the first segment of the second part returns 3. Each segment is tested as its
            // own one-segment polyline.
            int index = 0;
            foreach (ReadOnlySegmentCollection part in line.Parts)
            {
                foreach (Segment segment in part)
                {
                    if (!GeometryEngine.Instance.Disjoint(geometry, PolylineBuilderEx.CreatePolyline(new[] { segment }, line.SpatialReference)))
                        return index;
                    index++;
                }
            }
            return -1;
        }

        protected virtual Task LoadDataAsync(string path)
        {
            // Adds the output at path to the map; overrides may load it differently.
            return MapHelpers.AddLayerAsync(path, null);
        }

        /// <summary>
        /// Returns a rotated copy of a polygon, or an unrotated clone when there is no index or no
        /// rotation is found. The simplified shape is the one measured and rotated, while the
        /// zero-rotation case clones the original input. The cast assumes polygon input.
        /// </summary>
        protected virtual Geometry BuildAlignedGeometry(SpatialIndex<SegmentItem> index, Geometry geometry, SpatialReference spatialReference)
        {
            if (index == null)
                return geometry.Clone();

            Geometry prepared = GeometryEngine.Instance.SimplifyAsFeature(geometry, true);
            double rotation = MeasureRotation(index, prepared);
            if (rotation == 0d)
                return geometry.Clone();

            return transformer.RotatePolygon((Polygon)prepared, rotation);
        }

        /// <summary>
        /// For each part, finds the nearest target line and segment, then compares every ring
        /// segment's direction and its reverse with the target segment's direction and its reverse.
        /// The pair with the smallest absolute difference across all parts sets the rotation.
        /// Example: a target angle of 0.1 and a ring angle of 3.2 give a ring reverse of 3.2 − π ≈
        /// 0.0584 and a difference of 0.0416, so the rotation is 0.1 − 0.0584 = 0.0416. Returns 0
        /// when no part has a usable target.
        /// </summary>
        private double MeasureRotation(SpatialIndex<SegmentItem> index, Geometry geometry)
        {
            if (geometry == null || geometry.IsEmpty)
                return 0d;

            Polygon polygon = (Polygon)geometry;
            double minDifference = double.MaxValue;
            double rotation = 0d;

            foreach (ReadOnlySegmentCollection part in polygon.Parts)
            {
                Polyline ring = PolylineBuilderEx.CreatePolyline(part, geometry.SpatialReference);
                GeometryMeasure measure = new GeometryMeasure();
                measure.Geometry = ring;

                // The whole polygon is searched, not just this ring; measure carries the ring and
                // receives the coordinates of the nearest point.
                Polyline nearest = FindNearestPath(index, geometry, measure, out GeometryMeasure nearestMeasure,
                    out int segmentIndex, out double distance, out bool isTouching);
                if (nearest == null)
                    continue;

                if (!isTouching)
                {
                    List<MapPoint> points = polygon.Points.ToList();
                    ReadOnlyPointCollection nearestPoints = nearest.Points;
                    // The measures' Tolerance and Resolution carry the X and Y of the closest
                    // points found, so this rebuilds the point on the target side.
                    MapPoint measuredPoint = MapPointBuilderEx.CreateMapPoint(nearestMeasure.Tolerance, nearestMeasure.Resolution, nearest.SpatialReference);
                    MapPoint first = nearestPoints[0];
                    MapPoint last = nearestPoints[nearestPoints.Count - 1];

                    // When the closest target point is the first or last vertex of the line, the
                    // polygon lies beyond one of its ends. Without Tolerance the part is skipped;
                    // with it, the distance is recomputed against the extended line.
                    bool atStart = segmentIndex == 0 && GeometryEngine.Instance.Equals(measuredPoint, first);
                    bool atEnd = segmentIndex == nearest.PointCount - 1 && GeometryEngine.Instance.Equals(measuredPoint, last);
                    if (atStart || atEnd)
                    {
                        if (!Tolerance.HasValue)
                            continue;

                        UpdateSideDistance(points, nearest, measure, nearestMeasure, ref distance);
                    }
                }

                double angle = GeometryHelper.GetSegmentAngle(nearest, segmentIndex);
                // Gives the reverse direction by shifting down by π for angles of π or more and up
                // otherwise, so segments drawn in opposite directions can still match.
                double inverse = angle >= Math.PI ? angle - Math.PI : angle + Math.PI;

                int lastIndex = ring.PointCount - 1;
                // minDifference and rotation carry over between parts, so the best match across
                // the whole polygon wins.
                for (int i = 0; i < lastIndex; i++)
                {
                    double ringAngle = GeometryHelper.GetSegmentAngle(ring, i);
                    double ringInverse = ringAngle >= Math.PI ? ringAngle - Math.PI : ringAngle + Math.PI;

                    UpdateRotation(ref minDifference, ref rotation, angle, ringAngle);
                    UpdateRotation(ref minDifference, ref rotation, inverse, ringAngle);
                    UpdateRotation(ref minDifference, ref rotation, angle, ringInverse);
                    UpdateRotation(ref minDifference, ref rotation, inverse, ringInverse);
                }
            }

            return rotation;
        }

        /// <summary>
        /// Returns the first part of the polygon as a polyline, which FindNearestPath uses for its
        /// crossing test; non-polygon input fails the cast unless this is overridden.
        /// </summary>
        protected virtual Geometry GetFirstPolyline(Geometry geometry)
        {
            return PolylineBuilderEx.CreatePolyline(((Polygon)geometry).Parts[0], geometry.SpatialReference);
        }

        /// <summary>
        /// Finds the target line nearest to geometry and the index of its closest segment, or null
        /// when no line qualifies. A square box around the feature grows, or is fixed by Tolerance,
        /// until the index returns candidates. A second query then widens the box by the best
        /// distance found. A line that overlaps the feature ends the search: null if it crosses the
        /// first ring, otherwise it is returned as touching.
        /// </summary>
        protected Polyline FindNearestPath(SpatialIndex<SegmentItem> index, Geometry geometry, GeometryMeasure measure,
            out GeometryMeasure nearestMeasure, out int segmentIndex, out double distance, out bool isTouching)
        {
            nearestMeasure = null;
            segmentIndex = -1;
            distance = 0d;
            isTouching = false;
            int nearestId = -1;

            GeometryType shapeType = geometry.GeometryType;
            bool isPoint = shapeType == GeometryType.Point || shapeType == GeometryType.Multipoint;

            Geometry firstPolyline = GetFirstPolyline(geometry);
            // Without Tolerance, the box is scaled by this ratio on each pass, so a 100-unit box
            // becomes 120 and then 144.
            double growth = 1.2;
            double measuredX = 0d;
            double measuredY = 0d;

            Envelope searchExtent = GeometryHelper.PadEnvelope(geometry, densityProvider.CellSize);
            searchExtent = GeometryHelper.SquareEnvelope(searchExtent);

            List<SegmentItem> candidates;
            do
            {
                if (Tolerance.HasValue && Tolerance.Value >= 0d)
                {
                    double tolerance = Tolerance.Value;
                    searchExtent = GeometryHelper.SquareEnvelope(geometry.Extent);
                    searchExtent = searchExtent.Expand(tolerance, tolerance, false);
                }
                else
                    searchExtent = searchExtent.Expand(growth, growth, true);

                candidates = index.Query(GeometryConverter.ToBoundingBox(searchExtent));

                // With a fixed Tolerance box the extent never changes, so an empty result ends the
                // search instead of looping again.
                if (Tolerance.HasValue && Tolerance.Value >= 0d && candidates.Count == 0)
                    return null;
            } while (candidates.Count == 0);

            distance = double.MaxValue;
            HashSet<int> visited = new HashSet<int>();
            int startIndex = -1;
            int foundSegment = -1;

            for (int i = 0; i < candidates.Count; i++)
            {
                SegmentItem item = candidates[i];
                Polyline candidate = targetReader.GetGeometry(item.Index) as Polyline;

                bool contains = false;
                bool disjoint = true;
                // Exceptions from the relation tests are swallowed: a failed Contains counts as
                // false, and a failed Disjoint leaves the line treated as disjoint.
                try
                {
                    contains = GeometryEngine.Instance.Contains(geometry, candidate);
                }
                catch
                {
                }

                if (!contains)
                {
                    try
                    {
                        disjoint = GeometryEngine.Instance.Disjoint(geometry, candidate);
                    }
                    catch
                    {
                    }
                }

                if (contains || !disjoint)
                {
                    // A target line that crosses the first ring means the feature straddles it, so
                    // no rotation is derived.
                    if (GeometryEngine.Instance.Crosses(firstPolyline, candidate))
                        return null;

                    isTouching = true;
                    // 0 marks containment and -1 marks plain contact.
                    distance = contains ? 0 : -1;
                    nearestId = item.Index;

                    // Non-polygon input returns the touching line at once and leaves segmentIndex
                    // at -1.
                    if (!(geometry is Polygon))
                        return candidate;

                    segmentIndex = GetTouchingSegmentIndex(geometry, candidate);
                    if (segmentIndex >= 0)
                        break;

                    return null;
                }

                // Visited lines are skipped in the second pass.
                if (!visited.Contains(item.Index))
                    visited.Add(item.Index);

                GeometryMeasure candidateMeasure = measurer.ToGeodesicGeometry(candidate, false);
                // Points are measured to the line as a whole; other shapes find the nearest
                // segment pair, with startIndex and foundSegment passed by ref through every call.
                double candidateDistance = isPoint
                    ? measure.DistanceToPolyline(measurer, candidateMeasure as PolylineMeasure)
                    : GeodesicMeasurer.ComputeNearestSegments(measure, candidateMeasure, ref startIndex, ref foundSegment);

                if (distance > candidateDistance)
                {
                    distance = candidateDistance;
                    segmentIndex = foundSegment;
                    nearestId = item.Index;
                    nearestMeasure = candidateMeasure;
                    // These are saved because later measurements overwrite measure's Tolerance and
                    // Resolution; they are restored before returning.
                    measuredX = measure.Tolerance;
                    measuredY = measure.Resolution;
                }
            }

            // A closer line would have to lie within the best distance found, so the box is
            // widened by that distance and only unvisited lines are measured.
            double searchDistance = distance;
            searchExtent = GeometryHelper.SquareEnvelope(geometry.Extent);
            searchExtent = searchExtent.Expand(searchDistance, searchDistance, false);
            candidates = index.Query(GeometryConverter.ToBoundingBox(searchExtent));

            for (int i = 0; i < candidates.Count; i++)
            {
                SegmentItem item = candidates[i];
                if (visited.Contains(item.Index))
                    continue;

                Geometry candidate = targetReader.GetGeometry(item.Index);
                GeometryMeasure candidateMeasure = measurer.ToGeodesicGeometry(candidate, false);
                double candidateDistance = isPoint
                    ? measure.DistanceToPolyline(measurer, candidateMeasure as PolylineMeasure)
                    : GeodesicMeasurer.ComputeNearestSegments(measure, candidateMeasure, ref startIndex, ref foundSegment);

                if (distance > candidateDistance)
                {
                    distance = candidateDistance;
                    segmentIndex = foundSegment;
                    nearestId = item.Index;
                    nearestMeasure = candidateMeasure;
                    measuredX = measure.Tolerance;
                    measuredY = measure.Resolution;
                }
            }

            if (nearestId < 0)
                return null;

            // With Tolerance set, the nearest line is still rejected when it is farther away than
            // the tolerance.
            if (Tolerance.HasValue && Tolerance.Value >= 0d && distance > Tolerance.Value)
                return null;

            Polyline nearest = targetReader.GetGeometry(nearestId) as Polyline;
            measure.Tolerance = measuredX;
            measure.Resolution = measuredY;
            return nearest;
        }

        /// <summary>
        /// For each polygon vertex, measures the offset to the line with its end segments extended
        /// as tangents. The smallest offset is kept in distance, with the vertex stored in measure
        /// and the matching line point in nearestMeasure, X in Tolerance and Y in Resolution. If
        /// vertices fall on both sides of the extended line, distance becomes -1.
        /// </summary>
        private static void UpdateSideDistance(IEnumerable<MapPoint> points, Polyline line, GeometryMeasure measure, GeometryMeasure nearestMeasure, ref double distance)
        {
            if (points == null)
                return;

            bool rightSide = false;
            bool leftSide = false;

            foreach (MapPoint point in points)
            {
                MapPoint nearestPoint = GeometryEngine.Instance.QueryPointAndDistance(line, SegmentExtensionType.ExtendTangents, point,
                    AsRatioOrLength.AsLength, out double along, out double offset, out LeftOrRightSide side);

                if (!rightSide)
                    rightSide = side == LeftOrRightSide.RightSide;
                if (!leftSide)
                    leftSide = side == LeftOrRightSide.LeftSide;

                if (offset < distance)
                {
                    distance = offset;
                    measure.Tolerance = point.X;
                    measure.Resolution = point.Y;
                    nearestMeasure.Tolerance = nearestPoint.X;
                    nearestMeasure.Resolution = nearestPoint.Y;
                }
            }

            if (leftSide & rightSide)
                distance = -1d;
        }

        /// <summary>
        /// Keeps the angle pair with the smallest absolute difference, and rotation is the
        /// reference minus the ring angle. With a reference of 1.0, an angle of 0.9 gives a
        /// rotation of 0.1 and an angle of 1.1 gives -0.1.
        /// </summary>
        private static void UpdateRotation(ref double minDifference, ref double rotation, double referenceAngle, double angle)
        {
            double difference = Math.Abs(angle - referenceAngle);
            if (difference < minDifference)
            {
                minDifference = difference;
                rotation = referenceAngle - angle;
            }
        }

        /// <summary>
        /// Requires a source layer and non-empty source and target names; each missing value throws
        /// ArgumentException.
        /// </summary>
        private void Validate()
        {
            if (SourceLayer == null)
                throw new ArgumentException($"{SourceLayer}");

            if (string.IsNullOrEmpty(SourceName))
                throw new ArgumentException("");

            if (string.IsNullOrEmpty(TargetName))
                throw new ArgumentException("");
        }

        public FeatureAligner()
        {
        }

        /// <summary>
        /// Carries the aligner, the cancel tracker and the source layer into the delegates that
        /// ExecuteAsync queues on the worker thread. Each method reads and writes the owner's
        /// fields, and ExecuteAsync calls RunSetupAsync, GetSetupTask and CleanUp in that order.
        /// </summary>
        internal sealed class SetupContext
        {
            public FeatureAligner owner;

            public ICancelTracker cancelTracker;

            public FeatureSource layer;

            public SetupContext()
            {
            }

            internal async Task RunSetupAsync()
            {
                // The job's tool runs only when the named dataset already exists.
                if (DatasetUtilities.DatasetExists(owner.TargetName, owner.SourceName))
                    await owner.job.RunToolAsync(cancelTracker);

                owner.geometryType = layer.GetGeometryType();
                owner.hasM = layer.HasMeasures();
                owner.hasZ = layer.GetHasZ();

                // A SpatialReference set by the caller is kept; otherwise the source layer's
                // reference is used.
                if (owner.SpatialReference == null)
                    owner.SpatialReference = layer.SpatialReference;

                owner.transformer = new GeometryTransformer(owner.SpatialReference, owner.hasM, owner.hasZ);
            }

            internal Task GetSetupTask()
            {
                return owner.AddFieldAsync(owner.IdFieldName, layer, owner.job.ObjectIds2);
            }

            internal void CleanUp()
            {
                owner.AlignFeatures(cancelTracker);
            }
        }
    }
}
