namespace SoldeVik.TelroDor.Internal;

internal static class LanguageConfigFactory
{
    public static LanguageConfig Create(ICultureInfoProvider provider) => (LanguageConfig)provider;
}
