namespace SoldeVik.TelroDor.Tools.IdentifyPro.Location {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class DisplayUnitsTypeResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DisplayUnitsTypeResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager Resources {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager(@"XTools.TelroDor.Tools.IdentifyPro.Location.DisplayUnitsType", typeof(DisplayUnitsTypeResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string LocalizedText1 => Resources.GetString("FeetUSVintage", resourceCulture);
        internal static string LocalizedText2 => Resources.GetString("InchesGerman", resourceCulture);
        internal static string LocalizedText3 => Resources.GetString("InchesInternational", resourceCulture);
        internal static string LocalizedText4 => Resources.GetString("InchesUS", resourceCulture);
        internal static string LocalizedText5 => Resources.GetString("LinksBenoit", resourceCulture);
        internal static string LocalizedText6 => Resources.GetString("LinksSears", resourceCulture);
        internal static string LocalizedText7 => Resources.GetString("MetersGerman", resourceCulture);
        internal static string LocalizedText8 => Resources.GetString("YardsInternational", resourceCulture);
        internal static string LocalizedText9 => Resources.GetString("YardsSears", resourceCulture);
        internal static string LocalizedText10 => Resources.GetString("CentimetersEnglish", resourceCulture);
        internal static string LocalizedText11 => Resources.GetString("CubitsInternational", resourceCulture);
        internal static string LocalizedText12 => Resources.GetString("FeetShortUS", resourceCulture);
        internal static string LocalizedText13 => Resources.GetString("FeetInternational", resourceCulture);
        internal static string LocalizedText14 => Resources.GetString("FurlongsUK", resourceCulture);
        internal static string LocalizedText15 => Resources.GetString("IndianLengthPanch", resourceCulture);
        internal static string LocalizedText16 => Resources.GetString("", resourceCulture);
        internal static string LocalizedText17 => Resources.GetString("", resourceCulture);
        internal static string LocalizedText18 => Resources.GetString("", resourceCulture);
    }
}
