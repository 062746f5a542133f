using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The type id of a catalog item.
/// </summary>
internal static class Slot067
{
    public static string cone(Item item) => item.TypeID;
}
