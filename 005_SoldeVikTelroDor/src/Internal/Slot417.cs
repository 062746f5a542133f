namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the DataTools category (the main tools gallery orders its groups by these captions).
/// </summary>
internal static class Slot417
{
    public static string GetText() => CategorizedComponent.CaptionOf(ToolCatalog.ToolCategory2.DataTools);
}
