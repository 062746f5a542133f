namespace SoldeVik.TelroDor.Tools.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceManager;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceManager, null)) {
                    global::System.Resources.ResourceManager temp = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63650), typeof(Resources).Assembly);
                    resourceManager = temp;
                }
                return resourceManager;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string LocalizedString01 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59905), resourceCulture);
            }
        }
        
        public static string LocalizedString02 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62620), resourceCulture);
            }
        }
        
        public static string LocalizedString03 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62616), resourceCulture);
            }
        }
        
        public static string LocalizedString04 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58616), resourceCulture);
            }
        }
        
        public static string LocalizedString05 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58984), resourceCulture);
            }
        }
        
        public static string LocalizedString06 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61921), resourceCulture);
            }
        }
        
        public static string LocalizedString07 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61179), resourceCulture);
            }
        }
        
        public static string LocalizedString08 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59736), resourceCulture);
            }
        }
        
        public static string LocalizedString09 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60648), resourceCulture);
            }
        }
        
        public static string LocalizedString10 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61888), resourceCulture);
            }
        }
        
        public static string LocalizedString11 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62923), resourceCulture);
            }
        }
        
        public static string LocalizedString12 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61812), resourceCulture);
            }
        }
        
        public static string LocalizedString13 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60799), resourceCulture);
            }
        }
        
        public static string LocalizedString14 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62265), resourceCulture);
            }
        }
        
        public static string LocalizedString15 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62189), resourceCulture);
            }
        }
        
        public static string LocalizedString16 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58793), resourceCulture);
            }
        }
        
        public static string LocalizedString17 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57588), resourceCulture);
            }
        }
        
        public static string LocalizedString18 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57368), resourceCulture);
            }
        }
        
        public static string LocalizedString19 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61673), resourceCulture);
            }
        }
        
        public static string LocalizedString20 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58003), resourceCulture);
            }
        }
        
        public static string LocalizedString21 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59586), resourceCulture);
            }
        }
        
        public static string LocalizedString22 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58043), resourceCulture);
            }
        }
        
        public static string LocalizedString23 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61408), resourceCulture);
            }
        }
        
        public static string LocalizedString24 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63079), resourceCulture);
            }
        }
        
        public static string LocalizedString25 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60905), resourceCulture);
            }
        }
        
        public static string LocalizedString26 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63283), resourceCulture);
            }
        }
        
        public static string LocalizedString27 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62495), resourceCulture);
            }
        }
        
        public static string LocalizedString28 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62882), resourceCulture);
            }
        }
        
        public static string LocalizedString29 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63086), resourceCulture);
            }
        }
        
        public static string LocalizedString30 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58417), resourceCulture);
            }
        }
        
        public static string LocalizedString31 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58829), resourceCulture);
            }
        }
        
        public static string LocalizedString32 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61288), resourceCulture);
            }
        }
        
        public static string LocalizedString33 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59539), resourceCulture);
            }
        }
        
        public static string LocalizedString34 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58608), resourceCulture);
            }
        }
        
        public static string LocalizedString35 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63350), resourceCulture);
            }
        }
        
        public static string LocalizedString36 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61404), resourceCulture);
            }
        }
        
        public static string LocalizedString37 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58341), resourceCulture);
            }
        }
        
        public static string LocalizedString38 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60565), resourceCulture);
            }
        }
        
        public static string LocalizedString39 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61267), resourceCulture);
            }
        }
        
        public static string LocalizedString40 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58647), resourceCulture);
            }
        }
        
        public static string LocalizedString41 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61343), resourceCulture);
            }
        }
        
        public static string LocalizedString42 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60620), resourceCulture);
            }
        }
        
        public static string LocalizedString43 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60757), resourceCulture);
            }
        }
        
        public static string LocalizedString44 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60626), resourceCulture);
            }
        }
        
        public static string LocalizedString45 {
            get {
                return ResourceManager.GetString(global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58703), resourceCulture);
            }
        }
    }
}
