namespace SoldeVik.TelroDor.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed partial class EnumRes {

        public static string ResourceText01 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60832), cefk);
            }
        }

        public static string ResourceText02 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58293), cefk);
            }
        }
        
        public static string ResourceText03 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61085), cefk);
            }
        }
        
        public static string ResourceText04 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58793), cefk);
            }
        }
        
        public static string ResourceText05 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58904), cefk);
            }
        }
        
        public static string ResourceText06 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57470), cefk);
            }
        }
        
        public static string ResourceText07 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63470), cefk);
            }
        }
        
        public static string ResourceText08 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59321), cefk);
            }
        }
        
        public static string ResourceText09 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60080), cefk);
            }
        }
        
        public static string ResourceText10 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60878), cefk);
            }
        }
        
        public static string ResourceText11 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60816), cefk);
            }
        }
        
        public static string ResourceText12 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59667), cefk);
            }
        }
        
        public static string ResourceText13 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58095), cefk);
            }
        }
        
        public static string ResourceText14 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58451), cefk);
            }
        }
        
        public static string ResourceText15 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59914), cefk);
            }
        }
        
        public static string ResourceText16 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61632), cefk);
            }
        }
        
        public static string ResourceText17 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61686), cefk);
            }
        }
        
        public static string ResourceText18 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62423), cefk);
            }
        }
        
        public static string ResourceText19 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59808), cefk);
            }
        }
        
        public static string ResourceText20 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59014), cefk);
            }
        }
        
        public static string ResourceText21 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61339), cefk);
            }
        }
        
        public static string ResourceText22 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62445), cefk);
            }
        }
        
        public static string ResourceText23 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59224), cefk);
            }
        }
        
        public static string ResourceText24 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59943), cefk);
            }
        }
        
        public static string ResourceText25 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58110), cefk);
            }
        }
        
        public static string ResourceText26 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57635), cefk);
            }
        }
        
        public static string ResourceText27 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59484), cefk);
            }
        }
        
        public static string ResourceText28 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63109), cefk);
            }
        }
        
        public static string ResourceText29 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63672), cefk);
            }
        }
        
        public static string ResourceText30 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63404), cefk);
            }
        }
        
        public static string ResourceText31 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62572), cefk);
            }
        }
        
        public static string ResourceText32 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62189), cefk);
            }
        }
        
        public static string ResourceText33 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60565), cefk);
            }
        }
        
        public static string ResourceText34 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58636), cefk);
            }
        }
        
        public static string ResourceText35 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58634), cefk);
            }
        }
        
        public static string ResourceText36 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58962), cefk);
            }
        }
        
        public static string ResourceText37 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63726), cefk);
            }
        }
        
        public static string ResourceText38 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61979), cefk);
            }
        }
        
        public static string ResourceText39 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60830), cefk);
            }
        }
        
        public static string ResourceText40 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59397), cefk);
            }
        }
        
        public static string ResourceText41 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62521), cefk);
            }
        }
        
        public static string ResourceText42 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62614), cefk);
            }
        }
        
        public static string ResourceText43 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62090), cefk);
            }
        }
        
        public static string ResourceText44 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61247), cefk);
            }
        }
        
        public static string ResourceText45 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59205), cefk);
            }
        }
        
        public static string ResourceText46 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63737), cefk);
            }
        }
        
        public static string ResourceText47 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62698), cefk);
            }
        }
        
        public static string ResourceText48 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60579), cefk);
            }
        }
        
        public static string ResourceText49 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60554), cefk);
            }
        }
        
        public static string ResourceText50 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57571), cefk);
            }
        }
        
        public static string ResourceText51 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57423), cefk);
            }
        }
    }
}
