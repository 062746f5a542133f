using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Gives a new customizable component the values customized for it.
/// </summary>
internal static class SharedHolder039
{
    public static void Register(IDisplayable component) => ToolCustomizer.Apply(component);
}
