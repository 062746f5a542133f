namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        
        public static string LocalizedText016 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62984), resourceCulture);
            }
        }
        
        public static string LocalizedText026 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60116), resourceCulture);
            }
        }
        
        public static string LocalizedText036 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61677), resourceCulture);
            }
        }
        
        public static string LocalizedText046 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62344), resourceCulture);
            }
        }
        
        public static string LocalizedText056 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58845), resourceCulture);
            }
        }
        
        public static string LocalizedText066 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58201), resourceCulture);
            }
        }
        
        public static string LocalizedText076 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60682), resourceCulture);
            }
        }
        
        public static string LocalizedText086 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60794), resourceCulture);
            }
        }
        
        public static string LocalizedText096 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59489), resourceCulture);
            }
        }
        
        public static string LocalizedText106 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57544), resourceCulture);
            }
        }
        
        public static string LocalizedText116 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60026), resourceCulture);
            }
        }
        
        public static string LocalizedText126 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60338), resourceCulture);
            }
        }
        
        public static string LocalizedText136 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63232), resourceCulture);
            }
        }
        
        public static string LocalizedText146 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61585), resourceCulture);
            }
        }
        
        public static string FieldName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59283), resourceCulture);
            }
        }
        
        public static string LocalizedText166 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58518), resourceCulture);
            }
        }
        
        public static string LocalizedText176 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57360), resourceCulture);
            }
        }
        
        public static string LocalizedText186 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61769), resourceCulture);
            }
        }
        
        public static string LocalizedText196 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62140), resourceCulture);
            }
        }
        
        public static string LocalizedText206 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60884), resourceCulture);
            }
        }
        
        public static string LocalizedText216 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61123), resourceCulture);
            }
        }
        
        public static string LocalizedText226 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61033), resourceCulture);
            }
        }
        
        public static string LocalizedText236 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61825), resourceCulture);
            }
        }
        
        public static string LocalizedText246 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63338), resourceCulture);
            }
        }
        
        public static string LocalizedText256 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58582), resourceCulture);
            }
        }
        
        public static string LocalizedText266 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58726), resourceCulture);
            }
        }
        
        public static string LocalizedText276 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59195), resourceCulture);
            }
        }
        
        public static string LocalizedText286 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61494), resourceCulture);
            }
        }
        
        public static string LocalizedText296 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61767), resourceCulture);
            }
        }
        
        public static string LocalizedText306 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61181), resourceCulture);
            }
        }
        
        public static string LocalizedText316 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63115), resourceCulture);
            }
        }
        
        public static string LocalizedText326 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59876), resourceCulture);
            }
        }
        
        public static string LocalizedText336 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61056), resourceCulture);
            }
        }
        
        public static string LocalizedText346 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60399), resourceCulture);
            }
        }
        
        public static string LocalizedText356 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57773), resourceCulture);
            }
        }
        
        public static string LocalizedText366 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63401), resourceCulture);
            }
        }
        
        public static string LocalizedText376 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57521), resourceCulture);
            }
        }
        
        public static string LocalizedText386 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59170), resourceCulture);
            }
        }
        
        public static string LocalizedText396 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62580), resourceCulture);
            }
        }
        
        public static string LocalizedText406 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62035), resourceCulture);
            }
        }
        
        public static string LocalizedText415 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58401), resourceCulture);
            }
        }
        
        public static string LocalizedText424 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62443), resourceCulture);
            }
        }
        
        public static string LocalizedText434 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57796), resourceCulture);
            }
        }
        
        public static string LocalizedText443 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61286), resourceCulture);
            }
        }
    }
}
