/*
 * Reads rows through a table-query cursor and turns each cursor into a row processor. CreateItem
 * pairs the settings' fields into FieldAccumulators. It also builds a GeometryQuery from the
 * feature source, this reader's query and its own settings, and then wraps that query in a new
 * GeometryProcessor.
 */
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RowCursorReader : TableQueryCursor
    {
        public RowCursorReader(FeatureSource a, bool b, ArcGIS.Core.Data.QueryFilter c, ArcGIS.Core.Data.FeatureClass d, GroupingOptions e) : base(a, b, c, d, e)
        {
        }

        public double Tolerance { get; set; }

        public bool ExcludeSelf { get; set; }

        public bool UseSpatialIndex { get; set; }

        protected override LayerProcessorBase.RowProcessor CreateItem(ArcGIS.Core.Data.RowCursor a)
        {
            // Each element of the first settings sequence is paired with the position of the equal
            // element in the second list, found by equality.
            List<FieldAccumulator> accumulators = InstanceHolder103.Invoke(IndexSelector.Invoke(SettingsAccessor.Invoke(this)).Select(i => SelfHolder3553.Invoke(i, ListFinder.FindIndex(ListSelector.Invoke(SettingsAccessor.Invoke(this)), j => j == i))));

            FeatureSource source = (FeatureSource)SelfHolder479.Invoke(this);

            GeometryQuery query = SingletonHolder4793.Invoke();
            SingletonHolder4803.Invoke(query, InstanceHolder37411.Invoke(source, SingletonHolder26712.Invoke(this.Query), null, false));
            SingletonHolder4813.Invoke(query, SelfHolder0743.Invoke(source));
            SelfHolder480.Invoke(query, InstanceHolder13312.Invoke(source));
            SingletonHolder4833.Invoke(query, SingletonHolder4823.Invoke(this));
            SingletonHolder4853.Invoke(query, SingletonHolder4843.Invoke(this));
            SingletonHolder4873.Invoke(query, SingletonHolder4863.Invoke(this));

            // A fresh processor is built per cursor, so no extent or accumulated geometry carries
            // over from one item to the next.
            GeometryProcessor processor = new GeometryProcessor(query);

            return SingletonHolder4893.Invoke(this, processor, accumulators);
        }
    }
}
