namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        
        public static string LocalizedText013 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62158), resourceCulture);
            }
        }
        
        public static string LocalizedText023 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57825), resourceCulture);
            }
        }
        
        public static string LocalizedText033 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59634), resourceCulture);
            }
        }
        
        public static string LocalizedText043 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63694), resourceCulture);
            }
        }
        
        public static string LocalizedText053 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57376), resourceCulture);
            }
        }
        
        public static string LocalizedText063 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61177), resourceCulture);
            }
        }
        
        public static string LocalizedText073 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59198), resourceCulture);
            }
        }
        
        public static string LocalizedText083 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58166), resourceCulture);
            }
        }
        
        public static string LocalizedText093 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59037), resourceCulture);
            }
        }
        
        public static string LocalizedText103 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59289), resourceCulture);
            }
        }
        
        public static string LocalizedText113 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63058), resourceCulture);
            }
        }
        
        public static string LocalizedText123 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63155), resourceCulture);
            }
        }
        
        public static string LocalizedText133 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57901), resourceCulture);
            }
        }
        
        public static string LocalizedText143 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62376), resourceCulture);
            }
        }
        
        public static string LocalizedText153 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59370), resourceCulture);
            }
        }
        
        public static string LocalizedText163 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58041), resourceCulture);
            }
        }
        
        public static string LocalizedText173 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61287), resourceCulture);
            }
        }
        
        public static string LocalizedText183 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63713), resourceCulture);
            }
        }
        
        public static string LocalizedText193 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62849), resourceCulture);
            }
        }
        
        public static string LocalizedText203 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57592), resourceCulture);
            }
        }
        
        public static string LocalizedText213 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59370), resourceCulture);
            }
        }
        
        public static string LocalizedText223 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57529), resourceCulture);
            }
        }
        
        public static string LocalizedText233 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59544), resourceCulture);
            }
        }
        
        public static string LocalizedText243 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62365), resourceCulture);
            }
        }
        
        public static string LocalizedText253 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58448), resourceCulture);
            }
        }
        
        public static string LocalizedText263 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58148), resourceCulture);
            }
        }
        
        public static string LocalizedText273 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58987), resourceCulture);
            }
        }
        
        public static string LocalizedText283 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62384), resourceCulture);
            }
        }
        
        public static string LocalizedText293 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58645), resourceCulture);
            }
        }
        
        public static string LocalizedText303 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61244), resourceCulture);
            }
        }
        
        public static string LocalizedText313 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63348), resourceCulture);
            }
        }
        
        public static string LocalizedText323 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63047), resourceCulture);
            }
        }
        
        public static string LocalizedText333 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61948), resourceCulture);
            }
        }
        
        public static string LocalizedText343 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58049), resourceCulture);
            }
        }
        
        public static string LocalizedText353 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63176), resourceCulture);
            }
        }
        
        public static string LocalizedText363 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60064), resourceCulture);
            }
        }
        
        public static string LocalizedText373 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61577), resourceCulture);
            }
        }
        
        public static string LocalizedText383 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60487), resourceCulture);
            }
        }
        
        public static string LocalizedText393 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62300), resourceCulture);
            }
        }
        
        public static string LocalizedText403 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57786), resourceCulture);
            }
        }
    }
}
