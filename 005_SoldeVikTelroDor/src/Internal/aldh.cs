using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether the rows of a layer or table of the map can be edited.
/// </summary>
internal static class aldh
{
    public static bool ewgf(IDisplayTable displayTable) => displayTable.IsEditable;
}
