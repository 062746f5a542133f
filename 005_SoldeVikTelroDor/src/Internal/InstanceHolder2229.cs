using SoldeVik.TelroDor.Tools.FindMultipart;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether the saved settings add the part count field (none saved: not added).
/// </summary>
internal static class InstanceHolder2229
{
    public static bool GetValue(FindMultipartFeaturesTool.MultipartCountFieldName settings) => settings?.Add == true;
}
