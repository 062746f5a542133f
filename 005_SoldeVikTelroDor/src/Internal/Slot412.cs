namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the ImportExportTools category (the main tools gallery orders its groups by these captions).
/// </summary>
internal static class Slot412
{
    public static string GetText() => CategorizedComponent.CaptionOf(ToolCatalog.ToolCategory2.ImportExportTools);
}
