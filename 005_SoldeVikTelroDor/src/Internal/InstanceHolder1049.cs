using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the page or control that sets a distance.
/// </summary>
internal static class InstanceHolder1049
{
    public static DistanceSelectorViewModel CreateDistanceSelector(IParameter parameter) => new DistanceSelectorViewModel(parameter);

    public static DistanceSelectorViewModel Create(IParameter parameter) => new DistanceSelectorViewModel(parameter);
}
