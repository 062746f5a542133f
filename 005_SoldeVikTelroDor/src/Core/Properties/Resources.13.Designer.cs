namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        
        public static string LocalizedString012 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63137), resourceCulture);
            }
        }
        
        public static string LocalizedString022 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61113), resourceCulture);
            }
        }
        
        public static string LocalizedString032 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60069), resourceCulture);
            }
        }
        
        public static string LocalizedString042 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60641), resourceCulture);
            }
        }
        
        public static string LocalizedString052 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57453), resourceCulture);
            }
        }
        
        public static string LocalizedString062 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60040), resourceCulture);
            }
        }
        
        public static string LocalizedString072 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58549), resourceCulture);
            }
        }
        
        public static string LocalizedString082 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63313), resourceCulture);
            }
        }
        
        public static string LocalizedString092 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62773), resourceCulture);
            }
        }
        
        public static string LocalizedString102 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60206), resourceCulture);
            }
        }
        
        public static string LocalizedString112 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59485), resourceCulture);
            }
        }
        
        public static string LocalizedString122 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63441), resourceCulture);
            }
        }
        
        public static string LocalizedString132 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62704), resourceCulture);
            }
        }
        
        public static string LocalizedString142 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61747), resourceCulture);
            }
        }
        
        public static string LocalizedString152 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59480), resourceCulture);
            }
        }
        
        public static string LocalizedString162 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61025), resourceCulture);
            }
        }
        
        public static string LocalizedString172 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60373), resourceCulture);
            }
        }
        
        public static string LocalizedString182 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62588), resourceCulture);
            }
        }
        
        public static string LocalizedString192 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58450), resourceCulture);
            }
        }
        
        public static string LocalizedString202 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58163), resourceCulture);
            }
        }
        
        public static string LocalizedString212 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63208), resourceCulture);
            }
        }
        
        public static string LocalizedString222 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58140), resourceCulture);
            }
        }
        
        public static string LocalizedString232 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59073), resourceCulture);
            }
        }
        
        public static string LocalizedString242 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60825), resourceCulture);
            }
        }
        
        public static string LocalizedString252 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62982), resourceCulture);
            }
        }
        
        public static string LocalizedString262 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58827), resourceCulture);
            }
        }
        
        public static string LocalizedString272 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60542), resourceCulture);
            }
        }
        
        public static string LocalizedString282 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57356), resourceCulture);
            }
        }
        
        public static string LocalizedString292 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61126), resourceCulture);
            }
        }
        
        public static string LocalizedString302 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57584), resourceCulture);
            }
        }
        
        public static string LocalizedString312 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58509), resourceCulture);
            }
        }
        
        public static string LocalizedString322 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60679), resourceCulture);
            }
        }
        
        public static string LocalizedString332 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57607), resourceCulture);
            }
        }
        
        public static string LocalizedString342 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57734), resourceCulture);
            }
        }
        
        public static string LocalizedString352 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59505), resourceCulture);
            }
        }
        
        public static string LocalizedString362 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58788), resourceCulture);
            }
        }
        
        public static string LocalizedString372 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60551), resourceCulture);
            }
        }
        
        public static string LocalizedString382 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58423), resourceCulture);
            }
        }
        
        public static string LocalizedString392 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60549), resourceCulture);
            }
        }
        
        public static string LocalizedString402 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62449), resourceCulture);
            }
        }
        
        public static string LocalizedString412 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57659), resourceCulture);
            }
        }
        
        public static string LocalizedString422 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63576), resourceCulture);
            }
        }
    }
}
