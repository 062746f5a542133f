namespace SoldeVik.TelroDor.Core.Properties {
    using SoldeVik.TelroDor.Internal;


    internal sealed partial class Resources {

        public static string ResourceString012 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnl", cabp);
            }
        }
        
        public static string ResourceString022 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnm", cabp);
            }
        }
        
        public static string ResourceString032 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnn", cabp);
            }
        }
        
        public static string ResourceString042 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpno", cabp);
            }
        }
        
        public static string ResourceString052 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnp", cabp);
            }
        }
        
        public static string ResourceString062 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnq", cabp);
            }
        }
        
        public static string ResourceString072 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnr", cabp);
            }
        }
        
        public static string ResourceString082 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpns", cabp);
            }
        }
        
        public static string ResourceString092 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnt", cabp);
            }
        }
        
        public static string ResourceString102 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnu", cabp);
            }
        }
        
        public static string ResourceString112 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnv", cabp);
            }
        }
        
        public static string ResourceString122 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnw", cabp);
            }
        }
        
        public static string ResourceString132 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnx", cabp);
            }
        }
        
        public static string ResourceString142 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpny", cabp);
            }
        }
        
        public static string ResourceString152 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnz", cabp);
            }
        }
        
        public static string ResourceString162 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoa", cabp);
            }
        }
        
        public static string ResourceString172 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpob", cabp);
            }
        }
        
        public static string ResourceString182 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoc", cabp);
            }
        }
        
        public static string ResourceString192 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpod", cabp);
            }
        }
        
        public static string ResourceString202 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoe", cabp);
            }
        }
        
        public static string ResourceString212 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpof", cabp);
            }
        }
        
        public static string ResourceString222 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpog", cabp);
            }
        }
        
        public static string ResourceString232 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoh", cabp);
            }
        }
        
        public static string ResourceString242 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoi", cabp);
            }
        }
        
        public static string ResourceString252 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoj", cabp);
            }
        }
        
        public static string ResourceString262 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpok", cabp);
            }
        }
        
        public static string ResourceString272 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpol", cabp);
            }
        }
        
        public static string ResourceString282 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpom", cabp);
            }
        }
        
        public static string ResourceString292 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpon", cabp);
            }
        }
        
        public static string ResourceString302 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoo", cabp);
            }
        }
        
        public static string ResourceString312 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpop", cabp);
            }
        }
        
        public static string ResourceString322 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoq", cabp);
            }
        }
        
        public static string ResourceString332 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpor", cabp);
            }
        }
        
        public static string ResourceString342 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpos", cabp);
            }
        }
        
        public static string ResourceString352 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpot", cabp);
            }
        }
        
        public static string ResourceString362 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpou", cabp);
            }
        }
        
        public static string ResourceString372 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpov", cabp);
            }
        }
        
        public static string ResourceString382 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpow", cabp);
            }
        }
        
        public static string ResourceString392 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpox", cabp);
            }
        }
        
        public static string ResourceString40 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoy", cabp);
            }
        }
        
        public static string ResourceString41 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoz", cabp);
            }
        }
        
        public static string ResourceString42 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppa", cabp);
            }
        }
        
        public static string ResourceString43 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppb", cabp);
            }
        }
        
        public static string ResourceString44 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppc", cabp);
            }
        }
        
        public static string ResourceString45 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppd", cabp);
            }
        }
        
        public static string ResourceString46 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppe", cabp);
            }
        }
        
        public static string ResourceString47 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppf", cabp);
            }
        }
        
        public static string ResourceString48 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppg", cabp);
            }
        }
        
        public static string ResourceString49 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpph", cabp);
            }
        }
        
        public static string ResourceString50 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppi", cabp);
            }
        }
    }
}
