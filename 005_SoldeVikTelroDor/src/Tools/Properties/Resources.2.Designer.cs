namespace SoldeVik.TelroDor.Tools.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    internal sealed partial class Resources {
        
        public static string LocalizedText59573 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59573), resourceCulture);
            }
        }
        
        public static string LocalizedText62082 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62082), resourceCulture);
            }
        }
        
        public static string LocalizedText63056 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 63056), resourceCulture);
            }
        }
        
        public static string LocalizedText59250 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59250), resourceCulture);
            }
        }
        
        public static string LocalizedText63575 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 63575), resourceCulture);
            }
        }
        
        public static string LocalizedText59440 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59440), resourceCulture);
            }
        }
        
        public static string LocalizedText59552 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59552), resourceCulture);
            }
        }
        
        public static string LocalizedText61794 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61794), resourceCulture);
            }
        }
        
        public static string LocalizedText61876 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61876), resourceCulture);
            }
        }
        
        public static string LocalizedText61963 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61963), resourceCulture);
            }
        }
        
        public static string LocalizedText60790 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60790), resourceCulture);
            }
        }
        
        public static string LocalizedText63388 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 63388), resourceCulture);
            }
        }
        
        public static string LocalizedText59607 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59607), resourceCulture);
            }
        }
        
        public static string LocalizedText60072 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60072), resourceCulture);
            }
        }
        
        public static string LocalizedText62977 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62977), resourceCulture);
            }
        }
        
        public static string LocalizedText60277 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60277), resourceCulture);
            }
        }
        
        public static string LocalizedText61116 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61116), resourceCulture);
            }
        }
        
        public static string LocalizedText58561 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 58561), resourceCulture);
            }
        }
        
        public static string LocalizedText59452 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59452), resourceCulture);
            }
        }
        
        public static string LocalizedText61762 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61762), resourceCulture);
            }
        }
        
        public static string LocalizedText61874 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61874), resourceCulture);
            }
        }
        
        public static string LocalizedText60717 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60717), resourceCulture);
            }
        }
        
        public static string LocalizedText62453 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62453), resourceCulture);
            }
        }
        
        public static string LocalizedText62656 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62656), resourceCulture);
            }
        }
        
        public static string LocalizedText57544 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 57544), resourceCulture);
            }
        }
        
        public static string LocalizedText58121 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 58121), resourceCulture);
            }
        }
        
        public static string LocalizedText61803 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61803), resourceCulture);
            }
        }
        
        public static string LocalizedText63731 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 63731), resourceCulture);
            }
        }
        
        public static string LocalizedText58648 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 58648), resourceCulture);
            }
        }
        
        public static string LocalizedText61815 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61815), resourceCulture);
            }
        }
        
        public static string LocalizedText62043 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62043), resourceCulture);
            }
        }
        
        public static string LocalizedText62159 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62159), resourceCulture);
            }
        }
        
        public static string LocalizedText57562 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 57562), resourceCulture);
            }
        }
        
        public static string LocalizedText62618 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62618), resourceCulture);
            }
        }
        
        public static string LocalizedText62710 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62710), resourceCulture);
            }
        }
        
        public static string LocalizedText61133 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61133), resourceCulture);
            }
        }
        
        public static string LocalizedText59687 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59687), resourceCulture);
            }
        }
        
        public static string LocalizedText63590 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 63590), resourceCulture);
            }
        }
        
        public static string LocalizedText57536 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 57536), resourceCulture);
            }
        }
        
        public static string LocalizedText59337 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59337), resourceCulture);
            }
        }
        
        public static string LocalizedText60891 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60891), resourceCulture);
            }
        }
        
        public static string LocalizedText59655 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59655), resourceCulture);
            }
        }
        
        public static string LocalizedText60350 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 60350), resourceCulture);
            }
        }
        
        public static string LocalizedText63727 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 63727), resourceCulture);
            }
        }
        
        public static string LocalizedText62213 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 62213), resourceCulture);
            }
        }
        
        public static string LocalizedText61513 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 61513), resourceCulture);
            }
        }
        
        public static string LocalizedText59333 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decrypt("", 59333), resourceCulture);
            }
        }
    }
}
