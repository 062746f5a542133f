using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Writes the constrained Thiessen cell of each input point: the points go to the builder, then
    /// each constraining feature's rings; each feature's row is copied with its cell (its points' cells joined) as the shape
    /// (points outside every constraining feature get no row).
    /// </summary>
    internal sealed class FeatureProcessor : FeatureQueryCursor
    {
        private readonly FeatureSource _constrainSource;
        private readonly bool _constrainUseSelection;
        private readonly PolygonBuilder3 _builder;
        private readonly Dictionary<long, Polygon> _cells = new Dictionary<long, Polygon>();

        public FeatureProcessor(FeatureSource source, bool useSelection, QueryFilter filter, FeatureSource constrainSource, bool constrainUseSelection, PolygonBuilder3 builder)
            : base(source, false, true, filter)
        {
            Query.UseSelection = useSelection;
            _constrainSource = constrainSource;
            _constrainUseSelection = constrainUseSelection;
            _builder = builder;
        }

        public FeatureClass DestinationFeatureClass
        {
            get => Target as FeatureClass;
            set => Target = value;
        }

        public FieldCapitalizationSettings[] Capitalizations
        {
            get => Buffer;
            set => Buffer = value;
        }

        protected override void BeforeProcess(ICancelTracker progressor)
        {
            base.BeforeProcess(progressor);
            using (RowCursor cursor = Query.OpenCursor(progressor, out _))
            {
                foreach (Feature feature in cursor.AsFeatures())
                {
                    using (feature)
                        _builder.AddGeometry(feature.GetObjectID(), feature.GetShape());
                }
            }

            _builder.Flush();
            var constrain = new FeatureQuery { Source = _constrainSource, UseSelection = _constrainUseSelection };
            using (RowCursor cursor = constrain.OpenCursor(progressor, out _))
            {
                foreach (Feature feature in cursor.AsFeatures())
                {
                    using (feature)
                    {
                        if (!(feature.GetShape() is Multipart shape) || shape.IsEmpty)
                            continue;
                        List<Segment[]> rings = shape.Parts.Select(part => part.ToArray()).ToList();
                        _builder.BuildPolygons(shape.Extent, rings[0], rings.Skip(1));
                        foreach (var (polygon, oid) in _builder.GetResult())
                            _cells[oid] = _cells.TryGetValue(oid, out Polygon cell) ? (Polygon)GeometryEngine.Instance.Union(cell, polygon) : polygon;
                    }
                }
            }
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor rowCursor)
        {
            return new CellWriter(this);
        }

        private sealed class CellWriter : FeatureQueryCursor.RowProcessor
        {
            private readonly FeatureProcessor _owner;
            private long _oid;

            public CellWriter(FeatureProcessor owner) : base(owner)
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
