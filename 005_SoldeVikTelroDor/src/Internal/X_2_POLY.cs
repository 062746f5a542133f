/*
 * Turns polylines into polygons and fills attribute values for each resulting polygon.
 * PolygonBuildingCursor builds each row processor from one FirstValueAccumulator per entry in
 * Data.FieldIndexes and a geometry accumulator chosen by PolygonBuildingAlgorithm. For SIMPLE that
 * accumulator is a PolylineToPolygon, and for ADVANCED it is a PolylineBuffer, which feeds the
 * collected polylines through a tolerance-configured PolylineClipper and hands back its polygons.
 * When QueryParameters.IsEnabled is set, a NearestFeatureSearch is added, which queries the
 * template source for each non-empty geometry and keeps one field value. QueryParameters and
 * PolygonBuildOptions are plain settings holders.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Geometry accumulator that takes polylines and yields polygons, with ApplyFilter handing all
    /// of the work to the clipper held in _border.
    /// </summary>
    internal sealed class PolylineBuffer : GeometryCollectionBase<Polyline>
    {
        private readonly PolylineClipper _border;

        /// <summary>
        /// d and spatialReference are passed to the clipper once, at construction, so every later
        /// ApplyFilter call uses the same tolerance.
        /// </summary>
        public PolylineBuffer(double d, SpatialReference spatialReference)
        {
            _border = new PolylineClipper(null);
            PolylineClipper clipper = _border;
            ToleranceSettings settings = new ToleranceSettings();
            settings.SpatialReference = spatialReference;
            settings.Tolerance = d;
            clipper.Configure(settings);
        }

        protected override GeometryType GeometryType => GeometryType.Polygon;

        /// <summary>
        /// OfType drops any geometry that is not a Polyline, so points or polygons in the input add
        /// nothing, and the result is whatever the clipper enumerates after processing this batch.
        /// </summary>
        protected override IEnumerable<Geometry> ApplyFilter(IEnumerable<Geometry> geometries)
        {
            _border.ProcessPolylines(geometries.OfType<Polyline>());
            return _border.EnumeratePolygons();
        }

        protected override void OnClear()
        {
            // The clipper is disposed before the base class clears its own state.
            _border.Dispose();
            base.OnClear();
        }
    }

    /// <summary>
    /// Looks up one attribute value for a geometry from the features in QueryParameters.Template
    /// that contain it.
    /// </summary>
    internal sealed class NearestFeatureSearch : GeometryAccumulator
    {
        private QueryParameters _params;
        private readonly bool _useLowestObjectId;
        private readonly SpatialReference _sourceSR;
        private readonly SpatialQueryFilter _filter;
        private readonly int _fieldIndex;

        /// <summary>
        /// The filter asks only for the field at parameters.Offset, plus the object ID field when
        /// the source has one, so that the lowest-ID rule in AccumulateGeometry can read IDs.
        /// </summary>
        public NearestFeatureSearch(QueryParameters parameters) : base(-1, parameters.Limit)
        {
            _params = parameters;
            FeatureSource source = _params.Template;
            _sourceSR = source.SpatialReference;
            string fieldName = source.GetField(parameters.Offset).Name;
            List<string> subFields = new List<string>();
            subFields.Add(fieldName);
            _useLowestObjectId = source.HasOidField();
            if (_useLowestObjectId)
            {
                subFields.Add(source.GetOidFieldName());
            }
            SpatialQueryFilter filter = new SpatialQueryFilter();
            filter.SubFields = string.Join(",", subFields);
            // A feature matches only if its geometry contains the accumulated geometry.
            filter.SpatialRelationship = SpatialRelationship.Contains;
            _filter = filter;
            _fieldIndex = parameters.Offset;
        }

        public override void Accumulate(Row row)
        {
        }

        public override void AccumulateGeometry(Geometry geometry)
        {
            if (geometry == null || geometry.IsEmpty)
            {
                return;
            }
            // The geometry is projected into the source's spatial reference before the query, so
            // the filter geometry and the stored features share one coordinate system.
            geometry = GeometryEngine.Instance.Project(geometry, _sourceSR);
            _filter.FilterGeometry = geometry;
            long lowestObjectId = long.MaxValue;
            object value = null;
            FeatureQuery query = new FeatureQuery();
            query.Source = _params.Template;
            // Whether the selection is used follows IsReversed as it stands.
            query.UseSelection = _params.IsReversed;
            query.Filter = _filter;
            query.Recycling = false;
            using (RowCursor cursor = query.OpenCursor(null, out long count))
            {
                // With no cursor or zero matches the method returns before assigning Value, so a
                // value set by an earlier call stays in place.
                if (cursor == null || count == 0)
                {
                    return;
                }
                foreach (Feature feature in cursor.AsFeatures())
                {
                    // With object IDs, the value comes from the match with the smallest ID, which
                    // makes the result independent of cursor order; for example, matches with IDs
                    // 7, 3 and 5 yield the field value of ID 3.
                    if (_useLowestObjectId)
                    {
                        long objectId = feature.GetObjectID();
                        if (lowestObjectId > objectId)
                        {
                            lowestObjectId = objectId;
                            value = feature[_fieldIndex];
                        }
                    }
                    else
                    {
                        // Without an object ID field there is no tiebreak, so the first feature
                        // the cursor returns wins.
                        value = feature[_fieldIndex];
                        break;
                    }
                }
                // Each call that finds matches overwrites Value, so after several geometries it
                // holds the last one's result.
                Value = value;
            }
        }
    }

    /// <summary>
    /// Offset is a field index into Template, Limit goes to the accumulator's base constructor, and
    /// IsEnabled decides whether PolygonBuildingCursor adds the search at all.
    /// </summary>
    internal sealed class QueryParameters
    {
        public bool IsEnabled { get; set; }

        public int Limit { get; set; }

        public int Offset { get; set; }

        public FeatureSource Template { get; set; }

        public bool IsReversed { get; set; }
    }

    internal sealed class PolygonBuildOptions : GroupingSettings
    {
        public PolygonBuildingAlgorithm PolygonBuildingAlgorithm { get; set; }

        public bool UseLabelPoints { get; set; }

        public int LabelFieldIndex { get; set; }

        public FeatureSource LabelPointFeatureClass { get; set; }

        public bool LabelPointHasSelectedFeatures { get; set; }

        public bool Closed { get; set; }

        public int Priority { get; set; }

        public FeatureSource Source3 { get; set; }

        public bool Simplify { get; set; }
    }

    /// <summary>
    /// Query cursor that pairs field accumulators with the polygon-building accumulator selected by
    /// _algo in each RowGeometryProcessor it creates.
    /// </summary>
    internal sealed class PolygonBuildingCursor : TableQueryCursor
    {
        private readonly QueryParameters _params;
        private readonly PolygonBuildingAlgorithm _algo;
        private readonly SpatialReference _mapSR;
        private readonly double _width;

        public PolygonBuildingCursor(FeatureSource source, bool selectedOnly, PolygonBuildingAlgorithm algo, QueryFilter filter, FeatureClass featureClass, GroupingOptions options, double width, QueryParameters parameters) : base(source, selectedOnly, filter, featureClass, options)
        {
            _params = parameters;
            _algo = algo;
            // Spatial reference of the source, used for the ADVANCED buffer.
            _mapSR = source.SpatialReference;
            _width = width;
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor polyCursor)
        {
            // The second argument is the index's position in Data.ObjectIds, or -1 from FindIndex
            // when it is absent; for example, FieldIndexes [4] with ObjectIds [2, 4] gives
            // position 1.
            List<FieldAccumulator> customFields = new List<FieldAccumulator>(
                Data.FieldIndexes.Select(i => new FirstValueAccumulator(i, Data.ObjectIds.FindIndex(j => j == i))));
            if (_params.IsEnabled)
            {
                customFields.Add(new NearestFeatureSearch(_params));
            }
            IGeometryAccumulator border = null;
            // An algorithm other than SIMPLE or ADVANCED leaves border null, and that null is
            // passed on to RowGeometryProcessor.
            switch (_algo)
            {
                case PolygonBuildingAlgorithm.SIMPLE:
                    border = new PolylineToPolygon();
                    break;
                case PolygonBuildingAlgorithm.ADVANCED:
                    // _width becomes the tolerance of the clipper inside PolylineBuffer.
                    border = new PolylineBuffer(_width, _mapSR);
                    break;
            }
            List<int> oids = Data.FieldIndexes;
            int keepID = -1;
            if (oids.Count > 0)
            {
                keepID = Data.ObjectIds.FindIndex(i => i == oids[0]);
            }
            return new RowGeometryProcessor(this, border, customFields);
        }
    }
}
