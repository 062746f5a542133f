using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Reads the geometries of the source features and collects them into polygons.
    /// </summary>
    internal sealed class FeatureGeometryLoader(FeatureSource source, bool useSelection, QueryFilter queryFilter, FeatureClass featureClass, GroupingOptions options)
        : TableQueryCursor(source, useSelection, queryFilter, featureClass, options)
    {
        /// <inheritdoc/>
        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor @this)
        {
            List<FieldAccumulator> accumulators = Data.FieldIndexes.Select(CreateAccumulator).ToList<FieldAccumulator>();

            var featureSource = (FeatureSource)Source;
            var hasZ = featureSource.GetHasZ();
            var hasM = featureSource.HasMeasures();

            PointCollector collector = Data.ValueField != null
                ? new PointCollector(Data.Length)
                : new PolygonBuildTool(Data.SpatialReference, Data.Length, hasZ, hasM);
            collector.CancelTracker = CancelTracker;

            return new RowGeometryProcessor(this, collector, accumulators);
        }

        /// <summary>
        /// Creates an accumulator which keeps the first value of the field.
        /// </summary>
        /// <param name="id">the field to accumulate</param>
        private FirstValueAccumulator CreateAccumulator(int id)
        {
            return new FirstValueAccumulator(id, Data.ObjectIds.FindIndex(value => value == id));
        }
    }
}
