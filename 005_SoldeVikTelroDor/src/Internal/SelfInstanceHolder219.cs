namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the language settings of the settings hub, saved through its store.
/// </summary>
internal static class SelfInstanceHolder219
{
    public static ICultureInfoProvider fcdk() => new LanguageConfig(ServiceHub.Instance.Session);
}
