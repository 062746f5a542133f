using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The catalog path of a clipboard item.
/// </summary>
internal static class SingletonHolder2532
{
    public static string elmh(ClipboardItem item) => item.CatalogPath;
}
