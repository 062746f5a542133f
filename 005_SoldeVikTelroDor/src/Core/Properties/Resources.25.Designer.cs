namespace SoldeVik.TelroDor.Core.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    internal sealed partial class Resources {
        
        public static string LocalizedText61471 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61471), resourceCulture);
            }
        }
        
        public static string LocalizedText62455 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62455), resourceCulture);
            }
        }
        
        public static string LocalizedText58624 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58624), resourceCulture);
            }
        }
        
        public static string LocalizedText63055 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63055), resourceCulture);
            }
        }
        
        public static string LocalizedText59813 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59813), resourceCulture);
            }
        }
        
        public static string LocalizedText60416 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60416), resourceCulture);
            }
        }
        
        public static string LocalizedText59589 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59589), resourceCulture);
            }
        }
        
        public static string LocalizedText58142 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58142), resourceCulture);
            }
        }
        
        public static string LocalizedText59488 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59488), resourceCulture);
            }
        }
        
        public static string LocalizedText62477 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62477), resourceCulture);
            }
        }
        
        public static string LocalizedText63623 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63623), resourceCulture);
            }
        }
        
        public static string LocalizedText60394 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60394), resourceCulture);
            }
        }
        
        public static string LocalizedText57448 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57448), resourceCulture);
            }
        }
        
        public static string LocalizedText57819 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57819), resourceCulture);
            }
        }
        
        public static string LocalizedText58535 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58535), resourceCulture);
            }
        }
        
        public static string LocalizedText61796 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61796), resourceCulture);
            }
        }
        
        public static string LocalizedText58117 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58117), resourceCulture);
            }
        }
        
        public static string LocalizedText61792 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61792), resourceCulture);
            }
        }
        
        public static string LocalizedText61279 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61279), resourceCulture);
            }
        }
        
        public static string LocalizedText61919 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61919), resourceCulture);
            }
        }
        
        public static string LocalizedText61546 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61546), resourceCulture);
            }
        }
        
        public static string LocalizedText61814 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61814), resourceCulture);
            }
        }
        
        public static string LocalizedText60609 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60609), resourceCulture);
            }
        }
        
        public static string LocalizedText60545 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60545), resourceCulture);
            }
        }
        
        public static string LocalizedText57586 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57586), resourceCulture);
            }
        }
        
        public static string LocalizedText60500 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60500), resourceCulture);
            }
        }
        
        public static string LocalizedText60907 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60907), resourceCulture);
            }
        }
        
        public static string LocalizedText62400 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62400), resourceCulture);
            }
        }
        
        public static string LocalizedText62097 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62097), resourceCulture);
            }
        }
        
        public static string LocalizedText59039 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59039), resourceCulture);
            }
        }
        
        public static string LocalizedText59280 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59280), resourceCulture);
            }
        }
        
        public static string LocalizedText57400 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57400), resourceCulture);
            }
        }
        
        public static string LocalizedText58800 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58800), resourceCulture);
            }
        }
        
        public static string LocalizedText58587 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58587), resourceCulture);
            }
        }
        
        public static string LocalizedText59493 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59493), resourceCulture);
            }
        }
        
        public static string LocalizedText61312 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61312), resourceCulture);
            }
        }
        
        public static string LocalizedText61543 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61543), resourceCulture);
            }
        }
        
        public static string LocalizedText63110 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63110), resourceCulture);
            }
        }
        
        public static string LocalizedText61327 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61327), resourceCulture);
            }
        }
    }
}
