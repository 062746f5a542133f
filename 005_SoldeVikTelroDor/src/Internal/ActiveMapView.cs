using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The map views open in the host.
/// </summary>
internal static class ActiveMapView
{
    /// <summary>The map views of the open map panes, with the active view when <paramref name="includeActive"/> is set.</summary>
    public static IEnumerable<MapView> GetAllMapViews(bool includeActive)
    {
        List<MapView> views = FrameworkApplication.Panes.OfType<IMapPane>().Select(pane => pane.MapView).Where(view => view != null).ToList();
        if (includeActive && MapView.Active is MapView active && !views.Contains(active))
            views.Add(active);
        return views;
    }
}
