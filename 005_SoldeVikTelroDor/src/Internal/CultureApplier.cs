namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the language settings to their owner, which saves them.
/// </summary>
internal static class CultureApplier
{
    public static void Apply(LanguageConfig config) => config.Unregister();
}
