namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The caption of the Edit in Excel question's option that opens the window.
/// </summary>
internal static class SingletonHolder4705
{
    public static string GetText() => UI.Properties.Resources.EditInExcelRunWithUIDialog_RunWithUI_DisplayName;
}
