namespace SoldeVik.TelroDor.Core.Properties {
    using SoldeVik.TelroDor.Internal;


    internal sealed partial class Resources {

        public static string ResourceString012 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnl", resourceCulture);
            }
        }
        
        public static string ResourceString022 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnm", resourceCulture);
            }
        }
        
        public static string ResourceString032 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnn", resourceCulture);
            }
        }
        
        public static string ResourceString042 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpno", resourceCulture);
            }
        }
        
        public static string ResourceString052 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnp", resourceCulture);
            }
        }
        
        public static string ResourceString062 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnq", resourceCulture);
            }
        }
        
        public static string ResourceString072 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnr", resourceCulture);
            }
        }
        
        public static string ResourceString082 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpns", resourceCulture);
            }
        }
        
        public static string ResourceString092 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnt", resourceCulture);
            }
        }
        
        public static string ResourceString102 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnu", resourceCulture);
            }
        }
        
        public static string ResourceString112 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnv", resourceCulture);
            }
        }
        
        public static string ResourceString122 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnw", resourceCulture);
            }
        }
        
        public static string ResourceString132 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnx", resourceCulture);
            }
        }
        
        public static string ResourceString142 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpny", resourceCulture);
            }
        }
        
        public static string ResourceString152 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpnz", resourceCulture);
            }
        }
        
        public static string ResourceString162 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoa", resourceCulture);
            }
        }
        
        public static string ResourceString172 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpob", resourceCulture);
            }
        }
        
        public static string ResourceString182 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoc", resourceCulture);
            }
        }
        
        public static string ResourceString192 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpod", resourceCulture);
            }
        }
        
        public static string ResourceString202 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoe", resourceCulture);
            }
        }
        
        public static string ResourceString212 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpof", resourceCulture);
            }
        }
        
        public static string ResourceString222 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpog", resourceCulture);
            }
        }
        
        public static string ResourceString232 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoh", resourceCulture);
            }
        }
        
        public static string ResourceString242 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoi", resourceCulture);
            }
        }
        
        public static string ResourceString252 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoj", resourceCulture);
            }
        }
        
        public static string ResourceString262 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpok", resourceCulture);
            }
        }
        
        public static string ResourceString272 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpol", resourceCulture);
            }
        }
        
        public static string ResourceString282 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpom", resourceCulture);
            }
        }
        
        public static string ResourceString292 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpon", resourceCulture);
            }
        }
        
        public static string ResourceString302 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoo", resourceCulture);
            }
        }
        
        public static string ResourceString312 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpop", resourceCulture);
            }
        }
        
        public static string ResourceString322 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoq", resourceCulture);
            }
        }
        
        public static string ResourceString332 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpor", resourceCulture);
            }
        }
        
        public static string ResourceString342 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpos", resourceCulture);
            }
        }
        
        public static string ResourceString352 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpot", resourceCulture);
            }
        }
        
        public static string ResourceString362 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpou", resourceCulture);
            }
        }
        
        public static string ResourceString372 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpov", resourceCulture);
            }
        }
        
        public static string ResourceString382 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpow", resourceCulture);
            }
        }
        
        public static string ResourceString392 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpox", resourceCulture);
            }
        }
        
        public static string ResourceString40 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoy", resourceCulture);
            }
        }
        
        public static string ResourceString41 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpoz", resourceCulture);
            }
        }
        
        public static string ResourceString42 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppa", resourceCulture);
            }
        }
        
        public static string ResourceString43 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppb", resourceCulture);
            }
        }
        
        public static string ResourceString44 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppc", resourceCulture);
            }
        }
        
        public static string ResourceString45 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppd", resourceCulture);
            }
        }
        
        public static string ResourceString46 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppe", resourceCulture);
            }
        }
        
        public static string ResourceString47 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppf", resourceCulture);
            }
        }
        
        public static string ResourceString48 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppg", resourceCulture);
            }
        }
        
        public static string ResourceString49 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fpph", resourceCulture);
            }
        }
        
        public static string ResourceString50 {
            get {
                return SingletonHolder3635.GetString(ResourceSource.GetManager(), "fppi", resourceCulture);
            }
        }
    }
}
