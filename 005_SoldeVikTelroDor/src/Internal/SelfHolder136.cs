using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder136
{
    public static List<SchemaData> fjdz(ExtendedDataSet data) => data.DataItems;
}
