using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PartListWrapper
    {
        public static List<SchemaData> GetSchemaData(ExtendedDataContainer extendedData) => extendedData.Records;
    }
}
