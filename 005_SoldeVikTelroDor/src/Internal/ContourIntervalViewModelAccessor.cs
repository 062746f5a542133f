using SoldeVik.TelroDor.UI.Tools.ConvertGridToContours;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The contour definition page's contour interval control.
/// </summary>
internal static class ContourIntervalViewModelAccessor
{
    public static DistanceSelectorViewModel Get(ContoursDefinitionViewModel page) => page.ContourIntervalViewModel;
}
