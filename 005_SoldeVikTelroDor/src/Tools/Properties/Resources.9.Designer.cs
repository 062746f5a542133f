#pragma warning disable 1591

namespace SoldeVik.TelroDor.Tools.Properties {
    
    
    internal sealed partial class Resources {
        
        public static string ResourceString62096 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62096), resourceCulture);
            }
        }
        
        public static string ResourceString59470 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59470), resourceCulture);
            }
        }
        
        public static string ResourceString60929 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60929), resourceCulture);
            }
        }
        
        public static string ResourceString58666 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58666), resourceCulture);
            }
        }
        
        public static string ResourceString62743 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62743), resourceCulture);
            }
        }
        
        public static string ResourceString57689 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57689), resourceCulture);
            }
        }
        
        public static string ResourceString59149 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59149), resourceCulture);
            }
        }
        
        public static string ResourceString63621 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63621), resourceCulture);
            }
        }
        
        public static string ResourceString61450 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61450), resourceCulture);
            }
        }
        
        public static string ResourceString57487 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57487), resourceCulture);
            }
        }
        
        public static string ResourceString62568 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62568), resourceCulture);
            }
        }
        
        public static string ResourceString58918 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58918), resourceCulture);
            }
        }
        
        public static string ResourceString63388 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63388), resourceCulture);
            }
        }
        
        public static string ResourceString59072 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59072), resourceCulture);
            }
        }
        
        public static string ResourceString59044 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59044), resourceCulture);
            }
        }
        
        public static string ResourceString63549 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63549), resourceCulture);
            }
        }
        
        public static string ResourceString60032 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60032), resourceCulture);
            }
        }
        
        public static string ResourceString61150 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61150), resourceCulture);
            }
        }
        
        public static string ResourceString63143 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63143), resourceCulture);
            }
        }
        
        public static string ResourceString63044 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63044), resourceCulture);
            }
        }
        
        public static string ResourceString58980 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58980), resourceCulture);
            }
        }
        
        public static string ResourceString61325 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61325), resourceCulture);
            }
        }
        
        public static string ResourceString57856 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57856), resourceCulture);
            }
        }
        
        public static string ResourceString62016 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62016), resourceCulture);
            }
        }
        
        public static string ResourceString62172 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62172), resourceCulture);
            }
        }
        
        public static string ResourceString61504 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61504), resourceCulture);
            }
        }
        
        public static string ResourceString59517 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59517), resourceCulture);
            }
        }
        
        public static string ResourceString58476 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58476), resourceCulture);
            }
        }
        
        public static string ResourceString61847 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61847), resourceCulture);
            }
        }
        
        public static string ResourceString61958 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61958), resourceCulture);
            }
        }
        
        public static string ResourceString62462 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62462), resourceCulture);
            }
        }
        
        public static string ResourceString62380 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62380), resourceCulture);
            }
        }
        
        public static string ResourceString63466 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63466), resourceCulture);
            }
        }
        
        public static string ResourceString57496 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57496), resourceCulture);
            }
        }
        
        public static string ResourceString61265 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61265), resourceCulture);
            }
        }
        
        public static string ResourceString59688 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59688), resourceCulture);
            }
        }
        
        public static string ResourceString59185 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59185), resourceCulture);
            }
        }
        
        public static string ResourceString60250 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60250), resourceCulture);
            }
        }
        
        public static string ResourceString62525 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62525), resourceCulture);
            }
        }
        
        public static string ResourceString57520 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57520), resourceCulture);
            }
        }
        
        public static string ResourceString63351 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63351), resourceCulture);
            }
        }
        
        public static string ResourceString57537 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57537), resourceCulture);
            }
        }
        
        public static string ResourceString57351 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57351), resourceCulture);
            }
        }
        
        public static string ResourceString59993 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59993), resourceCulture);
            }
        }
        
        public static string ResourceString60126 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60126), resourceCulture);
            }
        }
        
        public static string ResourceString61789 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.drbq(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61789), resourceCulture);
            }
        }
    }
}
