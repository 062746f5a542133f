using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether a distance control shows its units (hidden for a plain number).
/// </summary>
internal static class StaticHolder2902
{
    public static void Apply(DistanceSelectorViewModel viewModel, bool value) => viewModel.ShowUnits = value;
}
