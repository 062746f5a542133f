namespace SoldeVik.TelroDor.Tools.Resources {
    using SoldeVik.TelroDor.Internal;

    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed partial class Resource {
        
        public static string LocalizedText014 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58819), resourceCulture);
            }
        }
        
        public static string LocalizedText024 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 60639), resourceCulture);
            }
        }
        
        public static string LocalizedText034 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 63140), resourceCulture);
            }
        }
        
        public static string LocalizedText044 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 62430), resourceCulture);
            }
        }
        
        public static string LocalizedText054 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 60456), resourceCulture);
            }
        }
        
        public static string LocalizedText064 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58753), resourceCulture);
            }
        }
        
        public static string LocalizedText074 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 62369), resourceCulture);
            }
        }
        
        public static string LocalizedText084 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 61611), resourceCulture);
            }
        }
        
        public static string LocalizedText094 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 60977), resourceCulture);
            }
        }
        
        public static string LocalizedText104 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 61539), resourceCulture);
            }
        }
        
        public static string LocalizedText114 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 59727), resourceCulture);
            }
        }
        
        public static string LocalizedText124 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 62264), resourceCulture);
            }
        }
        
        public static string LocalizedText134 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 59559), resourceCulture);
            }
        }
        
        public static string LocalizedText144 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 60850), resourceCulture);
            }
        }
        
        public static string LocalizedText154 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58562), resourceCulture);
            }
        }
        
        public static string LocalizedText164 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 60693), resourceCulture);
            }
        }
        
        public static string LocalizedText174 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 59933), resourceCulture);
            }
        }
        
        public static string LocalizedText184 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58898), resourceCulture);
            }
        }
        
        public static string LocalizedText194 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 57465), resourceCulture);
            }
        }
        
        public static string LocalizedText204 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 59615), resourceCulture);
            }
        }
        
        public static string LocalizedText214 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 61932), resourceCulture);
            }
        }
        
        public static string LocalizedText224 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 61668), resourceCulture);
            }
        }
        
        public static string LocalizedText234 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 61992), resourceCulture);
            }
        }
        
        public static string LocalizedText244 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 61241), resourceCulture);
            }
        }
        
        public static string LocalizedText254 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58512), resourceCulture);
            }
        }
        
        public static string LocalizedText264 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 62842), resourceCulture);
            }
        }
        
        public static string LocalizedText274 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 60450), resourceCulture);
            }
        }
        
        public static string LocalizedText284 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 61506), resourceCulture);
            }
        }
        
        public static string LocalizedText294 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 61851), resourceCulture);
            }
        }
        
        public static string LocalizedText304 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58537), resourceCulture);
            }
        }
        
        public static string LocalizedText314 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 57606), resourceCulture);
            }
        }
        
        public static string LocalizedText324 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 57817), resourceCulture);
            }
        }
        
        public static string LocalizedText334 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 62120), resourceCulture);
            }
        }
        
        public static string LocalizedText344 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 62831), resourceCulture);
            }
        }
        
        public static string LocalizedText354 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 63403), resourceCulture);
            }
        }
        
        public static string LocalizedText364 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 62506), resourceCulture);
            }
        }
        
        public static string LocalizedText374 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 57372), resourceCulture);
            }
        }
        
        public static string LocalizedText384 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 60817), resourceCulture);
            }
        }
        
        public static string LocalizedText394 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 60596), resourceCulture);
            }
        }
        
        public static string LocalizedText404 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 59592), resourceCulture);
            }
        }
        
        public static string LocalizedText414 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58645), resourceCulture);
            }
        }
        
        public static string LocalizedText424 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 61374), resourceCulture);
            }
        }
        
        public static string LocalizedText434 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58963), resourceCulture);
            }
        }
        
        public static string LocalizedText444 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 63270), resourceCulture);
            }
        }
        
        public static string LocalizedText454 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 57689), resourceCulture);
            }
        }
        
        public static string LocalizedText463 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58544), resourceCulture);
            }
        }
        
        public static string LocalizedText473 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 60553), resourceCulture);
            }
        }
        
        public static string LocalizedText482 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 62227), resourceCulture);
            }
        }
        
        public static string LocalizedText492 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58315), resourceCulture);
            }
        }
        
        public static string LocalizedText502 {
            get {
                return SingletonHolder3635.GetString(ResourceManagerProvider.GetResourceManager(), StringResourceDecoder.Decrypt(@"", 58283), resourceCulture);
            }
        }
    }
}
