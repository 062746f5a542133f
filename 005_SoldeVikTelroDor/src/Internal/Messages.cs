namespace SoldeVik.TelroDor;

/// <summary>
/// The messages of the overlay, split and loader tools, looked up by their names in the part's resources (absent: each gives what the resource manager gives for its name).
/// </summary>
internal static class Messages
{
    public static string InputAndEraseFeaturesMustDiffer => Properties.Resources.ResourceLookup.GetString(nameof(InputAndEraseFeaturesMustDiffer), Properties.Resources.Culture);

    public static string NegativeValuesAreNotVali => Properties.Resources.ResourceLookup.GetString(nameof(NegativeValuesAreNotVali), Properties.Resources.Culture);

    public static string OutputMustDifferFromErase => Properties.Resources.ResourceLookup.GetString(nameof(OutputMustDifferFromErase), Properties.Resources.Culture);

    public static string OutputMustDifferFromInput => Properties.Resources.ResourceLookup.GetString(nameof(OutputMustDifferFromInput), Properties.Resources.Culture);

    public static string ThatGeometryTypeIsNotSupp => Properties.Resources.ResourceLookup.GetString(nameof(ThatGeometryTypeIsNotSupp), Properties.Resources.Culture);

    public static string InputMatchesOutput => Properties.Resources.ResourceLookup.GetString(nameof(InputMatchesOutput), Properties.Resources.Culture);

    public static string InvalidTemplateName => Properties.Resources.ResourceLookup.GetString(nameof(InvalidTemplateName), Properties.Resources.Culture);

    public static string OutputStorageNotFound => Properties.Resources.ResourceLookup.GetString(nameof(OutputStorageNotFound), Properties.Resources.Culture);

    public static string RemovingExisting => Properties.Resources.ResourceLookup.GetString(nameof(RemovingExisting), Properties.Resources.Culture);
}
