using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the watermark of a text control.
/// </summary>
internal static class InstanceHolder2298
{
    public static void Apply(StringViewModel control, string text) => control.Watermark = text;
}
