namespace SoldeVik.TelroDor.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed partial class EnumRes {

        public static string ResourceText01 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60832), resourceCulture);
            }
        }

        public static string ResourceText02 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58293), resourceCulture);
            }
        }
        
        public static string ResourceText03 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61085), resourceCulture);
            }
        }
        
        public static string ResourceText04 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58793), resourceCulture);
            }
        }
        
        public static string ResourceText05 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58904), resourceCulture);
            }
        }
        
        public static string ResourceText06 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57470), resourceCulture);
            }
        }
        
        public static string ResourceText07 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63470), resourceCulture);
            }
        }
        
        public static string ResourceText08 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59321), resourceCulture);
            }
        }
        
        public static string ResourceText09 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60080), resourceCulture);
            }
        }
        
        public static string ResourceText10 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60878), resourceCulture);
            }
        }
        
        public static string ResourceText11 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60816), resourceCulture);
            }
        }
        
        public static string ResourceText12 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59667), resourceCulture);
            }
        }
        
        public static string ResourceText13 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58095), resourceCulture);
            }
        }
        
        public static string ResourceText14 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58451), resourceCulture);
            }
        }
        
        public static string ResourceText15 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59914), resourceCulture);
            }
        }
        
        public static string ResourceText16 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61632), resourceCulture);
            }
        }
        
        public static string ResourceText17 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61686), resourceCulture);
            }
        }
        
        public static string ResourceText18 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62423), resourceCulture);
            }
        }
        
        public static string ResourceText19 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59808), resourceCulture);
            }
        }
        
        public static string ResourceText20 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59014), resourceCulture);
            }
        }
        
        public static string ResourceText21 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61339), resourceCulture);
            }
        }
        
        public static string ResourceText22 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62445), resourceCulture);
            }
        }
        
        public static string ResourceText23 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59224), resourceCulture);
            }
        }
        
        public static string ResourceText24 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59943), resourceCulture);
            }
        }
        
        public static string ResourceText25 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58110), resourceCulture);
            }
        }
        
        public static string ResourceText26 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57635), resourceCulture);
            }
        }
        
        public static string ResourceText27 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59484), resourceCulture);
            }
        }
        
        public static string ResourceText28 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63109), resourceCulture);
            }
        }
        
        public static string ResourceText29 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63672), resourceCulture);
            }
        }
        
        public static string ResourceText30 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63404), resourceCulture);
            }
        }
        
        public static string ResourceText31 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62572), resourceCulture);
            }
        }
        
        public static string ResourceText32 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62189), resourceCulture);
            }
        }
        
        public static string ResourceText33 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60565), resourceCulture);
            }
        }
        
        public static string ResourceText34 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58636), resourceCulture);
            }
        }
        
        public static string ResourceText35 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58634), resourceCulture);
            }
        }
        
        public static string ResourceText36 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 58962), resourceCulture);
            }
        }
        
        public static string ResourceText37 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63726), resourceCulture);
            }
        }
        
        public static string ResourceText38 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61979), resourceCulture);
            }
        }
        
        public static string ResourceText39 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60830), resourceCulture);
            }
        }
        
        public static string ResourceText40 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59397), resourceCulture);
            }
        }
        
        public static string ResourceText41 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62521), resourceCulture);
            }
        }
        
        public static string ResourceText42 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62614), resourceCulture);
            }
        }
        
        public static string ResourceText43 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62090), resourceCulture);
            }
        }
        
        public static string ResourceText44 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 61247), resourceCulture);
            }
        }
        
        public static string ResourceText45 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 59205), resourceCulture);
            }
        }
        
        public static string ResourceText46 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 63737), resourceCulture);
            }
        }
        
        public static string ResourceText47 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 62698), resourceCulture);
            }
        }
        
        public static string ResourceText48 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60579), resourceCulture);
            }
        }
        
        public static string ResourceText49 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 60554), resourceCulture);
            }
        }
        
        public static string ResourceText50 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57571), resourceCulture);
            }
        }
        
        public static string ResourceText51 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decrypt("", 57423), resourceCulture);
            }
        }
    }
}
