using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The value a distance control holds (none when it is empty).
/// </summary>
internal static class StaticHolder2692
{
    public static double? GetValue(DistanceSelectorViewModel viewModel) => viewModel.Value;
}
