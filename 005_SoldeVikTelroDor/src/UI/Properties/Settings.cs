/*
 * Exposes one shared Settings object, built once when the type initializes and returned by Default
 * on every read.
 */
using System.Configuration;
using System.Runtime.CompilerServices;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default
        {
            get
            {
                return default__Settings;
            }
        }

        public Settings()
        {
        }

        /// <summary>
        /// The cast requires SettingsLoader.Synchronized to return a Settings; otherwise type
        /// initialization fails and reading Default throws TypeInitializationException.
        /// </summary>
        private static Settings default__Settings = (Settings)SettingsLoader.Synchronized(new Settings());
    }
}
