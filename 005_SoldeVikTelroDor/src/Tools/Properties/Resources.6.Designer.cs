namespace SoldeVik.TelroDor.Tools.Properties {
    using SoldeVik.TelroDor.Internal;

    internal sealed partial class Resources {

        public static string LocalizedText57699 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 57699),resourceCulture);
            }
        }
        public static string LocalizedText63179 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 63179),resourceCulture);
            }
        }
        public static string LocalizedText59433 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59433),resourceCulture);
            }
        }

        public static string LocalizedText59872 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59872),resourceCulture);
            }
        }
        
        public static string LocalizedText575362 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 57536),resourceCulture);
            }
        }

        public static string LocalizedText61641 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61641),resourceCulture);
            }
        }
    
        public static string LocalizedText59067 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59067),resourceCulture);
            }
        }

        public static string LocalizedText60655 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60655),resourceCulture);
            }
        }
        
        public static string LocalizedText62718 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62718),resourceCulture);
            }
        }
        
        public static string LocalizedText61880 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61880),resourceCulture);
            }
        }
        
        public static string LocalizedText61832 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61832),resourceCulture);
            }
        }
        public static string LocalizedText62642 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62642),resourceCulture);
            }
        }
        public static string LocalizedText59725 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59725),resourceCulture);
            }
        }
        
        public static string LocalizedText63434 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 63434),resourceCulture);
            }
        }
        public static string LocalizedText60274 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60274),resourceCulture);
            }
        }
        public static string LocalizedText57720 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 57720),resourceCulture);
            }
        }
       public static string LocalizedText60052 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60052),resourceCulture);
            }
       }
        public static string LocalizedText58999 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 58999),resourceCulture);
            }
        }
        public static string LocalizedText63221 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 63221),resourceCulture);
            }
        }
        public static string LocalizedText57758 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 57758),resourceCulture);
            }
        }
       public static string LocalizedText59590 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59590),resourceCulture);
            }
       }
        public static string LocalizedText60761 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60761),resourceCulture);
            }
        }
        public static string LocalizedText61613 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61613),resourceCulture);
            }
        }
        public static string LocalizedText57420 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 57420),resourceCulture);
            }
        }
        public static string LocalizedText60766 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60766),resourceCulture);
            }
        }
        public static string LocalizedText60573 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60573),resourceCulture);
            }
        }
        public static string LocalizedText57875 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 57875),resourceCulture);
            }
        }
        public static string LocalizedText61809 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61809),resourceCulture);
            }
        }
        public static string LocalizedText62237 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62237),resourceCulture);
            }
        }
        public static string LocalizedText61041 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61041),resourceCulture);
            }
        }
        public static string LocalizedText59049 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59049),resourceCulture);
            }
        }
        public static string LocalizedText62959 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62959),resourceCulture);
            }
        }
        public static string LocalizedText59985 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59985),resourceCulture);
            }
        }
        public static string LocalizedText60896 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60896),resourceCulture);
            }
        }
        public static string LocalizedText60214 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60214),resourceCulture);
            }
        }
        public static string LocalizedText61355 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61355),resourceCulture);
            }
        }
        public static string LocalizedText61030 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61030),resourceCulture);
            }
        }
        public static string LocalizedText62390 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62390),resourceCulture);
            }
        }
        public static string LocalizedText61458 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61458),resourceCulture);
            }
        }
        public static string LocalizedText60399 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60399),resourceCulture);
            }
        }
        public static string LocalizedText62203 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62203),resourceCulture);
            }
        }
        public static string LocalizedText61155 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61155),resourceCulture);
            }
        }
        public static string LocalizedText62945 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62945),resourceCulture);
            }
        }
        public static string LocalizedText57392 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 57392),resourceCulture);
            }
        }
        public static string LocalizedText61472 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61472),resourceCulture);
            }
        }
        public static string LocalizedText59975 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59975),resourceCulture);
            }
        }
    }
}
