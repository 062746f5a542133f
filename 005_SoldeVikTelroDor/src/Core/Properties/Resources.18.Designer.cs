namespace SoldeVik.TelroDor.Core.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    internal sealed partial class Resources {
        
        public static string ResourceText012 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59771), resourceCulture);
            }
        }
        
        public static string ResourceText022 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58780), resourceCulture);
            }
        }
        
        public static string ResourceText032 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61319), resourceCulture);
            }
        }
        
        public static string ResourceText042 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58414), resourceCulture);
            }
        }
        
        public static string ResourceText052 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58886), resourceCulture);
            }
        }
        
        public static string ResourceText062 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62072), resourceCulture);
            }
        }
        
        public static string ResourceText072 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59180), resourceCulture);
            }
        }
        
        public static string ResourceText082 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63452), resourceCulture);
            }
        }
        
        public static string ResourceText092 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61108), resourceCulture);
            }
        }
        
        public static string ResourceText102 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59575), resourceCulture);
            }
        }
        
        public static string ResourceText112 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61406), resourceCulture);
            }
        }
        
        public static string ResourceText122 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60846), resourceCulture);
            }
        }
        
        public static string ResourceText132 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62278), resourceCulture);
            }
        }
        
        public static string ResourceText142 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58339), resourceCulture);
            }
        }
        
        public static string ResourceText152 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61547), resourceCulture);
            }
        }
        
        public static string ResourceText162 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60433), resourceCulture);
            }
        }
        
        public static string ResourceText172 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62734), resourceCulture);
            }
        }
        
        public static string ResourceText182 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62909), resourceCulture);
            }
        }
        
        public static string ResourceText192 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61454), resourceCulture);
            }
        }
        
        public static string ResourceText202 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59948), resourceCulture);
            }
        }
        
        public static string ResourceText212 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62668), resourceCulture);
            }
        }
        
        public static string ResourceText222 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62828), resourceCulture);
            }
        }
        
        public static string ResourceText232 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62493), resourceCulture);
            }
        }
        
        public static string ResourceText242 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60993), resourceCulture);
            }
        }
        
        public static string ResourceText252 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61959), resourceCulture);
            }
        }
        
        public static string ResourceText262 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57378), resourceCulture);
            }
        }
        
        public static string ResourceText272 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61040), resourceCulture);
            }
        }
        
        public static string ResourceText282 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59807), resourceCulture);
            }
        }
        
        public static string ResourceText292 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57585), resourceCulture);
            }
        }
        
        public static string ResourceText302 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60292), resourceCulture);
            }
        }
        
        public static string ResourceText312 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60118), resourceCulture);
            }
        }
        
        public static string ResourceText322 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62876), resourceCulture);
            }
        }
        
        public static string ResourceText332 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63295), resourceCulture);
            }
        }
        
        public static string ResourceText342 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62946), resourceCulture);
            }
        }
        
        public static string ResourceText352 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61441), resourceCulture);
            }
        }
        
        public static string ResourceText362 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57756), resourceCulture);
            }
        }
        
        public static string ResourceText372 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61806), resourceCulture);
            }
        }
        
        public static string ResourceText382 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63086), resourceCulture);
            }
        }
        
        public static string ResourceText392 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58562), resourceCulture);
            }
        }
        
        public static string ResourceText402 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62240), resourceCulture);
            }
        }
        
        public static string ResourceText412 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57424), resourceCulture);
            }
        }
        
        public static string ResourceText42 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61868), resourceCulture);
            }
        }
    }
}
