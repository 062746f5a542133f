using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Enables or disables a check box control.
/// </summary>
internal static class InstanceHolder2209
{
    public static void SetEnabled(BooleanViewModel control, bool value) => control.Enabled = value;
}
