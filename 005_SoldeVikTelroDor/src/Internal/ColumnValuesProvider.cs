using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The extensions of a file filter.
/// </summary>
internal static class ColumnValuesProvider
{
    public static IEnumerable<string> cuxo(IFileFilter filter) => filter.Extensions2;
}
