namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a layer of the map is editable.
/// </summary>
internal static class aldj
{
    public static bool ewgj(ILayer layer) => layer is ISelectionInfo info && info.IsEditable;
}
