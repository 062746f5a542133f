using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The value a control reports with its statistics property (none for a count).
/// </summary>
internal static class InstanceHolder3538
{
    public static object GetValue(StatEventArgs e) => e.PropertyValue;
}
