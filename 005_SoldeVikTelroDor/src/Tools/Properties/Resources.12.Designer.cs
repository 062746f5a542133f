namespace SoldeVik.TelroDor.Tools.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    internal sealed partial class Resources {
        
        public static string LocalizedText016 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62967), resourceCulture);
            }
        }
        
        public static string LocalizedText026 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58364), resourceCulture);
            }
        }
        
        public static string LocalizedText036 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63215), resourceCulture);
            }
        }
        
        public static string LocalizedText046 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58991), resourceCulture);
            }
        }
        
        public static string LocalizedText056 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63619), resourceCulture);
            }
        }
        
        public static string LocalizedText066 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58804), resourceCulture);
            }
        }
        
        public static string LocalizedText076 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63654), resourceCulture);
            }
        }
        
        public static string LocalizedText086 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61421), resourceCulture);
            }
        }
        
        public static string LocalizedText096 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63552), resourceCulture);
            }
        }
        
        public static string LocalizedText106 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58128), resourceCulture);
            }
        }
        
        public static string LocalizedText116 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60753), resourceCulture);
            }
        }
        
        public static string LocalizedText126 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58966), resourceCulture);
            }
        }
        
        public static string LocalizedText136 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59166), resourceCulture);
            }
        }
        
        public static string LocalizedText146 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61259), resourceCulture);
            }
        }
        
        public static string LocalizedText156 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 57594), resourceCulture);
            }
        }
        
        public static string LocalizedText166 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59575), resourceCulture);
            }
        }
        
        public static string LocalizedText176 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62800), resourceCulture);
            }
        }
        
        public static string LocalizedText186 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60283), resourceCulture);
            }
        }
        
        public static string LocalizedText196 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62594), resourceCulture);
            }
        }
        
        public static string LocalizedText206 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59119), resourceCulture);
            }
        }
        
        public static string LocalizedText216 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60575), resourceCulture);
            }
        }
        
        public static string LocalizedText226 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58739), resourceCulture);
            }
        }
        
        public static string LocalizedText236 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60633), resourceCulture);
            }
        }
        
        public static string LocalizedText246 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58150), resourceCulture);
            }
        }
        
        public static string LocalizedText256 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58613), resourceCulture);
            }
        }
        
        public static string LocalizedText266 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63489), resourceCulture);
            }
        }
        
        public static string LocalizedText276 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62770), resourceCulture);
            }
        }
        
        public static string LocalizedText286 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59866), resourceCulture);
            }
        }
        
        public static string LocalizedText296 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60629), resourceCulture);
            }
        }
        
        public static string LocalizedText306 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60950), resourceCulture);
            }
        }
        
        public static string LocalizedText316 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58502), resourceCulture);
            }
        }
        
        public static string LocalizedText326 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60156), resourceCulture);
            }
        }
        
        public static string LocalizedText336 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62714), resourceCulture);
            }
        }
        
        public static string LocalizedText346 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63376), resourceCulture);
            }
        }
        
        public static string LocalizedText356 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61313), resourceCulture);
            }
        }
        
        public static string LocalizedText366 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 59642), resourceCulture);
            }
        }
        
        public static string LocalizedText376 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61342), resourceCulture);
            }
        }
        
        public static string LocalizedText386 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63439), resourceCulture);
            }
        }
        
        public static string LocalizedText396 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62395), resourceCulture);
            }
        }
        
        public static string LocalizedText405 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60444), resourceCulture);
            }
        }
        
        public static string LocalizedText415 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 58145), resourceCulture);
            }
        }
        
        public static string LocalizedText424 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 61832), resourceCulture);
            }
        }
        
        public static string LocalizedText434 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63716), resourceCulture);
            }
        }
        
        public static string LocalizedText443 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62237), resourceCulture);
            }
        }
        
        public static string LocalizedText453 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 60963), resourceCulture);
            }
        }
        
        public static string LocalizedText463 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 62760), resourceCulture);
            }
        }
        
        public static string LocalizedText472 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63104), resourceCulture);
            }
        }
        
        public static string LocalizedText482 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.GetResourceManager(), StringResourceDecoder.Decrypt("", 63522), resourceCulture);
            }
        }
    }
}
