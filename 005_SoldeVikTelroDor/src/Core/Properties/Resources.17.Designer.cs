namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        
        public static string LocalizedText016 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62984), cabp);
            }
        }
        
        public static string LocalizedText026 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60116), cabp);
            }
        }
        
        public static string LocalizedText036 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61677), cabp);
            }
        }
        
        public static string LocalizedText046 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62344), cabp);
            }
        }
        
        public static string LocalizedText056 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58845), cabp);
            }
        }
        
        public static string LocalizedText066 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58201), cabp);
            }
        }
        
        public static string LocalizedText076 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60682), cabp);
            }
        }
        
        public static string LocalizedText086 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60794), cabp);
            }
        }
        
        public static string LocalizedText096 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59489), cabp);
            }
        }
        
        public static string LocalizedText106 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57544), cabp);
            }
        }
        
        public static string LocalizedText116 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60026), cabp);
            }
        }
        
        public static string LocalizedText126 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60338), cabp);
            }
        }
        
        public static string LocalizedText136 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63232), cabp);
            }
        }
        
        public static string LocalizedText146 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61585), cabp);
            }
        }
        
        public static string FieldName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59283), cabp);
            }
        }
        
        public static string LocalizedText166 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58518), cabp);
            }
        }
        
        public static string LocalizedText176 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57360), cabp);
            }
        }
        
        public static string LocalizedText186 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61769), cabp);
            }
        }
        
        public static string LocalizedText196 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62140), cabp);
            }
        }
        
        public static string LocalizedText206 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60884), cabp);
            }
        }
        
        public static string LocalizedText216 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61123), cabp);
            }
        }
        
        public static string LocalizedText226 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61033), cabp);
            }
        }
        
        public static string LocalizedText236 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61825), cabp);
            }
        }
        
        public static string LocalizedText246 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63338), cabp);
            }
        }
        
        public static string LocalizedText256 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58582), cabp);
            }
        }
        
        public static string LocalizedText266 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58726), cabp);
            }
        }
        
        public static string LocalizedText276 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59195), cabp);
            }
        }
        
        public static string LocalizedText286 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61494), cabp);
            }
        }
        
        public static string LocalizedText296 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61767), cabp);
            }
        }
        
        public static string LocalizedText306 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61181), cabp);
            }
        }
        
        public static string LocalizedText316 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63115), cabp);
            }
        }
        
        public static string LocalizedText326 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59876), cabp);
            }
        }
        
        public static string LocalizedText336 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61056), cabp);
            }
        }
        
        public static string LocalizedText346 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60399), cabp);
            }
        }
        
        public static string LocalizedText356 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57773), cabp);
            }
        }
        
        public static string LocalizedText366 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63401), cabp);
            }
        }
        
        public static string LocalizedText376 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57521), cabp);
            }
        }
        
        public static string LocalizedText386 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59170), cabp);
            }
        }
        
        public static string LocalizedText396 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62580), cabp);
            }
        }
        
        public static string LocalizedText406 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62035), cabp);
            }
        }
        
        public static string LocalizedText415 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58401), cabp);
            }
        }
        
        public static string LocalizedText424 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62443), cabp);
            }
        }
        
        public static string LocalizedText434 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57796), cabp);
            }
        }
        
        public static string LocalizedText443 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61286), cabp);
            }
        }
    }
}
