using SoldeVik.TelroDor.UI.Tools.ConvertGridToContours;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The contour definition page's base contour control.
/// </summary>
internal static class BaseContourViewModelAccessor
{
    public static DistanceSelectorViewModel Get(ContoursDefinitionViewModel page) => page.BaseContourViewModel;
}
