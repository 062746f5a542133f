using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal {
    internal sealed class PolygonCentroidCursor : TableQueryCursor {

        public int PartIndex { get; set; }
        public CentroidLocation Location { get; set; }
        public bool HasZ { get; set; }
        public bool IncludeAllParts { get; set; }

        public PolygonCentroidCursor(
                FeatureSource source,
                bool logChanges,
                FeatureClass targetPointsFeatureClass,
                GroupingOptions groupingOptions,
                string sourceClassOIDFieldName,
                CentroidLocation centroidLocation)
            : base(source, logChanges, (QueryFilter)null, targetPointsFeatureClass, groupingOptions) {

            PartIndex = source.FindField(sourceClassOIDFieldName);
            Location = centroidLocation;

        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor rowCursor) {
            var accumulators = new List<FieldAccumulator>();
            var objectIds = Grouping.ObjectIds;

            if (Grouping.SelectedIds.Count > 0) { // use the selected group values

                accumulators.AddRange(Grouping.SelectedIds.Select(id => new FirstValueAccumulator(id, objectIds.FindIndex(x => x == id))));

                var targetId = DefaultId;

                if (targetId > -1 && !Grouping.SelectedIds.Contains(targetId)) {

                    accumulators.Add(new FirstValueAccumulator(targetId, objectIds.FindIndex(x => x == targetId)));

                }

            } else { // use all group values

                accumulators.AddRange(objectIds.Where(o => o > -1).Select(id => new FirstValueAccumulator(id, objectIds.FindIndex(x => x == id))));

            }

            return CreateProcessor(accumulators);

        }

        public class CentroidRowProcessor : TableQueryCursor.RowGeometryProcessor {

            protected override void OnRowVisited(Row row) {
                if (Cursor.GroupFieldName.Trim().Length == 0) {
                    Accumulator.Increment();
                }
            }

            protected override void OnGeometryRow(Geometry geometry, Row row)
            {
                var calculator = (WeightedCentroidCalculator)Calculator;
                var cursor = (PolygonCentroidCursor)Cursor;

                if (cursor.PartIndex <= -1) { // no weight field, every feature counts once

                    calculator.Add(geometry, 1d);

                    return;

                }

                var value = row[cursor.PartIndex];

                if (value == null || value is DBNull) return;

                var weight = Convert.ToDouble(value);

                if (weight > 0d) {

                    calculator.Add(geometry, weight);

                }
            }
        }

    }
}
