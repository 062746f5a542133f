using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1462
    {
        public static IEnumerable<DataRecord> Invoke(EntityCollection collection) => collection.Records;
        public static IEnumerable<DataRecord> sap(EntityCollection collection) => collection.Records;
    }
}
