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
            List<FieldAccumulator> accumulators = Options.FieldIndices.Select(CreateAccumulator).ToList<FieldAccumulator>();

            var featureSource = (FeatureSource)Source;
            var hasZ = featureSource.HasZ;
            var hasM = featureSource.HasM;

            PointCollector collector = Options.UsePointOrder
                ? new PointCollector(Options.Tolerance)
                : new PolygonBuildTool(Options.SpatialReference, Options.Tolerance, hasZ, hasM);
            collector.CancelTracker = CancelTracker;

            return CreateRowProcessor(collector, accumulators);
        }

        /// <summary>
        /// Creates an accumulator which keeps the first value of the field.
        /// </summary>
        /// <param name="id">the field to accumulate</param>
        private FirstValueAccumulator CreateAccumulator(int id)
        {
            return new FirstValueAccumulator(id, Options.ValueIds.Find(value => value == id));
        }
    }
}
