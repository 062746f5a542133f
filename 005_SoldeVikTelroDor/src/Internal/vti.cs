using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The data sources of a dataset list.
/// </summary>
internal static class vti
{
    public static IEnumerable<IDataSource> drms(SourceItemList list) => list.Entries;
}
