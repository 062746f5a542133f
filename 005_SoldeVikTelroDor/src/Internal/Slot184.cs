using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates a pane of an id over the view among its arguments.
/// </summary>
internal static class Slot184
{
    public static Pane cowe(PaneCollection panes, string id, object[] args) => panes.Create(id, args?.OfType<CIMView>().FirstOrDefault());
}
