namespace SoldeVik.TelroDor;

/// <summary>
/// The validation messages of the output and distance checks and of multi renaming's new names, looked up by their names in the part's resources (absent: each gives what the resource manager gives for its name).
/// </summary>
internal static class ValidationMessages
{
    public static string InvalidOutput => Properties.Resources.ResourceLookup.GetString(nameof(InvalidOutput), Properties.Resources.Culture);

    public static string InvalidRadius => Properties.Resources.ResourceLookup.GetString(nameof(InvalidRadius), Properties.Resources.Culture);

    public static string NegativeTolerance => Properties.Resources.ResourceLookup.GetString(nameof(NegativeTolerance), Properties.Resources.Culture);

    public static string SameOutputPaths => Properties.Resources.ResourceLookup.GetString(nameof(SameOutputPaths), Properties.Resources.Culture);

    public static string DatasetUnavailable => Properties.Resources.ResourceLookup.GetString(nameof(DatasetUnavailable), Properties.Resources.Culture);

    public static string NameTooLong => Properties.Resources.ResourceLookup.GetString(nameof(NameTooLong), Properties.Resources.Culture);
}
