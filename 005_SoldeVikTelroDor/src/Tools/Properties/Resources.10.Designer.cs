namespace SoldeVik.TelroDor.Tools.Properties {
    using SoldeVik.TelroDor.Internal;
    
    internal sealed partial class Resources {
        
        public static string LocalizedText014 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 58226), resourceCulture);
            }
        }
        public static string LocalizedText024 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63381), resourceCulture);
            }
        }
        public static string LocalizedText034 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 62591), resourceCulture);
            }
        }
        public static string LocalizedText044 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63560), resourceCulture);
            }
        }
        public static string LocalizedText054 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 59519), resourceCulture);
            }
        }
        public static string LocalizedText064 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 58920), resourceCulture);
            }
        }
        public static string LocalizedText074 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 57615), resourceCulture);
            }
        }
        public static string LocalizedText084 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 62611), resourceCulture);
            }
        }
        public static string LocalizedText094 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63192), resourceCulture);
            }
        }
        public static string LocalizedText104 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 57374), resourceCulture);
            }
        }
        public static string LocalizedText114 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 60417), resourceCulture);
            }
        }
        public static string LocalizedText124 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 59644), resourceCulture);
            }
        }
        public static string LocalizedText134 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63050), resourceCulture);
            }
        }
        public static string LocalizedText144 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 61395), resourceCulture);
            }
        }
        public static string LocalizedText154 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 62596), resourceCulture);
            }
        }
        public static string LocalizedText164 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 59595), resourceCulture);
            }
        }
        public static string LocalizedText174 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63606), resourceCulture);
            }
        }
        public static string LocalizedText184 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63588), resourceCulture);
            }
        }
        public static string LocalizedText194 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 57778), resourceCulture);
            }
        }
        public static string LocalizedText204 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 60999), resourceCulture);
            }
        }
        public static string LocalizedText214 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63275), resourceCulture);
            }
        }
        public static string LocalizedText224 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 60364), resourceCulture);
            }
        }
        public static string LocalizedText234 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63143), resourceCulture);
            }
        }
        public static string LocalizedText244 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 58474), resourceCulture);
            }
        }
        public static string LocalizedText254 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 62272), resourceCulture);
            }
        }
        public static string LocalizedText264 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 57569), resourceCulture);
            }
        }
        public static string LocalizedText274 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 61002), resourceCulture);
            }
        }
        public static string LocalizedText284 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 62326), resourceCulture);
            }
        }
        public static string LocalizedText294 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 61855), resourceCulture);
            }
        }
        public static string LocalizedText304 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 60596), resourceCulture);
            }
        }
        public static string LocalizedText314 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63400), resourceCulture);
            }
        }
        public static string LocalizedText324 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 58804), resourceCulture);
            }
        }
        public static string LocalizedText334 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 61884), resourceCulture);
            }
        }
        public static string LocalizedText344 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 61592), resourceCulture);
            }
        }
        public static string LocalizedText354 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 60514), resourceCulture);
            }
        }
        public static string LocalizedText364 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63122), resourceCulture);
            }
        }
        public static string LocalizedText374 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 62625), resourceCulture);
            }
        }
        public static string LocalizedText384 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 63486), resourceCulture);
            }
        }
        public static string LocalizedText394 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 59846), resourceCulture);
            }
        }
        public static string LocalizedText403 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 61747), resourceCulture);
            }
        }
        public static string LocalizedText413 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 58808), resourceCulture);
            }
        }
        public static string LocalizedText422 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 62317), resourceCulture);
            }
        }
        public static string LocalizedText432 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider3.drbq(), StringResourceDecoder.Decode("", 59092), resourceCulture);
            }
        }
    }
}
