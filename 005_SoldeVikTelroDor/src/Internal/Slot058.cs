using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds a module of the host by its id.
/// </summary>
internal static class Slot058
{
    public static Module comm(string id) => FrameworkApplication.FindModule(id);
}
