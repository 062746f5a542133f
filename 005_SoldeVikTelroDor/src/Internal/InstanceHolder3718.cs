using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The error message of a page's control.
/// </summary>
internal static class InstanceHolder3718
{
    public static string GetError(ControlViewModelBase control) => control.Error;
}
