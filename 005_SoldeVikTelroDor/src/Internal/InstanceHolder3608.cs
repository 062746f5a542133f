using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Disposes a page's control.
/// </summary>
internal static class InstanceHolder3608
{
    public static void Release(ControlViewModelBase control) => control.Dispose();
}
