/*
 * Exposes the UI culture through one LanguageConfig, built once in the static constructor from the
 * add-in settings store. Reading delegates to CultureGetter. Writing stores the culture and then
 * applies it, and that order must be kept.
 */
using System.Globalization;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Settings
{
    internal sealed class LanguageSettings : ComponentBase
    {
        private static readonly LanguageConfig LanguageConfig;

        static LanguageSettings()
        {
            LanguageConfig = LanguageConfigFactory.Create(ConfigStoreReader.GetStore(AddInSettingsProvider.GetSettings()));
        }

        public CultureInfo UiCulture
        {
           get
            {
                return CultureGetter.GetCulture(LanguageConfig);
            }
            set
            {
                CultureSetter.SetCulture(LanguageConfig, value);
                CultureApplier.Apply(LanguageConfig);
            }
        }
    }
}
