using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether a control shows its own title (hidden inside a group of options).
/// </summary>
internal static class InstanceHolder1689
{
    public static void SetState(ParameterPageViewModel control, bool value) => control.ShowTitle = value;
}
