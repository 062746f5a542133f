using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Counts the selected rows of a table source.
/// </summary>
internal static class aldm
{
    public static Task<long> ewgp(TableSource2 source) => source.SelectedCount.GetValueAsync();
}
