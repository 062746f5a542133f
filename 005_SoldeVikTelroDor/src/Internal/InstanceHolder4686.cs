using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The customizer of a component.
/// </summary>
internal static class InstanceHolder4686
{
    public static ToolCustomizer CreateCustomizer(IDisplayable component, bool useCache) => ToolCustomizer.Get(component, useCache);
}
