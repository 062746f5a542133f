using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Clicks a gallery item (the main tools gallery hands it the item clicked).
/// </summary>
internal static class Slot424
{
    public static void Apply(BaseGalleryItem item) => item.Click();
}
