using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the page that selects a tool's processing extent.
/// </summary>
internal static class InstanceHolder1229
{
    public static ExtentSelectorViewModel CreateExtentSelector(EnvelopeParameter parameter, IMapHolder mapSource) => new ExtentSelectorViewModel(parameter, mapSource);
}
