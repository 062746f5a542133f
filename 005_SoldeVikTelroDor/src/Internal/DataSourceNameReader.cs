using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether the input of a parameter has selected rows.
/// </summary>
internal static class DataSourceNameReader
{
    public static Task<bool> CheckSelectionAsync(SourceItemList parameter) => parameter.HasSelection.GetValueAsync();
}
