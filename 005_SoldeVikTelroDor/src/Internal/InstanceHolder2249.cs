using SoldeVik.TelroDor.Tools.FindMultipart;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of the part count field in the saved settings.
/// </summary>
internal static class InstanceHolder2249
{
    public static string GetValue(FindMultipartFeaturesTool.MultipartCountFieldName settings) => settings?.FieldName;
}
