using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The file filters of an output file parameter.
/// </summary>
internal static class vul
{
    public static IEnumerable<IFileFilter> droy(OutputFileParameter parameter) => parameter.FileFilters;
}
