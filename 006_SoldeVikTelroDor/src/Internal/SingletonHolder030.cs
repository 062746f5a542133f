using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder030
    {
        public static List<SimpleData> GetSimpleData(SchemaData schemaData) => schemaData.SimpleDataItems;
    }
}
