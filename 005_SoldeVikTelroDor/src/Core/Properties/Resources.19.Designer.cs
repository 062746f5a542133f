namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        
        public static string ResourceText013 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63221), cabp);
            }
        }
        
        public static string ResourceText023 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57916), cabp);
            }
        }
        
        public static string ResourceText033 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59489), cabp);
            }
        }
        
        public static string ResourceText043 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62255), cabp);
            }
        }
        
        public static string ResourceText053 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63268), cabp);
            }
        }
        
        public static string ResourceText063 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62193), cabp);
            }
        }
        
        public static string ResourceText073 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59870), cabp);
            }
        }
        
        public static string ResourceText083 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61825), cabp);
            }
        }
        
        public static string ResourceText093 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59088), cabp);
            }
        }
        
        public static string ResourceText103 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60735), cabp);
            }
        }
        
        public static string ResourceText113 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60883), cabp);
            }
        }
        
        public static string ResourceText123 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58696), cabp);
            }
        }
        
        public static string ResourceText133 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59425), cabp);
            }
        }
        
        public static string ResourceText143 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58608), cabp);
            }
        }
        
        public static string ResourceText153 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63385), cabp);
            }
        }
        
        public static string ResourceText163 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59062), cabp);
            }
        }
        
        public static string ResourceText173 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62275), cabp);
            }
        }
        
        public static string ResourceText183 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59035), cabp);
            }
        }
        
        public static string ResourceText193 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59338), cabp);
            }
        }
        
        public static string ResourceText203 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61020), cabp);
            }
        }
        
        public static string ResourceText213 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60805), cabp);
            }
        }
        
        public static string ResourceText223 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59160), cabp);
            }
        }
        
        public static string ResourceText233 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59612), cabp);
            }
        }
        
        public static string ResourceText243 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62121), cabp);
            }
        }
        
        public static string ResourceText253 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60575), cabp);
            }
        }
        
        public static string ResourceText263 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58923), cabp);
            }
        }
        
        public static string ResourceText273 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59591), cabp);
            }
        }
        
        public static string ResourceText283 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58822), cabp);
            }
        }
        
        public static string ResourceText293 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62539), cabp);
            }
        }
        
        public static string ResourceText303 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59005), cabp);
            }
        }
        
        public static string ResourceText313 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60762), cabp);
            }
        }
        
        public static string ResourceText323 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60509), cabp);
            }
        }
        
        public static string ResourceText333 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58346), cabp);
            }
        }
        
        public static string ResourceText343 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60190), cabp);
            }
        }
        
        public static string ResourceText353 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59864), cabp);
            }
        }
        
        public static string ResourceText363 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58142), cabp);
            }
        }
        
        public static string ResourceText373 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58821), cabp);
            }
        }
        
        public static string ResourceText383 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62919), cabp);
            }
        }
        
        public static string ResourceText393 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63582), cabp);
            }
        }
        
        public static string ResourceText403 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63069), cabp);
            }
        }
        
        public static string ResourceText413 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58581), cabp);
            }
        }
        
        public static string ResourceText422 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61087), cabp);
            }
        }
        
        public static string ResourceText43 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61876), cabp);
            }
        }
        
        public static string ResourceText44 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60138), cabp);
            }
        }
        
        public static string ResourceText45 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61784), cabp);
            }
        }
        
        public static string ResourceText46 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60342), cabp);
            }
        }
        
        public static string ResourceText47 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63064), cabp);
            }
        }
    }
}
