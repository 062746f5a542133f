namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// What Edit in Excel's window lets one choose.
/// </summary>
internal static class SingletonHolder4775
{
    public static string GetText() => UI.Properties.Resources.EditInExcelRunWithUIDialog_RunWithUI_Description;
}
