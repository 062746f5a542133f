namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        
        public static string ResourceText013 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63221), resourceCulture);
            }
        }
        
        public static string ResourceText023 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57916), resourceCulture);
            }
        }
        
        public static string ResourceText033 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59489), resourceCulture);
            }
        }
        
        public static string ResourceText043 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62255), resourceCulture);
            }
        }
        
        public static string ResourceText053 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63268), resourceCulture);
            }
        }
        
        public static string ResourceText063 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62193), resourceCulture);
            }
        }
        
        public static string ResourceText073 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59870), resourceCulture);
            }
        }
        
        public static string ResourceText083 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61825), resourceCulture);
            }
        }
        
        public static string ResourceText093 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59088), resourceCulture);
            }
        }
        
        public static string ResourceText103 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60735), resourceCulture);
            }
        }
        
        public static string ResourceText113 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60883), resourceCulture);
            }
        }
        
        public static string ResourceText123 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58696), resourceCulture);
            }
        }
        
        public static string ResourceText133 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59425), resourceCulture);
            }
        }
        
        public static string ResourceText143 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58608), resourceCulture);
            }
        }
        
        public static string ResourceText153 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63385), resourceCulture);
            }
        }
        
        public static string ResourceText163 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59062), resourceCulture);
            }
        }
        
        public static string ResourceText173 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62275), resourceCulture);
            }
        }
        
        public static string ResourceText183 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59035), resourceCulture);
            }
        }
        
        public static string ResourceText193 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59338), resourceCulture);
            }
        }
        
        public static string ResourceText203 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61020), resourceCulture);
            }
        }
        
        public static string ResourceText213 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60805), resourceCulture);
            }
        }
        
        public static string ResourceText223 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59160), resourceCulture);
            }
        }
        
        public static string ResourceText233 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59612), resourceCulture);
            }
        }
        
        public static string ResourceText243 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62121), resourceCulture);
            }
        }
        
        public static string ResourceText253 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60575), resourceCulture);
            }
        }
        
        public static string ResourceText263 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58923), resourceCulture);
            }
        }
        
        public static string ResourceText273 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59591), resourceCulture);
            }
        }
        
        public static string ResourceText283 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58822), resourceCulture);
            }
        }
        
        public static string ResourceText293 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62539), resourceCulture);
            }
        }
        
        public static string ResourceText303 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59005), resourceCulture);
            }
        }
        
        public static string ResourceText313 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60762), resourceCulture);
            }
        }
        
        public static string ResourceText323 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60509), resourceCulture);
            }
        }
        
        public static string ResourceText333 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58346), resourceCulture);
            }
        }
        
        public static string ResourceText343 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60190), resourceCulture);
            }
        }
        
        public static string ResourceText353 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59864), resourceCulture);
            }
        }
        
        public static string ResourceText363 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58142), resourceCulture);
            }
        }
        
        public static string ResourceText373 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58821), resourceCulture);
            }
        }
        
        public static string ResourceText383 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62919), resourceCulture);
            }
        }
        
        public static string ResourceText393 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63582), resourceCulture);
            }
        }
        
        public static string ResourceText403 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63069), resourceCulture);
            }
        }
        
        public static string ResourceText413 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58581), resourceCulture);
            }
        }
        
        public static string ResourceText422 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61087), resourceCulture);
            }
        }
        
        public static string ResourceText43 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61876), resourceCulture);
            }
        }
        
        public static string ResourceText44 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60138), resourceCulture);
            }
        }
        
        public static string ResourceText45 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61784), resourceCulture);
            }
        }
        
        public static string ResourceText46 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60342), resourceCulture);
            }
        }
        
        public static string ResourceText47 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63064), resourceCulture);
            }
        }
    }
}
