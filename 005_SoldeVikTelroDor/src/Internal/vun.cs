using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for a file name with characters a file name may not hold (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vun
{
    public static string drpc() => Resources.ResourceManager.GetString("ValidationInvalidFileName", Resources.Culture);
}
