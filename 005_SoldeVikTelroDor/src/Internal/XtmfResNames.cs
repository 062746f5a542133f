using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.UI.Common.Dialogs;

/// <summary>
/// Looks up the dialog button captions by their resource names in the part's UI resources.
/// </summary>
internal static class XtmfResNames
{
    public static string XTBTNCTRL_YESNO_DIALOG_AffirmativeButtonText =>
        Resources.ResourceManager.GetString(nameof(XTBTNCTRL_YESNO_DIALOG_AffirmativeButtonText), Resources.Culture);

    public static string XTBTNCTRL_YESNO_DIALOG_NegativeButtonText =>
        Resources.ResourceManager.GetString(nameof(XTBTNCTRL_YESNO_DIALOG_NegativeButtonText), Resources.Culture);
}
