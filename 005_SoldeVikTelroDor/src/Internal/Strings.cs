using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.UI.Dialogs;

/// <summary>
/// Looks up the dialogs' captions and messages by their resource names in the part's UI resources.
/// </summary>
internal static class Strings
{
    public static string OK => Resources.ResourceManager.GetString(nameof(OK), Resources.Culture);

    public static string REPORT => Resources.ResourceManager.GetString(nameof(REPORT), Resources.Culture);

    public static string MSG_Done => Resources.ResourceManager.GetString(nameof(MSG_Done), Resources.Culture);

    public static string MSG_OpenOutputFolder => Resources.ResourceManager.GetString(nameof(MSG_OpenOutputFolder), Resources.Culture);
}
