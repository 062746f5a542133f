namespace SoldeVik.TelroDor.Core.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    internal sealed partial class Resources {
        
        public static string LocalizedString013 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61641), resourceCulture);
            }
        }
        
        public static string LocalizedString023 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63499), resourceCulture);
            }
        }
        
        public static string LocalizedString033 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61600), resourceCulture);
            }
        }
        
        public static string LocalizedString043 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58514), resourceCulture);
            }
        }
        
        public static string LocalizedString053 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57488), resourceCulture);
            }
        }
        
        public static string LocalizedString063 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59086), resourceCulture);
            }
        }
        
        public static string LocalizedString073 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58726), resourceCulture);
            }
        }
        
        public static string LocalizedString083 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63005), resourceCulture);
            }
        }
        
        public static string LocalizedString093 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60869), resourceCulture);
            }
        }
        
        public static string LocalizedString103 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60334), resourceCulture);
            }
        }
        
        public static string LocalizedString113 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60646), resourceCulture);
            }
        }
        
        public static string LocalizedString123 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58968), resourceCulture);
            }
        }
        
        public static string LocalizedString133 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62467), resourceCulture);
            }
        }
        
        public static string LocalizedString143 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61930), resourceCulture);
            }
        }
        
        public static string LocalizedString153 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61103), resourceCulture);
            }
        }
        
        public static string LocalizedString163 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62258), resourceCulture);
            }
        }
        
        public static string LocalizedString173 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60917), resourceCulture);
            }
        }
        
        public static string LocalizedString183 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61568), resourceCulture);
            }
        }
        
        public static string LocalizedString193 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61975), resourceCulture);
            }
        }
        
        public static string LocalizedString203 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59911), resourceCulture);
            }
        }
        
        public static string LocalizedString213 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58586), resourceCulture);
            }
        }
        
        public static string LocalizedString223 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63353), resourceCulture);
            }
        }
        
        public static string LocalizedString233 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63591), resourceCulture);
            }
        }
        
        public static string LocalizedString243 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60699), resourceCulture);
            }
        }
        
        public static string LocalizedString253 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57870), resourceCulture);
            }
        }
        
        public static string LocalizedString263 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62133), resourceCulture);
            }
        }
        
        public static string LocalizedString273 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60290), resourceCulture);
            }
        }
        
        public static string LocalizedString283 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62691), resourceCulture);
            }
        }
        
        public static string LocalizedString293 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63228), resourceCulture);
            }
        }
        
        public static string LocalizedString303 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61114), resourceCulture);
            }
        }
        
        public static string LocalizedString313 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62895), resourceCulture);
            }
        }
        
        public static string LocalizedString323 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62988), resourceCulture);
            }
        }
        
        public static string LocalizedString333 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62635), resourceCulture);
            }
        }
        
        public static string LocalizedString343 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62439), resourceCulture);
            }
        }
        
        public static string LocalizedString353 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58829), resourceCulture);
            }
        }
        
        public static string LocalizedString363 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59367), resourceCulture);
            }
        }
        
        public static string LocalizedString373 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58117), resourceCulture);
            }
        }
        
        public static string LocalizedString383 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58422), resourceCulture);
            }
        }
        
        public static string LocalizedString393 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58554), resourceCulture);
            }
        }
        
        public static string LocalizedString403 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60570), resourceCulture);
            }
        }
        
        public static string LocalizedString413 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59280), resourceCulture);
            }
        }
        
        public static string LocalizedString423 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60204), resourceCulture);
            }
        }
        
        public static string LocalizedString432 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63311), resourceCulture);
            }
        }
    }
}
