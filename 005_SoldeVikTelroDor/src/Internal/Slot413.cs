namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the OverlayTools category (the main tools gallery orders its groups by these captions).
/// </summary>
internal static class Slot413
{
    public static string GetText() => CategorizedComponent.CaptionOf(ToolCatalog.ToolCategory2.OverlayTools);
}
