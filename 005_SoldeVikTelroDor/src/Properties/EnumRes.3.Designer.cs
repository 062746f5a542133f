namespace SoldeVik.TelroDor.Properties {
    using SoldeVik.TelroDor.Internal;
    
    
    internal sealed partial class EnumRes {
        
        public static string LocalizedMessage58693 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58693), cefk);
            }
        }
        
        public static string LocalizedMessage59591 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59591), cefk);
            }
        }
        
        public static string LocalizedMessage59987 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59987), cefk);
            }
        }
        
        public static string LocalizedMessage57533 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57533), cefk);
            }
        }
        
        public static string LocalizedMessage61002 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61002), cefk);
            }
        }
        
        public static string LocalizedMessage57588 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57588), cefk);
            }
        }
        
        public static string LocalizedMessage58816 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58816), cefk);
            }
        }
        
        public static string LocalizedMessage59028 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59028), cefk);
            }
        }
        
        public static string LocalizedMessage60239 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 60239), cefk);
            }
        }
        
        public static string LocalizedMessage59305 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59305), cefk);
            }
        }
        
        public static string LocalizedMessage63632 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 63632), cefk);
            }
        }
        
        public static string LocalizedMessage61377 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61377), cefk);
            }
        }
        
        public static string LocalizedMessage62430 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62430), cefk);
            }
        }
        
        public static string LocalizedMessage58497 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58497), cefk);
            }
        }
        
        public static string LocalizedMessage60766 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 60766), cefk);
            }
        }
        
        public static string LocalizedMessage60338 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 60338), cefk);
            }
        }
        
        public static string LocalizedMessage58704 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58704), cefk);
            }
        }
        
        public static string LocalizedMessage59835 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59835), cefk);
            }
        }
        
        public static string LocalizedMessage57514 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57514), cefk);
            }
        }
        
        public static string LocalizedMessage58462 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58462), cefk);
            }
        }
        
        public static string LocalizedMessage57367 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57367), cefk);
            }
        }
        
        public static string LocalizedMessage57866 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57866), cefk);
            }
        }
        
        public static string LocalizedMessage62277 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62277), cefk);
            }
        }
        
        public static string LocalizedMessage58923 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58923), cefk);
            }
        }
        
        public static string LocalizedMessage62546 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62546), cefk);
            }
        }
        
        public static string LocalizedMessage57933 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57933), cefk);
            }
        }
        
        public static string LocalizedMessage63532 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 63532), cefk);
            }
        }
        
        public static string LocalizedMessage60006 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 60006), cefk);
            }
        }
        
        public static string LocalizedMessage62401 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62401), cefk);
            }
        }
        
        public static string LocalizedMessage57382 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57382), cefk);
            }
        }
        
        public static string LocalizedMessage60334 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 60334), cefk);
            }
        }
        
        public static string LocalizedMessage61470 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61470), cefk);
            }
        }
        
        public static string LocalizedMessage57509 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57509), cefk);
            }
        }
        
        public static string LocalizedMessage62671 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62671), cefk);
            }
        }
        
        public static string LocalizedMessage58889 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58889), cefk);
            }
        }
        
        public static string LocalizedMessage59755 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 59755), cefk);
            }
        }
        
        public static string LocalizedMessage58874 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58874), cefk);
            }
        }
        
        public static string LocalizedMessage62287 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62287), cefk);
            }
        }
        
        public static string LocalizedMessage61506 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61506), cefk);
            }
        }
        
        public static string LocalizedMessage61410 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61410), cefk);
            }
        }
        
        public static string LocalizedMessage58408 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58408), cefk);
            }
        }
        
        public static string LocalizedMessage58624 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58624), cefk);
            }
        }
        
        public static string LocalizedMessage58577 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 58577), cefk);
            }
        }
        
        public static string LocalizedMessage61361 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61361), cefk);
            }
        }
        
        public static string LocalizedMessage62134 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62134), cefk);
            }
        }
        
        public static string LocalizedMessage57684 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 57684), cefk);
            }
        }
        
        public static string LocalizedMessage62285 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 62285), cefk);
            }
        }
        
        public static string LocalizedMessage61394 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(), StringResourceDecoder.Decode("", 61394), cefk);
            }
        }
    }
}
