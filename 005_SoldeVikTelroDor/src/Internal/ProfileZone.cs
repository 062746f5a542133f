namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The progress message of a feature loop (the feature at, of the count).
/// </summary>
internal static class ProfileZone
{
    public static string GetProgressFormat() => LocalizableStrings.ProcessFeatureAt;
}
