using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder21312
{
    public static void SetGeometryConverter(ProcessorContracts processor, ProcessorContracts.GeometryConverter converter) => processor.Operation = converter;
    public static void dxyq(FeatureQueryBase query, List<int> objectIds) => query.ObjectIds = objectIds;
}
