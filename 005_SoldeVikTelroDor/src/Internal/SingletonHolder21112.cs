using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder21112
{
    public static void SetTable(ProcessorContracts processor, Table table) => processor.Target = table;
}
