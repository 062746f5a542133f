namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a layer or table of the map (Edit in Excel links its worksheet by it).
/// </summary>
internal static class EntryNameProvider
{
    public static string GetEntryName(ILayer layer) => layer?.Name;
}
