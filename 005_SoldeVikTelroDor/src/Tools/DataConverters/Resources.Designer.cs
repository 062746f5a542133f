namespace SoldeVik.TelroDor.Tools.DataConverters {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Properties are called using reflection")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62230), SoldeVik.TelroDor.Internal.SingletonHolder0304.cnid(SoldeVik.TelroDor.Internal.SingletonHolder0294.cnib(typeof(Resources).TypeHandle)));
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

        internal static string LocalizedText01 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59154), resourceCulture);
            }
        }

        internal static string LocalizedText02 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59745), resourceCulture);
            }
        }

        internal static string LocalizedText03 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59804), resourceCulture);
            }
        }

        internal static string LocalizedText04 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60259), resourceCulture);
            }
        }

        internal static string LocalizedText05 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58987), resourceCulture);
            }
        }

        internal static string LocalizedText06 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60815), resourceCulture);
            }
        }

        internal static string LocalizedText07 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62258), resourceCulture);
            }
        }

        internal static string LocalizedText08 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57764), resourceCulture);
            }
        }

        internal static string LocalizedText09 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60328), resourceCulture);
            }
        }

        internal static string LocalizedText10 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62382), resourceCulture);
            }
        }

        internal static string LocalizedText11 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62639), resourceCulture);
            }
        }

        internal static string LocalizedText12 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62774), resourceCulture);
            }
        }

        internal static string LocalizedText13 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59832), resourceCulture);
            }
        }

        internal static string LocalizedText14 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63375), resourceCulture);
            }
        }

        internal static string LocalizedText15 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57837), resourceCulture);
            }
        }

        internal static string LocalizedText16 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61785), resourceCulture);
            }
        }

        internal static string LocalizedText17 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58727), resourceCulture);
            }
        }

        internal static string LocalizedText18 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57589), resourceCulture);
            }
        }

        internal static string LocalizedText19 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63647), resourceCulture);
            }
        }

        internal static string LocalizedText20 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62929), resourceCulture);
            }
        }

        internal static string LocalizedText21 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63390), resourceCulture);
            }
        }

        internal static string LocalizedText22 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59390), resourceCulture);
            }
        }

        internal static string LocalizedText23 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57670), resourceCulture);
            }
        }

        internal static string LocalizedText24 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59542), resourceCulture);
            }
        }

        internal static string LocalizedText25 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59557), resourceCulture);
            }
        }

        internal static string LocalizedText26 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62870), resourceCulture);
            }
        }

        internal static string LocalizedText27 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59754), resourceCulture);
            }
        }

        internal static string LocalizedText28 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62065), resourceCulture);
            }
        }

        internal static string LocalizedText29 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62548), resourceCulture);
            }
        }

        internal static string LocalizedText30 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61335), resourceCulture);
            }
        }

        internal static string LocalizedText31 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62918), resourceCulture);
            }
        }

        internal static string LocalizedText32 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60620), resourceCulture);
            }
        }

        internal static string LocalizedText33 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59544), resourceCulture);
            }
        }

        internal static string LocalizedText34 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61419), resourceCulture);
            }
        }

        internal static string LocalizedText35 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60974), resourceCulture);
            }
        }

        internal static string LocalizedText36 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61587), resourceCulture);
            }
        }

        internal static string LocalizedText37 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60395), resourceCulture);
            }
        }

        internal static string LocalizedText38 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58154), resourceCulture);
            }
        }

        internal static string LocalizedText39 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62191), resourceCulture);
            }
        }

        internal static string LocalizedText40 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61685), resourceCulture);
            }
        }

        internal static string LocalizedText41 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59036), resourceCulture);
            }
        }

        internal static string LocalizedText42 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61054), resourceCulture);
            }
        }

        internal static string LocalizedText43 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61676), resourceCulture);
            }
        }

        internal static string LocalizedText44 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59899), resourceCulture);
            }
        }

        internal static string LocalizedText45 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61933), resourceCulture);
            }
        }

        internal static string LocalizedText46 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62013), resourceCulture);
            }
        }

        internal static string LocalizedText47 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59348), resourceCulture);
            }
        }

        internal static string LocalizedText48 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57945), resourceCulture);
            }
        }

        internal static string LocalizedText49 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58630), resourceCulture);
            }
        }

        internal static string LocalizedText50 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58242), resourceCulture);
            }
        }

        internal static string LocalizedText51 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61681), resourceCulture);
            }
        }

        internal static string LocalizedText52 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57892), resourceCulture);
            }
        }

        internal static string LocalizedText53 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57439), resourceCulture);
            }
        }

        internal static string LocalizedText54 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60917), resourceCulture);
            }
        }

        internal static string LocalizedText55 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62328), resourceCulture);
            }
        }

        internal static string LocalizedText56 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58084), resourceCulture);
            }
        }

        internal static string LocalizedText57 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59795), resourceCulture);
            }
        }

        internal static string LocalizedText58 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60454), resourceCulture);
            }
        }

        internal static string LocalizedText59 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60060), resourceCulture);
            }
        }

        internal static string LocalizedText60 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59584), resourceCulture);
            }
        }

        internal static string LocalizedText61 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62686), resourceCulture);
            }
        }

        internal static string LocalizedText62 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63203), resourceCulture);
            }
        }

        internal static string LocalizedText63 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59523), resourceCulture);
            }
        }

        internal static string LocalizedText64 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57809), resourceCulture);
            }
        }

        internal static string LocalizedText65 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57570), resourceCulture);
            }
        }

        internal static string LocalizedText66 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62513), resourceCulture);
            }
        }

        internal static string LocalizedText67 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59675), resourceCulture);
            }
        }

        internal static string LocalizedText68 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57554), resourceCulture);
            }
        }

        internal static string LocalizedText69 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57454), resourceCulture);
            }
        }

        internal static string LocalizedText70 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59556), resourceCulture);
            }
        }

        internal static string LocalizedText71 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63143), resourceCulture);
            }
        }

        internal static string LocalizedText72 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58048), resourceCulture);
            }
        }

        internal static string LocalizedText73 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.andr.faha(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58671), resourceCulture);
            }
        }
    }
}
