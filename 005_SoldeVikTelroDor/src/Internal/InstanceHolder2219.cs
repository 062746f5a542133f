using SoldeVik.TelroDor.Tools.FindMultipart;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Find multipart's saved settings of the part count field.
/// </summary>
internal static class InstanceHolder2219
{
    public static FindMultipartFeaturesTool.MultipartCountFieldName GetSettings(FindMultipartFeaturesTool tool) => tool.MultipartCountField;
}
