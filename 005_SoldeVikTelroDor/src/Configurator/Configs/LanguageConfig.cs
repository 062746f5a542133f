/*
 * Holds the interface language as a CultureInfo. Neutral cultures are always turned into specific
 * ones, and the setter records whether the chosen culture differs from the running thread's UI
 * culture. A static constructor loads one instance through ConfigManager.Instance when the type is
 * first used. That instance is kept as StartLanguage, so the language in effect at startup stays
 * available after later edits.
 */
using SoldeVik.TelroDor.Configurator.Configs.Base;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.ComponentModel;
using SoldeVik.TelroDor.Tools.Resources;
namespace SoldeVik.TelroDor.Configurator.Configs
{
    [DisplayName("Language")]
    public sealed class LanguageConfig : TopConfig, IConfig
    {
        private const string CategoryName = "LanguageConfig_Name";

        /// <summary>
        /// The name of the UICulture property is read from its descriptor once, in the static
        /// constructor.
        /// </summary>
        public static readonly string UiLanguagePropertyName;

        private CultureInfo uiLanguage;

        #region Constructors

        /// <summary>
        /// Runs once, when LanguageConfig is first used. The instance must exist before its
        /// descriptor name can be read. Load runs before StartLanguage is published.
        /// </summary>
        static LanguageConfig()
        {
            LanguageConfig startLanguage = new LanguageConfig(ConfigManager.Instance);
            UiLanguagePropertyName = startLanguage.GetPropertyDescriptor(config => config.UICulture).GetName();
            startLanguage.Load();
            StartLanguage = startLanguage;
        }

        public LanguageConfig(IConfigManager configManager) : base(configManager)
        {
        }
        #endregion

        #region Properties

        public static IConfig StartLanguage { get; private set; }

        public override ConfigGroup Group
        {
            get { return ConfigGroup.General; }
        }

        public override string Name
        {
            get { return Resource.LanguageConfig_Name; }
        }

        [Encode("ActiveLanguage")]
        [DefaultValue(typeof(CultureInfo), "en-US")]
        [DisplayName(typeof(Resource), "LanguageConfig_UiLanguage_DisplayName")]
        [Description(typeof(Resource), "LanguageConfig_UiLanguage_Description")]
        [Category(typeof(Resource), "LanguageConfig_Name")]
        public CultureInfo UICulture
        {
            get
            {
                // Initialised on first read from Properties.Resources.Language through
                // ConfigHelper.GetLanguage.
                uiLanguage = uiLanguage ?? ConfigHelper.GetLanguage(Properties.Resources.Language);
                var ci = uiLanguage;
                // A neutral culture is replaced by its specific form. For example,
                // CreateSpecificCulture("en") gives en-US.
                uiLanguage = ci.IsNeutralCulture ? CultureInfo.CreateSpecificCulture(ci.Name) : ci;
                return uiLanguage;
            }
            set
            {
                // The setter compares against the field, not the getter, so a first set does not
                // trigger lazy initialisation.
                bool equal = Equals(uiLanguage, value);
                if (equal)
                {
                    return;
                }
                uiLanguage = value.IsNeutralCulture ? CultureInfo.CreateSpecificCulture(value.Name) : value;
                // Compares the stored culture with the thread's current UI culture. The flag is
                // true only when they differ.
                LanguageWasChanged = !(uiLanguage is null) &&
                                     !(System.Threading.Thread.CurrentThread is null) &&
                                     !Equals(System.Threading.Thread.CurrentThread.CurrentUICulture, uiLanguage);
            }
        }

        /// <summary>
        /// Hidden from the grid but still stored under "LanguageChanging".
        /// </summary>
        [Browsable(false)]
        [Encode("LanguageChanging")]
        public bool LanguageWasChanged { get; private set; }

        public override int? GetHelpId()
        {
            return 10086;
        }

        #endregion
    }
}
