using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether the extent page limits the tool to an extent.
/// </summary>
internal static class InstanceHolder1249
{
    public static void SetExtent(ExtentSelectorViewModel page, bool useExtent) => page.UseExtent = useExtent;
}
