using System.Linq;
using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The item selected in the host's catalog pane (null when none).
/// </summary>
internal static class Catalog
{
    public static object GetSelectedItem() => Project.GetCatalogPane(false)?.SelectedItems.FirstOrDefault();
}
