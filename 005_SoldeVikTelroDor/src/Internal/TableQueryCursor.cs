/*
 * Turns runs of consecutive rows with equal key values into output rows, reading from a table or
 * feature class through a query that always includes the value field and any key fields. For each
 * row, ProcessRow asks RowAccumulator whether the key values changed. On a change it flushes the
 * previous group through ProcessGeometries, then resets the geometry mapper, the stored keys and
 * the field accumulators. Rows only join a group when they directly follow one another, so equal
 * keys spread across the input form separate groups. Initialize flushes any pending group and
 * disposes the mapper.
 */
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class TableQueryCursor : CursorQueryBase<SortedFeatureQuery>
    {
        /// <summary>
        /// The FeatureSource cast matters later, because RowGeometryProcessor casts cursor.Source
        /// back to FeatureSource to read its spatial reference.
        /// </summary>
        protected TableQueryCursor(FeatureSource source, bool backGround, QueryFilter? filter, FeatureClass featureClass, GroupingOptions data)
            : this((DataSource)source, backGround, filter, (Table)featureClass, data) { }

        protected TableQueryCursor(DataSource source, bool backGround, QueryFilter? filter, Table table, GroupingOptions data)
            : base(source, backGround, false, filter)
        {
            Data = data;
            var fields = data.FieldNames;
            // Key fields are optional, but the value field is added in every case.
            if (fields != null)
                Query.AddFields(fields);
            Query.AddFields(new[] { data.ValueField });

            Target = table;
        }

        protected ICancelTracker? CancelTracker { get; set; }

        public GroupingOptions Data { get; private set; }

        protected override void BeforeProcess(ICancelTracker cancelTracker)
        {
            // The tracker is kept so that derived cursors can check for cancellation while rows
            // are processed.
            CancelTracker = cancelTracker;
            Log.Debug("{0}: processing started", GetType().Name);
        }

        /// <summary>
        /// Groups consecutive rows with equal key values, collects their geometries and field values and writes
        /// one output row per collected geometry when the group is complete.
        /// </summary>
        public class RowGeometryProcessor : ProcessorContracts.RowProcessorBase
        {
            protected readonly TableQueryCursor cursor;
            protected readonly RowAccumulator rows;
            protected readonly IGeometryAccumulator? mapper;
            protected readonly AccumulatorSet valueSources;
            protected readonly SpatialReference? targetSr;
            private readonly bool _needsProjection;
            /// <summary>
            /// Counts the rows of the current group; zero means there is nothing to flush.
            /// </summary>
            protected int _rowCount;

            public RowGeometryProcessor(TableQueryCursor cursor, IGeometryAccumulator? mapper, List<FieldAccumulator> accumulators)
                : base(cursor)
            {
                this.cursor = cursor;
                // One entry per key field index, compared in that order against each incoming row.
                rows = new RowAccumulator(cursor.Data.FieldIndexes);
                this.mapper = mapper;
                valueSources = new AccumulatorSet(accumulators);
                SpatialReference? sourceSr = ((FeatureSource)cursor.Source).SpatialReference;
                targetSr = cursor.Data.SpatialReference;
                // The flag stays false when either spatial reference is null, so no per-row
                // projection happens then.
                if (sourceSr != null && targetSr != null)
                    _needsProjection = !sourceSr.IsEqualTo(targetSr, false);
            }

            protected override void ProcessRow(Row row, ICancelTracker? cancelTracker)
            {
                OnRowVisited(row);
                // True for the first row, since no keys are stored yet, or when any key differs.
                // For example, keys (A,1),(A,1),(A,2) give true, false, true, so the first two
                // rows form one group that is flushed before the third.
                bool newGroup = rows.HasMatchingBucket(row);
                if (newGroup)
                {
                    // The reset in finally runs even if the flush throws, so the next group never
                    // inherits old geometries, counts or key values.
                    try
                    {
                        if (_rowCount > 0)
                            ProcessGeometries();
                    }
                    finally
                    {
                        _rowCount = 0;
                        mapper?.Clear();
                        rows.AssignRowValues(row);
                        valueSources.Reset();
                    }
                }

                if (mapper != null)
                {
                    // Only Feature rows supply a shape; plain table rows add only field values.
                    Geometry? geometry = row is Feature feature
                        ? feature.GetShape()
                        : null;
                    if (geometry != null)
                    {
                        if (_needsProjection && targetSr != null)
                            geometry = GeometryExtensions.ProjectTo(geometry, targetSr);
                        // An empty geometry is dropped, but the row still counts and its values
                        // still accumulate.
                        if (!geometry.IsEmpty)
                            OnGeometryRow(geometry, row);
                    }
                }

                // This runs for every row, whether or not it had a geometry.
                valueSources.Accumulate(row);
                _rowCount++;
                OnRowFinished(row);
            }

            protected override string DoDescription(long rowId)
            {
                return string.Format(InstanceHolder378.RowDescriptionFormat, rowId);
            }

            protected virtual void OnRowVisited(Row row)
            {
            }

            /// <summary>
            /// Writes one output row for every geometry collected for the current group.
            /// </summary>
            protected virtual void ProcessGeometries()
            {
                if (mapper == null)
                    return;
                IEnumerable<Geometry>? geometries = mapper.GetGeometries(cursor.Data.HasSelection);
                // If the mapper returns null, an array holding one null element is used instead,
                // so one output row with a null shape and the accumulated values is still written.
                foreach (Geometry geometry in geometries ?? new Geometry[1])
                {
                    // Each collected geometry is projected whenever a target reference is set,
                    // independent of _needsProjection; a null geometry stays null.
                    Geometry? projected = targetSr != null
                        ? (geometry != null ? GeometryExtensions.ProjectTo(geometry, targetSr) : null)
                        : geometry;
                    SetShape(projected);
                    foreach (FieldAccumulator accumulator in valueSources.Accumulators)
                    {
                        // Null accumulators and accumulators with no target field (-1) write
                        // nothing.
                        if (accumulator is NullAccumulator)
                            continue;
                        if (accumulator.TargetIndex == -1)
                            continue;
                        // Geometry accumulators receive the output shape first, so the Value
                        // written next reflects that shape.
                        if (accumulator is GeometryAccumulator geometryAccumulator)
                            geometryAccumulator.AccumulateGeometry(projected);
                        SetValue(accumulator.TargetIndex, accumulator.Value);
                    }
                    // One insert per geometry, so a group yields as many rows as the mapper
                    // returns geometries, each with the same group-level field values.
                    InsertRow();
                }
            }

            protected virtual void OnGeometryRow(Geometry geometry, Row row)
            {
                // ProcessRow calls this only after checking that mapper is not null.
                mapper!.Add(geometry);
            }

            protected virtual void OnRowFinished(Row row)
            {
            }

            /// <summary>
            /// Flushes the group still pending and disposes the mapper even if that flush throws.
            /// </summary>
            protected override void Initialize(ICancelTracker? cancelTracker)
            {
                try
                {
                    if (_rowCount > 0)
                        ProcessGeometries();
                }
                finally
                {
                    mapper?.Dispose();
                }
            }
        }

        /// <summary>
        /// Like <see cref="RowGeometryProcessor"/>, but also writes the first group key value to a given field.
        /// </summary>
        public class FieldGeometryProcessor : RowGeometryProcessor
        {
            private readonly int _groupFieldIndex;

            public FieldGeometryProcessor(TableQueryCursor cursor, IGeometryAccumulator? mapper, int groupFieldIndex, List<FieldAccumulator> accumulators)
                : base(cursor, mapper, accumulators)
            {
                // A negative index turns off writing the group key.
                _groupFieldIndex = groupFieldIndex;
            }

            protected override void ProcessGeometries()
            {
                if (mapper == null)
                    return;
                IEnumerable<Geometry>? geometries = mapper.GetGeometries(cursor.Data.HasSelection);
                // The first key value is set once before the loop, not again for each output row.
                if (_groupFieldIndex >= 0)
                {
                    List<RowAccumulator.AccumulatorEntry> buckets = rows.Buckets;
                    if (buckets != null && buckets.Count > 0)
                        SetValue(_groupFieldIndex, buckets[0].Value);
                }
                foreach (Geometry geometry in geometries ?? new Geometry[1])
                {
                    // Unlike the base class, geometries are written exactly as the mapper returns
                    // them, with no projection.
                    SetShape(geometry);
                    foreach (FieldAccumulator accumulator in valueSources.Accumulators)
                    {
                        if (accumulator is NullAccumulator)
                            continue;
                        if (accumulator.TargetIndex == -1)
                            continue;
                        if (accumulator is GeometryAccumulator geometryAccumulator)
                            geometryAccumulator.AccumulateGeometry(geometry);
                        SetValue(accumulator.TargetIndex, accumulator.Value);
                    }
                    InsertRow();
                }
            }
        }

        /// <summary>
        /// Like <see cref="RowGeometryProcessor"/>, but a group of a single row writes its shape straight into the row buffer.
        /// </summary>
        public class SingleRowGeometryProcessor : RowGeometryProcessor
        {
            public SingleRowGeometryProcessor(TableQueryCursor cursor, IGeometryAccumulator? mapper, List<FieldAccumulator> accumulators)
                : base(cursor, mapper, accumulators)
            {
            }

            protected override void ProcessGeometries()
            {
                if (mapper == null)
                    return;
                IEnumerable<Geometry>? geometries = mapper.GetGeometries(cursor.Data.HasSelection);
                foreach (Geometry geometry in geometries ?? new Geometry[1])
                {
                    Geometry? projected = targetSr != null
                        ? (geometry != null ? GeometryExtensions.ProjectTo(geometry, targetSr) : null)
                        : geometry;
                    // A group made of a single row puts the shape into the row buffer under the
                    // shape field name, with a callback that returns the shape unchanged; larger
                    // groups use SetShape.
                    if (_rowCount == 1)
                    {
                        var buffer = Buffer;
                        // When Buffer is null, a single-row group gets no shape set, but its field
                        // values are still written and the row is still inserted.
                        if (buffer != null)
                            buffer.PutGeometry(projected, ShapeFieldName, (shape, _) => shape);
                    }
                    else
                        SetShape(projected);
                    foreach (FieldAccumulator accumulator in valueSources.Accumulators)
                    {
                        if (accumulator is NullAccumulator)
                            continue;
                        if (accumulator.TargetIndex == -1)
                            continue;
                        if (accumulator is GeometryAccumulator geometryAccumulator)
                            geometryAccumulator.AccumulateGeometry(projected);
                        SetValue(accumulator.TargetIndex, accumulator.Value);
                    }
                    InsertRow();
                }
            }
        }
    }
}
