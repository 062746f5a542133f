using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Writes the Thiessen cell of each input point inside the extent (a tenth larger when asked): the points go to the
    /// builder, then the extent's ring; each feature's row is copied with its cell (its points' cells joined) as the shape.
    /// </summary>
    internal sealed class ThiessenPolygonBuilder : FeatureQueryCursor
    {
        private readonly Envelope _extent;
        private readonly Dictionary<long, Polygon> _cells = new Dictionary<long, Polygon>();

        public ThiessenPolygonBuilder(FeatureSource source, bool useSelection, QueryFilter filter, Envelope extent, bool expandExtent)
            : base(source, false, true, filter)
        {
            Query.UseSelection = useSelection;
            _extent = expandExtent ? extent.Expand(1.1, 1.1, true) : extent;
        }

        public FeatureClass FeatureClass
        {
            get => Target as FeatureClass;
            set => Target = value;
        }

        public FieldCapitalizationSettings[] Fields
        {
            get => Buffer;
            set => Buffer = value;
        }

        protected override void BeforeProcess(ICancelTracker progressor)
        {
            base.BeforeProcess(progressor);
            using var builder = new PolygonBuilder3(_ => true);
            builder.SetSpatialReference(new SpatialReferenceSource3 { SpatialReference = Source.SpatialReference });
            using (RowCursor cursor = Query.OpenCursor(progressor, out _))
            {
                foreach (Feature feature in cursor.AsFeatures())
                {
                    using (feature)
                        builder.AddGeometry(feature.GetObjectID(), feature.GetShape());
                }
            }

            builder.Flush();
            SpatialReference sr = _extent.SpatialReference;
            Polygon frame = PolygonBuilderEx.CreatePolygon(new[]
            {
                MapPointBuilderEx.CreateMapPoint(_extent.XMin, _extent.YMin, sr), MapPointBuilderEx.CreateMapPoint(_extent.XMin, _extent.YMax, sr),
                MapPointBuilderEx.CreateMapPoint(_extent.XMax, _extent.YMax, sr), MapPointBuilderEx.CreateMapPoint(_extent.XMax, _extent.YMin, sr)
            }, sr);
            builder.BuildPolygons(_extent, frame.Parts[0].ToArray(), null);
            foreach (var (polygon, oid) in builder.GetResult())
                _cells[oid] = _cells.TryGetValue(oid, out Polygon cell) ? (Polygon)GeometryEngine.Instance.Union(cell, polygon) : polygon;
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor rowCursor)
        {
            return new CellWriter(this);
        }

        private sealed class CellWriter : FeatureQueryCursor.RowProcessor
        {
            private readonly ThiessenPolygonBuilder _owner;
            private long _oid;

            public CellWriter(ThiessenPolygonBuilder owner) : base(owner)
            {
                _owner = owner;
            }

            protected override void ProcessRow(Row sourceRow, ICancelTracker progressor)
            {
                _oid = sourceRow.GetObjectID();
                base.ProcessRow(sourceRow, progressor);
            }

            protected override Geometry TransformGeometry(Geometry geometry)
            {
                return _owner._cells.TryGetValue(_oid, out Polygon cell) ? cell : null;
            }
        }
    }
}
