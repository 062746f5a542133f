using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder21212
{
    public static void SetObjectIds(FeatureQueryBase query, List<int> objectIds) => query.ObjectIds = objectIds;
    public static void dxyo(ProcessorContracts processor, Table table) => processor.Target = table;
}
