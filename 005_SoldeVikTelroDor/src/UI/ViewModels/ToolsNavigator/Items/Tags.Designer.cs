namespace SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Items {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class Tags {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Tags() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60751), typeof(Tags).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string LocalizedText01 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58545), resourceCulture);
            }
        }
        
        internal static string LocalizedText02 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61903), resourceCulture);
            }
        }
        
        internal static string LocalizedText03 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63074), resourceCulture);
            }
        }
        
        internal static string LocalizedText04 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61948), resourceCulture);
            }
        }
        
        internal static string LocalizedText05 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57487), resourceCulture);
            }
        }
        
        internal static string LocalizedText06 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58418), resourceCulture);
            }
        }
        
        internal static string LocalizedText07 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59192), resourceCulture);
            }
        }
        
        internal static string LocalizedText08 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59510), resourceCulture);
            }
        }
        
        internal static string LocalizedText09 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57454), resourceCulture);
            }
        }
        
        internal static string LocalizedText10 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58334), resourceCulture);
            }
        }
        
        internal static string LocalizedText11 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61645), resourceCulture);
            }
        }
        
        internal static string LocalizedText12 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62576), resourceCulture);
            }
        }
        
        internal static string LocalizedText13 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60153), resourceCulture);
            }
        }
        
        internal static string LocalizedText14 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60376), resourceCulture);
            }
        }
        
        internal static string LocalizedText15 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62060), resourceCulture);
            }
        }
        
        internal static string LocalizedText16 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63117), resourceCulture);
            }
        }
        
        internal static string LocalizedText17 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57440), resourceCulture);
            }
        }
        
        internal static string LocalizedText18 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62221), resourceCulture);
            }
        }
        
        internal static string LocalizedText19 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60670), resourceCulture);
            }
        }
        
        internal static string LocalizedText20 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62177), resourceCulture);
            }
        }
        
        internal static string LocalizedText21 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59964), resourceCulture);
            }
        }
        
        internal static string LocalizedText22 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60008), resourceCulture);
            }
        }
        
        internal static string LocalizedText23 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59696), resourceCulture);
            }
        }
        
        internal static string LocalizedText24 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63671), resourceCulture);
            }
        }
        
        internal static string LocalizedText25 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58533), resourceCulture);
            }
        }
        
        internal static string LocalizedText26 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59762), resourceCulture);
            }
        }
        
        internal static string LocalizedText27 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59464), resourceCulture);
            }
        }
        
        internal static string LocalizedText28 {
            get {
                return ResourceManager.GetString(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62873), resourceCulture);
            }
        }
    }
}
