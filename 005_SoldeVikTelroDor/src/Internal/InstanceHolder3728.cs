using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The warning message of a page's control.
/// </summary>
internal static class InstanceHolder3728
{
    public static string GetWarning(ControlViewModelBase control) => control.Warning;
}
