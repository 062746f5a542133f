using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4893
{
    public static LayerProcessorBase.RowProcessor Invoke(TableQueryCursor cursor, IGeometryAccumulator accumulator, List<FieldAccumulator> accumulators) => new TableQueryCursor.RowGeometryProcessor(cursor, accumulator, accumulators);
}
