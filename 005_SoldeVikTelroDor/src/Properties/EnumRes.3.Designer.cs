namespace SoldeVik.TelroDor.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    internal sealed partial class EnumRes {
        
        public static string LocalizedMessage58693 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58693), resourceCulture);
            }
        }
        
        public static string LocalizedMessage59591 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59591), resourceCulture);
            }
        }
        
        public static string LocalizedMessage59987 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59987), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57533 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57533), resourceCulture);
            }
        }
        
        public static string LocalizedMessage61002 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61002), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57588 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57588), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58816 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58816), resourceCulture);
            }
        }
        
        public static string LocalizedMessage59028 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59028), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60239 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 60239), resourceCulture);
            }
        }
        
        public static string LocalizedMessage59305 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59305), resourceCulture);
            }
        }
        
        public static string LocalizedMessage63632 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 63632), resourceCulture);
            }
        }
        
        public static string LocalizedMessage61377 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61377), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62430 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62430), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58497 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58497), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60766 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 60766), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60338 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 60338), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58704 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58704), resourceCulture);
            }
        }
        
        public static string LocalizedMessage59835 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59835), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57514 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57514), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58462 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58462), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57367 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57367), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57866 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57866), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62277 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62277), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58923 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58923), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62546 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62546), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57933 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57933), resourceCulture);
            }
        }
        
        public static string LocalizedMessage63532 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 63532), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60006 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 60006), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62401 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62401), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57382 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57382), resourceCulture);
            }
        }
        
        public static string LocalizedMessage60334 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 60334), resourceCulture);
            }
        }
        
        public static string LocalizedMessage61470 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61470), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57509 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57509), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62671 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62671), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58889 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58889), resourceCulture);
            }
        }
        
        public static string LocalizedMessage59755 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59755), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58874 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58874), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62287 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62287), resourceCulture);
            }
        }
        
        public static string LocalizedMessage61506 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61506), resourceCulture);
            }
        }
        
        public static string LocalizedMessage61410 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61410), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58408 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58408), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58624 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58624), resourceCulture);
            }
        }
        
        public static string LocalizedMessage58577 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58577), resourceCulture);
            }
        }
        
        public static string LocalizedMessage61361 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61361), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62134 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62134), resourceCulture);
            }
        }
        
        public static string LocalizedMessage57684 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57684), resourceCulture);
            }
        }
        
        public static string LocalizedMessage62285 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62285), resourceCulture);
            }
        }
        
        public static string LocalizedMessage61394 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61394), resourceCulture);
            }
        }
    }
}
