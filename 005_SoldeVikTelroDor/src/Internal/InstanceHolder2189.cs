using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether the extent page offers the option to use an extent at all.
/// </summary>
internal static class InstanceHolder2189
{
    public static void SetEnabled(ExtentSelectorViewModel page, bool value) => page.ShowUseExtentOption = value;
}
