using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether an enumeration page may be left without a value.
/// </summary>
internal static class InstanceHolder1119
{
    public static void SetFlag(EnumSelectorViewModel page, bool value) => page.IsNullable = value;
}
