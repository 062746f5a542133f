using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the check box control of a boolean parameter.
/// </summary>
internal static class InstanceHolder1679
{
    public static BooleanViewModel CreateBoolean(BooleanParameter parameter) => new BooleanViewModel(parameter);
}
