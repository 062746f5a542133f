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

    public static string PleaseWaitAMomentMessage => Resources.ResourceManager.GetString(nameof(PleaseWaitAMomentMessage), Resources.Culture);

    public static string ErrorRunningTool => Resources.ResourceManager.GetString(nameof(ErrorRunningTool), Resources.Culture);

    public static string ErrorTitle => Resources.ResourceManager.GetString(nameof(ErrorTitle), Resources.Culture);

    public static string ToolExecutionFailedMessage => Resources.ResourceManager.GetString(nameof(ToolExecutionFailedMessage), Resources.Culture);

    public static string ValidationErrorTitle => Resources.ResourceManager.GetString(nameof(ValidationErrorTitle), Resources.Culture);

    public static string SettingWarningTitle => Resources.ResourceManager.GetString(nameof(SettingWarningTitle), Resources.Culture);

    public static string SuccessText => Resources.ResourceManager.GetString(nameof(SuccessText), Resources.Culture);

    public static string ConfirmCancelTitle => Resources.ResourceManager.GetString(nameof(ConfirmCancelTitle), Resources.Culture);

    public static string ConfirmCancelMessage => Resources.ResourceManager.GetString(nameof(ConfirmCancelMessage), Resources.Culture);
}
