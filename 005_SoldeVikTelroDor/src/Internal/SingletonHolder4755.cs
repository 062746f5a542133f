namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The header of the Edit in Excel question whether to open the window.
/// </summary>
internal static class SingletonHolder4755
{
    public static string GetText() => UI.Properties.Resources.EditInExcelRunWithUIDialog_Title;
}
