using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ImportResolver
{
    public static List<DataItem> eheo(ExtendedDataSet data) => data.DataEntries;
}
