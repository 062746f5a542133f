/*
 * Computes weighted centroid points from source geometries and carries first values of chosen
 * fields to a target point class. CreateItem builds the field accumulators and a
 * WeightedCentroidCalculator configured from HasZ, the spatial reference and Location.
 * CentroidRowProcessor then feeds each row's geometry to that calculator, weighted by the field at
 * PartIndex. PartIndex is resolved once, in the constructor.
 */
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

            // FindField gives a negative index when the name is absent, which OnGeometryRow treats
            // as unweighted.
            PartIndex = source.FindField(sourceClassOIDFieldName);
            Location = centroidLocation;

        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor rowCursor) {
            var accumulators = new List<FieldAccumulator>();
            var objectIds = Data.ObjectIds;

            if (Data.FieldIndexes.Count > 0) { // use the selected group values

                // Each accumulator pairs a field index with its position in ObjectIds; FindIndex
                // yields -1 when the index is not listed there.
                accumulators.AddRange(Data.FieldIndexes.Select(id => new FirstValueAccumulator(id, objectIds.FindIndex(x => x == id))));

                var targetId = PartIndex;

                // The weight field is carried along too, unless it is already a selected field, so
                // it never gets two accumulators in this branch.
                if (targetId > -1 && !Data.FieldIndexes.Contains(targetId)) {

                    accumulators.Add(new FirstValueAccumulator(targetId, objectIds.FindIndex(x => x == targetId)));

                }

            } else { // use all group values

                // Negative entries are skipped; a duplicate entry still gets its own accumulator,
                // and FindIndex points both at the first position.
                accumulators.AddRange(objectIds.Where(o => o > -1).Select(id => new FirstValueAccumulator(id, objectIds.FindIndex(x => x == id))));

            }

            var calculator = new WeightedCentroidCalculator { HasZ = HasZ, SpatialReference = Data.SpatialReference, CentroidLocation = Location };
            return new CentroidRowProcessor(this, calculator, accumulators);

        }

        public class CentroidRowProcessor : TableQueryCursor.RowGeometryProcessor {

            public CentroidRowProcessor(PolygonCentroidCursor cursor, WeightedCentroidCalculator calculator, List<FieldAccumulator> accumulators)
                : base(cursor, calculator, accumulators) {
            }

            protected override void OnGeometryRow(Geometry geometry, Row row)
            {
                var calculator = (WeightedCentroidCalculator)mapper;
                var cursor = (PolygonCentroidCursor)this.cursor;

                if (cursor.PartIndex <= -1) { // no weight field, every feature counts once

                    calculator.AddWeightedPoint(geometry, 1d);

                    return;

                }

                var value = row[cursor.PartIndex];

                // A row with a null weight contributes nothing, not even the default weight 1.
                if (value == null || value is DBNull) return;

                var weight = Convert.ToDouble(value);

                // Zero and negative weights are dropped: weights 3, 0 and -2 on three rows leave
                // only the first row in the centroid.
                if (weight > 0d) {

                    calculator.AddWeightedPoint(geometry, weight);

                }
            }
        }

    }
}
