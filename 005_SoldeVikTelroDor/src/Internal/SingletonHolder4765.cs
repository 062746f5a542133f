namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The question whether Edit in Excel opens its window first.
/// </summary>
internal static class SingletonHolder4765
{
    public static string GetText() => UI.Properties.Resources.EditInExcelRunWithUIDialog_RunWithUIQuestion;
}
