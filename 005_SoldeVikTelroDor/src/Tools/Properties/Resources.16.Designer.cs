namespace SoldeVik.TelroDor.Tools.Properties {
    internal sealed partial class Resources {
        
        public static string LocalizedText110 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60559), resourceCulture);
            }
        }
        
        public static string LocalizedText210 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58779), resourceCulture);
            }
        }
        
        public static string LocalizedText310 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58445), resourceCulture);
            }
        }
        
        public static string LocalizedText410 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58264), resourceCulture);
            }
        }
        
        public static string LocalizedText52 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58023), resourceCulture);
            }
        }
        
        public static string LocalizedText62 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62431), resourceCulture);
            }
        }
        
        public static string LocalizedText72 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63364), resourceCulture);
            }
        }
        
        public static string LocalizedText82 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59702), resourceCulture);
            }
        }
        
        public static string LocalizedText92 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59132), resourceCulture);
            }
        }
        
        public static string LocalizedText1011 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63560), resourceCulture);
            }
        }
    }
}
