using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for an output name or path too long for its format (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vue
{
    public static string drok() => Resources.ResourceManager.GetString("ValidationOutputNameTooLong", Resources.Culture);
}
