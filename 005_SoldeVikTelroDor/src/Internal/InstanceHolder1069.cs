using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether a distance control shows its own label (hidden where the page titles the value itself).
/// </summary>
internal static class InstanceHolder1069
{
    public static void Apply(DistanceSelectorViewModel viewModel, bool value) => viewModel.ShowLabel = value;
}
