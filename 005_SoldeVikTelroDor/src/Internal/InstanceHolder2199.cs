using SoldeVik.TelroDor.Tools.FindMultipart;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether Find multipart's saved settings limit it to an extent.
/// </summary>
internal static class InstanceHolder2199
{
    public static bool GetExtent(FindMultipartFeaturesTool tool) => tool.UseExtent;
}
