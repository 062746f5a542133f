/*
 * Exposes the UI language both as a setting and as the static ICultureInfoProvider. Any requested
 * culture is resolved to one for which Resource has resources. The constructor sets the static
 * Instance. LanguageChanging records whether the chosen language differs from the open project's
 * display language.
 */
using System.ComponentModel;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    using Resource = SoldeVik.TelroDor.Tools.Resources.Resource;
    using Configurator;

    [RegistryKeyName("Language")]
    internal sealed class LanguageConfig : ConfigItemBase, ICultureInfoProvider
    {
        private const string resName = "LanguageConfig_Name";
        public static readonly string DefaultCultureName = "en-US";

        private CultureInfo _uiCulture;
        private static ICultureInfoProvider _current = null;
        private bool _LanguageChanging;

        public LanguageConfig(IReportRegistry configurator)
            : base(configurator)
        {
            // Each construction replaces the static provider, so the most recently created
            // LanguageConfig is the one returned by Instance.
            Instance = this;
        }

        public static ICultureInfoProvider Instance
        {
            get
            {
                return _current;
            }

            private set
            {
                _current = value;
            }
        }

        public override ConfigGroup Group => ConfigGroup.General;

        public override string Name => Resource.LanguageConfig_Name;

        [RegistryValueName("ActiveLanguage")]
        [DefaultValue(typeof(CultureInfo), "en-US")]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "LanguageConfig_UiLanguage_DisplayName")]
        [LocalizedDescription(typeof(Resource), "LanguageConfig_UiLanguage_Description")]
        public CultureInfo ActiveLanguage
        {
            get
            {
                // When nothing has been set yet, the current UI culture is used.
                CultureInfo ui = _uiCulture ?? CultureInfo.CurrentUICulture;

                // With tryParents false, GetResourceSet returns null when no resources exist for
                // exactly that culture. The set is then fetched with parent fallback, and
                // GetBackupCulture picks the culture. The result is cached in _uiCulture, so
                // reading the getter also changes state.
                _uiCulture = Resource.ResourceManager.GetResourceSet(ui, true, false) != null ? ui : Resource.ResourceManager.GetResourceSet(ui, true, true).GetBackupCulture();

                return _uiCulture;
            }

            set
            {
                if (!Equals(_uiCulture, value))
                {
                    _uiCulture = Resource.ResourceManager.GetResourceSet(value, true, false) == null ? Resource.ResourceManager.GetResourceSet(value, true, true).GetBackupCulture() : value;

                    // True only when a culture was resolved, a project is open and its default
                    // display language differs from the requested value, not the resolved one. It
                    // is recomputed on every change and can go back to false.
                    LanguageChanging = _uiCulture != null && ArcGIS.Desktop.Core.Project.Current != null && !Equals(ArcGIS.Desktop.Core.Project.Current.DefaultDisplaySettings.Language, value);
                }
            }
        }

        /// <summary>
        /// Hidden from browsing but still tagged, so it is collected and stored like the visible
        /// values.
        /// </summary>
        [RegistryValueName("LanguageChanging")]
        [Browsable(false)]
        public bool LanguageChanging
        {
            get
            {
                return _LanguageChanging;
            }
            private set
            {
                _LanguageChanging = value;
            }
        }

        public override int? GetOrder() => 10086;

        public override System.Collections.Generic.List<string> GetResourceNames() => new();

        CultureInfo ICultureInfoProvider.Culture => ActiveLanguage;
    }
}
