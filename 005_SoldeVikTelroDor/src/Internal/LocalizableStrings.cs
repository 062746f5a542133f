namespace SoldeVik.TelroDor;

/// <summary>
/// The texts of the feature operations' errors and progress, looked up by their names in the part's resources (absent: each gives what the resource manager gives for its name).
/// </summary>
internal static class LocalizableStrings
{
    public static string Arg => Properties.Resources.ResourceLookup.GetString(nameof(Arg), Properties.Resources.Culture);

    public static string IndexItem => Properties.Resources.ResourceLookup.GetString(nameof(IndexItem), Properties.Resources.Culture);

    public static string ProcessFeatureAt => Properties.Resources.ResourceLookup.GetString(nameof(ProcessFeatureAt), Properties.Resources.Culture);

    public static string UnexpectedEnum => Properties.Resources.ResourceLookup.GetString(nameof(UnexpectedEnum), Properties.Resources.Culture);

    public static string UnexpectedParam => Properties.Resources.ResourceLookup.GetString(nameof(UnexpectedParam), Properties.Resources.Culture);
}
