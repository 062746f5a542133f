using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ExtendedDataItemsAccessor
    {
        public static List<NamedValue2> GetItems(ExtendedDataContainer extendedData) => extendedData.Details;
    }
}
