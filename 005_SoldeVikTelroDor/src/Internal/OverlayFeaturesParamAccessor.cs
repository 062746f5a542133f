using SoldeVik.TelroDor.UI.Tools.CreateFishnet;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The mask (overlay) features parameter of the fishnet options page.
/// </summary>
internal static class OverlayFeaturesParamAccessor
{
    public static SourceItemList Get(OptionsViewModel page) => page.OverlayFeaturesParam;
}
