namespace SoldeVik.TelroDor.Core.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    internal sealed partial class Resources {
        
        public static string ResourceText012 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59771), cabp);
            }
        }
        
        public static string ResourceText022 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58780), cabp);
            }
        }
        
        public static string ResourceText032 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61319), cabp);
            }
        }
        
        public static string ResourceText042 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58414), cabp);
            }
        }
        
        public static string ResourceText052 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58886), cabp);
            }
        }
        
        public static string ResourceText062 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62072), cabp);
            }
        }
        
        public static string ResourceText072 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59180), cabp);
            }
        }
        
        public static string ResourceText082 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63452), cabp);
            }
        }
        
        public static string ResourceText092 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61108), cabp);
            }
        }
        
        public static string ResourceText102 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59575), cabp);
            }
        }
        
        public static string ResourceText112 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61406), cabp);
            }
        }
        
        public static string ResourceText122 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60846), cabp);
            }
        }
        
        public static string ResourceText132 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62278), cabp);
            }
        }
        
        public static string ResourceText142 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58339), cabp);
            }
        }
        
        public static string ResourceText152 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61547), cabp);
            }
        }
        
        public static string ResourceText162 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60433), cabp);
            }
        }
        
        public static string ResourceText172 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62734), cabp);
            }
        }
        
        public static string ResourceText182 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62909), cabp);
            }
        }
        
        public static string ResourceText192 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61454), cabp);
            }
        }
        
        public static string ResourceText202 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59948), cabp);
            }
        }
        
        public static string ResourceText212 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62668), cabp);
            }
        }
        
        public static string ResourceText222 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62828), cabp);
            }
        }
        
        public static string ResourceText232 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62493), cabp);
            }
        }
        
        public static string ResourceText242 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60993), cabp);
            }
        }
        
        public static string ResourceText252 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61959), cabp);
            }
        }
        
        public static string ResourceText262 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57378), cabp);
            }
        }
        
        public static string ResourceText272 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61040), cabp);
            }
        }
        
        public static string ResourceText282 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 59807), cabp);
            }
        }
        
        public static string ResourceText292 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57585), cabp);
            }
        }
        
        public static string ResourceText302 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60292), cabp);
            }
        }
        
        public static string ResourceText312 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 60118), cabp);
            }
        }
        
        public static string ResourceText322 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62876), cabp);
            }
        }
        
        public static string ResourceText332 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63295), cabp);
            }
        }
        
        public static string ResourceText342 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62946), cabp);
            }
        }
        
        public static string ResourceText352 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61441), cabp);
            }
        }
        
        public static string ResourceText362 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57756), cabp);
            }
        }
        
        public static string ResourceText372 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61806), cabp);
            }
        }
        
        public static string ResourceText382 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 63086), cabp);
            }
        }
        
        public static string ResourceText392 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 58562), cabp);
            }
        }
        
        public static string ResourceText402 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 62240), cabp);
            }
        }
        
        public static string ResourceText412 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 57424), cabp);
            }
        }
        
        public static string ResourceText42 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), StringResourceDecoder.Decrypt("", 61868), cabp);
            }
        }
    }
}
