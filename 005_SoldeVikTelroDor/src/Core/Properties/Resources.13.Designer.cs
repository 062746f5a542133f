namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        
        public static string LocalizedString012 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63137), cabp);
            }
        }
        
        public static string LocalizedString022 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61113), cabp);
            }
        }
        
        public static string LocalizedString032 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60069), cabp);
            }
        }
        
        public static string LocalizedString042 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60641), cabp);
            }
        }
        
        public static string LocalizedString052 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57453), cabp);
            }
        }
        
        public static string LocalizedString062 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60040), cabp);
            }
        }
        
        public static string LocalizedString072 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58549), cabp);
            }
        }
        
        public static string LocalizedString082 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63313), cabp);
            }
        }
        
        public static string LocalizedString092 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62773), cabp);
            }
        }
        
        public static string LocalizedString102 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60206), cabp);
            }
        }
        
        public static string LocalizedString112 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59485), cabp);
            }
        }
        
        public static string LocalizedString122 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63441), cabp);
            }
        }
        
        public static string LocalizedString132 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62704), cabp);
            }
        }
        
        public static string LocalizedString142 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61747), cabp);
            }
        }
        
        public static string LocalizedString152 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59480), cabp);
            }
        }
        
        public static string LocalizedString162 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61025), cabp);
            }
        }
        
        public static string LocalizedString172 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60373), cabp);
            }
        }
        
        public static string LocalizedString182 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62588), cabp);
            }
        }
        
        public static string LocalizedString192 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58450), cabp);
            }
        }
        
        public static string LocalizedString202 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58163), cabp);
            }
        }
        
        public static string LocalizedString212 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63208), cabp);
            }
        }
        
        public static string LocalizedString222 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58140), cabp);
            }
        }
        
        public static string LocalizedString232 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59073), cabp);
            }
        }
        
        public static string LocalizedString242 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60825), cabp);
            }
        }
        
        public static string LocalizedString252 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62982), cabp);
            }
        }
        
        public static string LocalizedString262 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58827), cabp);
            }
        }
        
        public static string LocalizedString272 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60542), cabp);
            }
        }
        
        public static string LocalizedString282 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57356), cabp);
            }
        }
        
        public static string LocalizedString292 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61126), cabp);
            }
        }
        
        public static string LocalizedString302 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57584), cabp);
            }
        }
        
        public static string LocalizedString312 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58509), cabp);
            }
        }
        
        public static string LocalizedString322 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60679), cabp);
            }
        }
        
        public static string LocalizedString332 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57607), cabp);
            }
        }
        
        public static string LocalizedString342 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57734), cabp);
            }
        }
        
        public static string LocalizedString352 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59505), cabp);
            }
        }
        
        public static string LocalizedString362 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58788), cabp);
            }
        }
        
        public static string LocalizedString372 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60551), cabp);
            }
        }
        
        public static string LocalizedString382 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58423), cabp);
            }
        }
        
        public static string LocalizedString392 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60549), cabp);
            }
        }
        
        public static string LocalizedString402 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62449), cabp);
            }
        }
        
        public static string LocalizedString412 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57659), cabp);
            }
        }
        
        public static string LocalizedString422 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63576), cabp);
            }
        }
    }
}
