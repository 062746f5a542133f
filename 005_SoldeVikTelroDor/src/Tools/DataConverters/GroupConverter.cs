/*
 * Merges consecutive input rows into groups and writes one output row for each shape a group
 * yields. The converter fixes its input fields (the aggregated fields plus the group field) and
 * its output table when it is built, then copies its settings in PrepareExecution, and an operator
 * built after that reads the copy. For each row the operator checks for a group break and flushes
 * the pending group if there is one. It then collects the row's shape and folds the row's
 * attributes into the aggregators. Flush writes the combined shapes and the aggregated values
 * through a shared row buffer, and DoFinish flushes the last group.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using DotNetUtils.Wrappers;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.CalculateGeometry;

namespace SoldeVik.TelroDor.Tools.DataConverters
{
    public abstract class GroupConverter : InputRowsConverter<InputRowsOptions>
    {
        #region Constructors

        /// <summary>
        /// Delegates to the Table overload, treating the feature class as its table.
        /// </summary>
        protected GroupConverter(IDisplayTable attribTable, bool useSelection, QueryFilter filter, FeatureClass outputFeatureClass, GroupConverterData groupConverterData)
            : this(attribTable, useSelection, filter, (Table)outputFeatureClass, groupConverterData)
        {
        }

        protected GroupConverter(IDisplayTable attribTable, bool useSelection, QueryFilter filter, Table outputTable, GroupConverterData groupConverterData)
            : base(attribTable, false, filter) // Do not allow recycling or any other ops reusing the same original cursor will break.
        {
            ConverterData = groupConverterData;
            Options.UseSelection = useSelection;
            // Registers every aggregated field and then the group field with the input options, so
            // input rows carry the values that the aggregators and the group check read.
            Options.AddFields(groupConverterData.Fields.ToArray());
            Options.AddFields(new string[] { groupConverterData.GroupFieldName });

            this.SetOutputTable(outputTable);
        }

        #endregion

        #region Properties
        public GroupConverterData Data { get; private set; }

        protected ICancelTracker Tracker { get; set; }
        #endregion

        protected override void PrepareExecution(ICancelTracker tracker)
        {
            this.Tracker = tracker;
            // Data is assigned only here, so a GroupOperator, whose constructor reads Data, must
            // be created after PrepareExecution; otherwise it fails on a null Data. The run then
            // works on the Clone result, not on ConverterData itself.
            this.Data = ConverterData.Clone();
        }

        #region Nested Classes

        public class GroupOperator : InputRowsConverterOperator
        {
            protected readonly GroupConverter _groupConverter;
            protected readonly GroupHolder _groupHolder;
            protected readonly GeometryHolder _geometryHolder;
            protected readonly AttributesHolder _attributesHolder;
            private readonly SpatialReference _outputSpatialReference;
            private readonly bool _projectGeometries;
            /// <summary>
            /// Number of rows folded into the pending group; zero means there is nothing to flush.
            /// </summary>
            private int _groupCount;

            public GroupOperator(GroupConverter groupConverter, GeometryHolder geometryHolder, List<Aggregator> aggregators)
                : base(groupConverter)
            {
                _groupConverter = groupConverter;
                _groupHolder = new GroupHolder(_groupConverter.Data.GroupByFields);
                _geometryHolder = geometryHolder;
                _attributesHolder = new AttributesHolder(aggregators);
                ArcGIS.Core.Geometry.SpatialReference spatialReference = _groupConverter.OutputTable.GetSpatialReference();
                _outputSpatialReference = _groupConverter.Data.OutputSpatialReference;

                // Shapes are projected on input only when the output table and the settings both
                // have a spatial reference and the two differ; if either one is null, rows keep
                // their own shapes.
                if (spatialReference != null)
                {
                    if (_outputSpatialReference != null)
                    {
                        _projectGeometries = !(spatialReference.IsEqual(_outputSpatialReference, false));
                    }
                }
            }

            #region Base overrides

            protected override void DoOperate(ArcGIS.Core.Data.Row row, ICancelTracker tracker)
            {
                PreprocessRow(row);

                // A true result marks the start of a new group: the pending group is written out
                // if it holds any rows, and the holders restart from this row's values, so only
                // one group is held at a time.
                if (_groupHolder.MatchesKey(row))
                {
                    try
                    {
                        // On the very first row _groupCount is still zero, so nothing is flushed.
                        if (_groupCount > 0)
                        {
                            Flush();
                        }
                    }
                    finally
                    {
                        // The reset sits in finally, so even a failing Flush leaves the holders
                        // cleared and keyed to the new row.
                        _groupCount = 0;
                        _geometryHolder?.Clear();
                        _groupHolder.SetValues(row);
                        _attributesHolder.Clear();
                    }
                }

                if (_geometryHolder != null)
                {
                    // 1. Get output geometry.
                    var geometry = (row as Feature)?.GetNormalizedShape();

                    if (geometry != null)
                    {
                        if (_projectGeometries && _outputSpatialReference != null)
                        {
                            geometry = GeometryEngine.Instance.Project(geometry, _outputSpatialReference);
                        }
                        // Empty shapes are dropped so they never reach the geometry operation.
                        if (!geometry.IsEmpty)
                        {
                            _geometryHolder.AddGeometry(geometry);
                        }
                    }
                }

                // 2. Set attribute values.
                _attributesHolder.Aggregate(row);
                // Attributes are aggregated for every row, even one whose shape was null or empty,
                // and every row counts toward the group.
                _groupCount++;

                PostprocessRow(row);
            }

            protected override string DoDescription(long count) => string.Format(LocalizableStrings.FormatProcessedRows, count);

            protected virtual void PreprocessRow(Row row)
            {
            }

            protected virtual void Flush()
            {
                if (_geometryHolder == null)
                {
                    return;
                }

                // Emit all stored geometries.
                var geometries = _geometryHolder.GetGeometries(_groupConverter.Data.GeometryOperation) ?? new Geometry[1]; // Ensure we emit at least 1, so attribute-aggregation-only works too.
                // When GetGeometries returns null, the single null entry gives one output row with
                // a null shape whose attributes are still filled.
                foreach (var geometry in geometries)
                {
                    // Here shapes are projected whenever the settings name an output spatial
                    // reference, whatever _projectGeometries says; null entries pass through
                    // unchanged.
                    var newGeometry = (_outputSpatialReference != null) && (geometry != null) ? GeometryEngine.Instance.Project(geometry, _outputSpatialReference) : geometry;
                    EmitOutputShape(newGeometry);

                    // Emit result groups.
                    foreach (var aggregator in _attributesHolder.Aggregators)
                    {
                        // Geometry aggregators feed the shape rather than a field, and an index of
                        // -1 means the aggregator has no output field.
                        if (aggregator is GeometryAggregator)
                            continue;

                        if (aggregator.RelativeOutputFieldIndex == -1)
                            continue;

                        // UnionConstant is given the shape of the row being written before its
                        // value is read.
                        if (aggregator is UnionConstant unionConstant)
                        {
                            unionConstant.Geometry = newGeometry;
                        }

                        EncodedValue encodedValue = aggregator.GetValue();
                        EmitOutputValue(aggregator.RelativeOutputFieldIndex, encodedValue);
                    }
                    // The same RowBuffer is reused for every insert. For example, a group whose
                    // holder returns two shapes gives two output rows, each holding the values set
                    // just before its insert.
                    Output.InsertCursor.Insert(RowBuffer);
                }
            }

            protected virtual void PostprocessRow(Row row)
            {
            }

            protected override void DoFinish(ICancelTracker tracker)
            {
                try
                {
                    // The last group is never followed by a group break, so it is written here.
                    if (_groupCount > 0)
                    {
                        Flush();
                    }
                }
                finally
                {
                    // A using statement with an empty body disposes the geometry holder even if
                    // the last Flush throws, and it skips the call when the holder is null.
                    using (_geometryHolder) ;
                }
            }
            #endregion
        }

        /// <summary>
        /// Similar to <see cref="GroupOperator"/> but treats grouping field as a special case.
        /// </summary>
        public class AdvancedGroupOperator : GroupOperator
        {
            private readonly int _outputGroupFieldIndex;

            public AdvancedGroupOperator(GroupConverter groupConverter, GeometryHolder geometryHolder, int outputGroupFieldIndex, List<Aggregator> aggregators)
                : base(groupConverter, geometryHolder, aggregators)
            {
                _outputGroupFieldIndex = outputGroupFieldIndex;
            }

            /// <summary>
            /// Unlike the base Flush, this one writes shapes exactly as returned, without
            /// reprojecting them.
            /// </summary>
            protected override void Flush()
            {
                if (_geometryHolder == null)
                {
                    return;
                }

                // Emit all stored geometries.
                var geometries = _geometryHolder.GetGeometries(_groupConverter.Data.GeometryOperation) ?? new Geometry[1]; // Ensure we emit at least 1, so attribute-aggregation-only works too.
                var groupValues = _groupHolder.Values;

                // The first group value is written to its own output field once, before the loop.
                // Because every insert reuses RowBuffer, each output row of the group carries that
                // value. A negative index or an empty value list leaves the field untouched.
                if (_outputGroupFieldIndex >= 0)
                {
                    if (groupValues != null && groupValues.Count > 0)
                    {
                        EmitOutputValue(_outputGroupFieldIndex, groupValues[0].Value);
                    }
                }

                foreach (var geometry in geometries)
                {
                    EmitOutputShape(geometry);

                    // Emit result groups.
                    foreach (var aggregator in _attributesHolder.Aggregators)
                    {
                        if (aggregator is GeometryAggregator)
                            continue;

                        if (aggregator.RelativeOutputFieldIndex == -1)
                            continue;

                        if (aggregator is UnionConstant unionConstant)
                        {
                            unionConstant.Geometry = geometry;
                        }

                        EncodedValue encodedValue = aggregator.GetValue();
                        EmitOutputValue(aggregator.RelativeOutputFieldIndex, encodedValue);
                    }
                    Output.InsertCursor.Insert(RowBuffer);
                }
            }
        }
        #endregion Nested Classses
    }
}
