namespace SoldeVik.TelroDor.Properties {
    internal sealed partial class EnumRes {
        
        public static string LocalizedTextOne {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59543), resourceCulture);
            }
        }
        
        public static string LocalizedTextTwo {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63264), resourceCulture);
            }
        }
        
        public static string LocalizedTextThree {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59352), resourceCulture);
            }
        }
        
        public static string LocalizedTextFour {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59337), resourceCulture);
            }
        }
        
        public static string LocalizedTextFive {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60418), resourceCulture);
            }
        }
        
        public static string LocalizedTextSix {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60344), resourceCulture);
            }
        }
        
        public static string LocalizedTextSeven {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61181), resourceCulture);
            }
        }
        
        public static string LocalizedTextEight {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62110), resourceCulture);
            }
        }
        
        public static string LocalizedTextNine {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59241), resourceCulture);
            }
        }
        
        public static string LocalizedTextTen {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60919), resourceCulture);
            }
        }
    }
}
