/*
 * Converts source polygon features into polyline features in a target feature class, as one edit
 * operation. PolylineEditTool builds a PolygonToPolylineConverter and uses the source's spatial
 * reference. It then runs a PolylineCursor inside the operation's callback and awaits the result.
 * Conversion progress is reported through the static OnProgress, which checks the cancel tracker
 * stored by ProcessAsync. WidthPointCursor follows the same cursor pattern for point output. It
 * flattens the points that a PolygonPointExtractor yields per polygon and can write a part id and
 * a doubled width into optional nullable fields.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolylineEditTool : FeatureImporter<PolylineEditArgs>
    {
        /// <summary>
        /// Static so the static OnProgress callback can reach it, which means every instance shares
        /// it and the value is whichever tracker the latest ProcessAsync stored.
        /// </summary>
        private static ICancelTracker _cancelTracker;

        public PolylineEditTool(PolylineEditArgs args) : base(GeometryType.Polyline, args)
        {
        }

        protected override async Task ProcessAsync(ICancelTracker cancelTracker)
        {
            // Must be stored before the converter is created, because the converter's progress
            // callback reads this field.
            _cancelTracker = cancelTracker;
            using (PolygonToPolylineConverter converter = new PolygonToPolylineConverter(new ProgressCallbackOptional(OnProgress)))
            {
                FeatureSource source = Source.FeatureSource;

                // The converter is given the source's spatial reference, so its output stays in
                // the same coordinate system as the input features.
                SpatialOptions options = new SpatialOptions();
                options.SpatialReference = source.SpatialReference;
                converter.SetOptions(options);

                FeatureClass outputClass = GetTargetFeatureClass();

                PolylineCursor cursor = new PolylineCursor(source, Source.UseSelection, null, converter);
                cursor.FeatureClass = outputClass;
                cursor.ObjectIds = ObjectIds;

                EditOperation operation = CreateEditOperation(StringResourceDecoder.Decrypt("", 61853));
                // The cursor only runs when the operation executes this callback. The output class
                // is invalidated before and after the writes so its display refreshes around the
                // inserted rows.
                operation.Callback(context =>
                {
                    context.Invalidate(outputClass);
                    cursor.Execute(cancelTracker, null);
                    context.Invalidate(outputClass);
                }, outputClass);

                // Awaited inside the using block so the converter is not disposed until the edit
                // operation has finished with it.
                await operation.ExecuteAsync().EnsureSucceeded(true);
            }
        }

        /// <summary>
        /// Returns true to let the conversion continue; cancellation is reported by throwing from
        /// ThrowIfCancelled instead.
        /// </summary>
        private static bool OnProgress(int progress)
        {
            CancelTrackerCheck.ThrowIfCancelled(_cancelTracker);
            return true;
        }
    }

    internal sealed class PolylineEditArgs : SourceProperties
    {
        public PolylineEditArgs()
        {
        }
    }

    internal sealed class WidthPointCursor : FeatureQueryBase
    {
        private string _partIdFieldName;

        private string _widthFieldName;

        private readonly PolygonPointExtractor _extractor;

        public string PartIdFieldName
        {
            get
            {
                return _partIdFieldName;
            }
            set
            {
                _partIdFieldName = value;
            }
        }

        public string WidthFieldName
        {
            get
            {
                return _widthFieldName;
            }
            set
            {
                _widthFieldName = value;
            }
        }

        public WidthPointCursor(FeatureSource source, bool useSelection, QueryFilter filter, PolygonPointExtractor extractor) : base(source, useSelection, filter)
        {
            _extractor = extractor;
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor)
        {
            return new WidthPointRowEnumerator(this, _extractor);
        }

        private sealed class WidthPointRowEnumerator : FeatureQueryBase.RowProcessor
        {
            private readonly WidthPointCursor _owner;

            private readonly PolygonPointExtractor _extractor;

            private IEnumerator<Tuple<MapPoint, int, double>> _points;

            /// <summary>
            /// An index of -1 means the field is skipped: either no name was given, FindField did
            /// not find it, or the field is not nullable.
            /// </summary>
            private int _partIdFieldIndex = -1;

            private int _widthFieldIndex = -1;

            /// <summary>
            /// Reused for every row and cleared in PreProcessRow, so it holds only the current
            /// polygon's points.
            /// </summary>
            private List<Tuple<MapPoint, int, double>> _pointBuffer = new List<Tuple<MapPoint, int, double>>(10);

            public WidthPointRowEnumerator(WidthPointCursor owner, PolygonPointExtractor extractor) : base(owner)
            {
                _owner = owner;
                _extractor = extractor;
                using (TableDefinition definition = owner.FeatureClass.GetDefinition())
                {
                    if (!string.IsNullOrEmpty(owner.PartIdFieldName))
                    {
                        _partIdFieldIndex = definition.FindField(owner.PartIdFieldName);
                        if (_partIdFieldIndex >= 0 && !Fields[_partIdFieldIndex].IsNullable)
                        {
                            _partIdFieldIndex = -1;
                        }
                    }

                    if (!string.IsNullOrEmpty(owner.WidthFieldName))
                    {
                        _widthFieldIndex = definition.FindField(owner.WidthFieldName);
                        if (_widthFieldIndex >= 0 && !Fields[_widthFieldIndex].IsNullable)
                        {
                            _widthFieldIndex = -1;
                        }
                    }
                }
            }

            protected override void PreProcessRow(Row row, ICancelTracker cancelTracker)
            {
                Polygon polygon = (Polygon)((Feature)row).GetShape();
                // Every part's point tuples are merged into one sequence, and null parts are
                // skipped; a polygon with no points gives an empty buffer, so ShouldProcessRow
                // returns false on its first call.
                IEnumerator<IEnumerable<Tuple<MapPoint, int, double>>> parts = _extractor.CreateGeometry(polygon).GetEnumerator();
                _pointBuffer.Clear();
                while (parts.MoveNext())
                {
                    if (parts.Current != null)
                    {
                        _pointBuffer.AddRange(parts.Current);
                    }
                }

                _points = _pointBuffer.GetEnumerator();
            }

            /// <summary>
            /// Needs PreProcessRow to have run for this row, since _points is null until then. Each
            /// call writes one output point and returns false once the buffer is used up.
            /// </summary>
            protected override bool ShouldProcessRow(Row row, ICancelTracker cancelTracker)
            {
                if (!_points.MoveNext())
                {
                    return false;
                }
                Tuple<MapPoint, int, double> point = _points.Current;
                SetShape(point.Item1);
                FillAttributes(_owner.ObjectIds, row);
                if (_partIdFieldIndex > -1)
                {
                    SetValue(_partIdFieldIndex, point.Item2);
                }
                if (_widthFieldIndex > -1)
                {
                    // The third tuple value is doubled before it is stored, so 1.5 is written as
                    // 3.0.
                    SetValue(_widthFieldIndex, point.Item3 * 2.0);
                }
                return true;
            }

            protected override void PostProcessRow(Row row, ICancelTracker cancelTracker)
            {
            }
        }
    }
}
