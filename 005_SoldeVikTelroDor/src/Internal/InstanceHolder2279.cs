using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the label of a text control.
/// </summary>
internal static class InstanceHolder2279
{
    public static void Apply(StringViewModel control, string text) => control.Label = text;
}
