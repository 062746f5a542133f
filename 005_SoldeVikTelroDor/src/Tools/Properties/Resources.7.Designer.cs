namespace SoldeVik.TelroDor.Tools.Properties {
    internal sealed partial class Resources {

        public static string ResourceString012 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60389), resourceCulture);
            }
        }
        
        public static string ResourceString022 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 59651), resourceCulture);
            }
        }
        
        public static string ResourceString032 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60828), resourceCulture);
            }
        }
        
        public static string ResourceString042 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62590), resourceCulture);
            }
        }
        
        public static string ResourceString052 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63517), resourceCulture);
            }
        }
        
        public static string ResourceString062 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 57909), resourceCulture);
            }
        }
        
        public static string ResourceString072 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63226), resourceCulture);
            }
        }
        
        public static string ResourceString082 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62318), resourceCulture);
            }
        }
        
        public static string ResourceString092 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60086), resourceCulture);
            }
        }
        
        public static string ResourceString102 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60259), resourceCulture);
            }
        }
        
        public static string ResourceString112 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61245), resourceCulture);
            }
        }
        
        public static string ResourceString122 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60486), resourceCulture);
            }
        }
        
        public static string ResourceString132 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61543), resourceCulture);
            }
        }
        
        public static string ResourceString142 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61424), resourceCulture);
            }
        }
        
        public static string ResourceString152 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 59442), resourceCulture);
            }
        }
        
        public static string ResourceString162 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 59641), resourceCulture);
            }
        }
        
        public static string ResourceString172 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 57606), resourceCulture);
            }
        }
        
        public static string ResourceString182 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62051), resourceCulture);
            }
        }
        
        public static string ResourceString192 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60118), resourceCulture);
            }
        }
        
        public static string ResourceString202 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 58810), resourceCulture);
            }
        }
        
        public static string ResourceString212 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 57690), resourceCulture);
            }
        }
        
        public static string ResourceString222 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 57810), resourceCulture);
            }
        }
        
        public static string ResourceString232 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60601), resourceCulture);
            }
        }
        
        public static string ResourceString242 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61235), resourceCulture);
            }
        }
        
        public static string ResourceString252 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61598), resourceCulture);
            }
        }
        
        public static string ResourceString262 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61193), resourceCulture);
            }
        }
        
        public static string ResourceString272 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60493), resourceCulture);
            }
        }
        
        public static string ResourceString282 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 57385), resourceCulture);
            }
        }
        
        public static string ResourceString292 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63309), resourceCulture);
            }
        }
        
        public static string ResourceString302 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62525), resourceCulture);
            }
        }
        
        public static string ResourceString312 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61966), resourceCulture);
            }
        }
        
        public static string ResourceString322 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 59740), resourceCulture);
            }
        }
        
        public static string ResourceString332 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 58154), resourceCulture);
            }
        }
        
        public static string ResourceString342 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 57586), resourceCulture);
            }
        }
        
        public static string ResourceString352 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60937), resourceCulture);
            }
        }
        
        public static string ResourceString362 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62227), resourceCulture);
            }
        }
        
        public static string ResourceString372 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62898), resourceCulture);
            }
        }
        
        public static string ResourceString382 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 58125), resourceCulture);
            }
        }
        
        public static string ResourceString392 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63117), resourceCulture);
            }
        }
        
        public static string ResourceString402 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61519), resourceCulture);
            }
        }
        
        public static string ResourceString412 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60139), resourceCulture);
            }
        }
        
        public static string ResourceString422 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61777), resourceCulture);
            }
        }
        
        public static string ResourceString432 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62871), resourceCulture);
            }
        }
        
        public static string ResourceString44 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62907), resourceCulture);
            }
        }
        
        public static string ResourceString45 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.ResourceManagerProvider3.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60925), resourceCulture);
            }
        }
    }
}
