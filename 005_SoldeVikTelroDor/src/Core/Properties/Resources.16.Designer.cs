namespace SoldeVik.TelroDor.Core.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    internal sealed partial class Resources {
        
        public static string LocalizedMessage63525 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63525), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60008 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60008), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62309 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62309), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57575 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57575), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60175 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60175), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62608 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62608), resourceCulture);
            }
        }
        
        public static string LocalizedMessage63064 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63064), resourceCulture);
            }
        }
        
        public static string LocalizedMessage61862 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61862), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60977 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60977), resourceCulture);
            }
        }
        
        public static string LocalizedMessage59465 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59465), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62647 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62647), resourceCulture);
            }
        }
        
        public static string LocalizedMessage61728 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61728), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62144 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62144), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62849 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62849), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60257 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60257), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62128 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62128), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58898 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58898), resourceCulture);
            }
        }
        
        public static string LocalizedMessage63447 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63447), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58531 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58531), resourceCulture);
            }
        }
        
        public static string LocalizedMessage63412 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63412), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60394 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60394), resourceCulture);
            }
        }
        
        public static string LocalizedMessage59325 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59325), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58298 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58298), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57540 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57540), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62872 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62872), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62700 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62700), resourceCulture);
            }
        }
        
        public static string LocalizedMessage61780 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61780), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58198 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58198), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57752 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57752), resourceCulture);
            }
        }
        
        public static string LocalizedMessage63555 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63555), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62318 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62318), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62913 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62913), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57704 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57704), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58754 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58754), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58020 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58020), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62800 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62800), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60589 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60589), resourceCulture);
            }
        }
    }
}
