namespace SoldeVik.TelroDor.Properties {
    internal sealed partial class EnumRes {
        
        public static string LocalizedText013 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgf", 57645), resourceCulture);
            }
        }
        
        public static string LocalizedText023 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgg", 61536), resourceCulture);
            }
        }
        
        public static string LocalizedText033 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgh", 60186), resourceCulture);
            }
        }
        
        public static string LocalizedText043 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgi", 58160), resourceCulture);
            }
        }
        
        public static string LocalizedText053 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgj", 59421), resourceCulture);
            }
        }
        
        public static string LocalizedText063 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62258), resourceCulture);
            }
        }
        
        public static string LocalizedText073 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgl", 57595), resourceCulture);
            }
        }
        
        public static string LocalizedText083 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgm", 58162), resourceCulture);
            }
        }
        
        public static string LocalizedText093 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgn", 59082), resourceCulture);
            }
        }
        
        public static string LocalizedText103 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgo", 60626), resourceCulture);
            }
        }
        
        public static string LocalizedText113 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgp", 58606), resourceCulture);
            }
        }
        
        public static string LocalizedText123 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgq", 60401), resourceCulture);
            }
        }
        
        public static string LocalizedText133 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgr", 59764), resourceCulture);
            }
        }
        
        public static string LocalizedText143 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgs", 58587), resourceCulture);
            }
        }
        
        public static string LocalizedText153 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgt", 63247), resourceCulture);
            }
        }
        
        public static string LocalizedText163 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgu", 62082), resourceCulture);
            }
        }
        
        public static string LocalizedText173 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgv", 61122), resourceCulture);
            }
        }
        
        public static string LocalizedText183 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgw", 62800), resourceCulture);
            }
        }
        
        public static string LocalizedText193 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgx", 63426), resourceCulture);
            }
        }
        
        public static string LocalizedText203 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgy", 61302), resourceCulture);
            }
        }
        
        public static string LocalizedText213 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftgz", 57728), resourceCulture);
            }
        }
        
        public static string LocalizedText223 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftha", 60641), resourceCulture);
            }
        }
        
        public static string LocalizedText233 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthb", 63246), resourceCulture);
            }
        }
        
        public static string LocalizedText243 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthc", 57481), resourceCulture);
            }
        }
        
        public static string LocalizedText253 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthd", 59993), resourceCulture);
            }
        }
        
        public static string LocalizedText263 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthe", 61387), resourceCulture);
            }
        }
        
        public static string LocalizedText273 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthf", 60612), resourceCulture);
            }
        }
        
        public static string LocalizedText283 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthg", 59403), resourceCulture);
            }
        }
        
        public static string LocalizedText293 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthh", 60861), resourceCulture);
            }
        }
        
        public static string LocalizedText303 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthi", 61491), resourceCulture);
            }
        }
        
        public static string LocalizedText313 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthj", 61963), resourceCulture);
            }
        }
        
        public static string LocalizedText323 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthk", 62444), resourceCulture);
            }
        }
        
        public static string LocalizedText333 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthl", 61798), resourceCulture);
            }
        }
        
        public static string LocalizedText343 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthm", 59094), resourceCulture);
            }
        }
        
        public static string LocalizedText353 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58347), resourceCulture);
            }
        }
        
        public static string LocalizedText363 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftho", 59562), resourceCulture);
            }
        }
        
        public static string LocalizedText373 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthp", 58439), resourceCulture);
            }
        }
        
        public static string LocalizedText383 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthq", 58004), resourceCulture);
            }
        }
        
        public static string LocalizedText393 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthr", 57603), resourceCulture);
            }
        }
        
        public static string LocalizedText403 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fths", 62924), resourceCulture);
            }
        }
        
        public static string LocalizedText413 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftht", 58933), resourceCulture);
            }
        }
        
        public static string LocalizedText423 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthu", 62784), resourceCulture);
            }
        }
        
        public static string LocalizedText433 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthv", 62239), resourceCulture);
            }
        }
        
        public static string LocalizedText443 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthw", 57573), resourceCulture);
            }
        }
        
        public static string LocalizedText453 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthx", 60348), resourceCulture);
            }
        }
        
        public static string LocalizedText463 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthy", 61026), resourceCulture);
            }
        }
        
        public static string LocalizedText473 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("fthz", 61241), resourceCulture);
            }
        }
        
        public static string LocalizedText483 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftia", 61975), resourceCulture);
            }
        }
        
        public static string LocalizedText493 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftib", 62562), resourceCulture);
            }
        }
        
        public static string LocalizedText502 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftic", 62152), resourceCulture);
            }
        }
        
        public static string LocalizedText512 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ftid", 58979), resourceCulture);
            }
        }
    }
}
