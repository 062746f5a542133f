namespace SoldeVik.TelroDor.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
#pragma warning disable CA2243 // Attribute string literals should parse correctly
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = (Settings)SoldeVik.TelroDor.Internal.SettingsLoader.Synchronized(SoldeVik.TelroDor.Internal.SelfInstanceHolder424.CreateSettings());
        
        public Settings() {}
        
        public static Settings Default => defaultInstance;
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://link.vendor.example/agp_rss")]
        public string TelroDor_UpdateRssUrl {
            get => (string)SoldeVik.TelroDor.Internal.SelfInstanceHolder423.GetItem(this, SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62096));
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://link.vendor.example/agp_feedback251")]
        public string TelroDor_FeedbackUrl {
            get => (string)SoldeVik.TelroDor.Internal.SelfInstanceHolder423.GetItem(this, SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63368));
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://link.vendor.example/agp_website251")]
        public string TelroDor_WebsiteUrl {
            get => (string)SoldeVik.TelroDor.Internal.SelfInstanceHolder423.GetItem(this, SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61152));
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://link.vendor.example/agp_onlinehelp251")]
        public string TelroDor_HelpUrl {
            get => (string)SoldeVik.TelroDor.Internal.SelfInstanceHolder423.GetItem(this, SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61698));
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://link.vendor.example/agp_my251")]
        public string GarveDor_MyUrl {
            get => (string)SoldeVik.TelroDor.Internal.SelfInstanceHolder423.GetItem(this, SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58537));
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://link.vendor.example/agp_support251")]
        public string TelroDor_SupportUrl {
            get => (string)SoldeVik.TelroDor.Internal.SelfInstanceHolder423.GetItem(this, SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59050));
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://link.vendor.example/agp_buy251")]
        public string TelroDor_PurchaseUrl {
            get => (string)SoldeVik.TelroDor.Internal.SelfInstanceHolder423.GetItem(this, SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62613));
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://link.vendor.example/agp_try251")]
        public string TelroDor_TrialRegistrationUrl {
            get => (string)SoldeVik.TelroDor.Internal.SelfInstanceHolder423.GetItem(this, SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59105));
        }
    }
#pragma warning restore CA2243 // Attribute string literals should parse correctly
}
