namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the RasterTools category (the main tools gallery orders its groups by these captions).
/// </summary>
internal static class Slot416
{
    public static string GetText() => CategorizedComponent.CaptionOf(ToolCatalog.ToolCategory2.RasterTools);
}
