namespace SoldeVik.TelroDor.Core.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    internal sealed partial class Resources {
        
        public static string LocalizedText61471 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61471), cabp);
            }
        }
        
        public static string LocalizedText62455 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62455), cabp);
            }
        }
        
        public static string LocalizedText58624 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58624), cabp);
            }
        }
        
        public static string LocalizedText63055 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63055), cabp);
            }
        }
        
        public static string LocalizedText59813 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59813), cabp);
            }
        }
        
        public static string LocalizedText60416 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60416), cabp);
            }
        }
        
        public static string LocalizedText59589 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59589), cabp);
            }
        }
        
        public static string LocalizedText58142 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58142), cabp);
            }
        }
        
        public static string LocalizedText59488 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59488), cabp);
            }
        }
        
        public static string LocalizedText62477 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62477), cabp);
            }
        }
        
        public static string LocalizedText63623 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63623), cabp);
            }
        }
        
        public static string LocalizedText60394 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60394), cabp);
            }
        }
        
        public static string LocalizedText57448 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57448), cabp);
            }
        }
        
        public static string LocalizedText57819 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57819), cabp);
            }
        }
        
        public static string LocalizedText58535 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58535), cabp);
            }
        }
        
        public static string LocalizedText61796 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61796), cabp);
            }
        }
        
        public static string LocalizedText58117 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58117), cabp);
            }
        }
        
        public static string LocalizedText61792 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61792), cabp);
            }
        }
        
        public static string LocalizedText61279 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61279), cabp);
            }
        }
        
        public static string LocalizedText61919 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61919), cabp);
            }
        }
        
        public static string LocalizedText61546 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61546), cabp);
            }
        }
        
        public static string LocalizedText61814 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61814), cabp);
            }
        }
        
        public static string LocalizedText60609 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60609), cabp);
            }
        }
        
        public static string LocalizedText60545 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60545), cabp);
            }
        }
        
        public static string LocalizedText57586 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57586), cabp);
            }
        }
        
        public static string LocalizedText60500 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60500), cabp);
            }
        }
        
        public static string LocalizedText60907 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60907), cabp);
            }
        }
        
        public static string LocalizedText62400 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62400), cabp);
            }
        }
        
        public static string LocalizedText62097 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62097), cabp);
            }
        }
        
        public static string LocalizedText59039 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59039), cabp);
            }
        }
        
        public static string LocalizedText59280 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59280), cabp);
            }
        }
        
        public static string LocalizedText57400 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57400), cabp);
            }
        }
        
        public static string LocalizedText58800 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58800), cabp);
            }
        }
        
        public static string LocalizedText58587 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58587), cabp);
            }
        }
        
        public static string LocalizedText59493 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59493), cabp);
            }
        }
        
        public static string LocalizedText61312 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61312), cabp);
            }
        }
        
        public static string LocalizedText61543 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61543), cabp);
            }
        }
        
        public static string LocalizedText63110 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63110), cabp);
            }
        }
        
        public static string LocalizedText61327 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61327), cabp);
            }
        }
    }
}
