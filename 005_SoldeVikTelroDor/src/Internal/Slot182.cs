using System.Collections.Generic;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds the panes of an id.
/// </summary>
internal static class Slot182
{
    public static IEnumerable<Pane> cowa(PaneCollection panes, string id) => panes.Find(id);
}
