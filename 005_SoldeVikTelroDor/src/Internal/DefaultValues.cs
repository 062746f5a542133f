namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Texts of the file dialogs, read from the part's resources by name.
/// </summary>
internal static class DefaultValues
{
    public static string allFilesTypeCaption => ResourceSource.GetManager().GetString(nameof(allFilesTypeCaption));
}
