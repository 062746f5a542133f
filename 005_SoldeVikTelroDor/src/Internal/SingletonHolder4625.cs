namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the Edit in Excel question's option that skips the window.
/// </summary>
internal static class SingletonHolder4625
{
    public static string GetText() => UI.Properties.Resources.EditInExcelRunWithUIDialog_SkipUI_DisplayName;
}
