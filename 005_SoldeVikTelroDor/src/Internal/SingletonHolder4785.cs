namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The note that the answer to the Edit in Excel question can be changed in the options.
/// </summary>
internal static class SingletonHolder4785
{
    public static string GetText() => UI.Properties.Resources.EditInExcelRunWithUIDialog_OptionCanBeChangedLater;
}
