using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether a distance page or control may be left empty.
/// </summary>
internal static class InstanceHolder1059
{
    public static void SetFlag(DistanceSelectorViewModel viewModel, bool value) => viewModel.AllowEmpty = value;

    public static void SetState(DistanceSelectorViewModel viewModel, bool value) => viewModel.AllowEmpty = value;

    public static void Apply(DistanceSelectorViewModel viewModel, bool value) => viewModel.AllowEmpty = value;
}
