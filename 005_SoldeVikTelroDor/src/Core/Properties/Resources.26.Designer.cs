namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        
        public static string LocalizedText0110 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58317), resourceCulture);
            }
        }
        
        public static string LocalizedText0210 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 57644), resourceCulture);
            }
        }
        
        public static string LocalizedText0310 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58353), resourceCulture);
            }
        }
        
        public static string LocalizedText0410 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62230), resourceCulture);
            }
        }
        
        public static string LocalizedText0510 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58248), resourceCulture);
            }
        }
        
        public static string LocalizedText0610 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62168), resourceCulture);
            }
        }
        
        public static string LocalizedText0710 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58065), resourceCulture);
            }
        }
        
        public static string LocalizedText0810 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 60979), resourceCulture);
            }
        }
        
        public static string LocalizedText0910 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 60377), resourceCulture);
            }
        }
        
        public static string LocalizedText1010 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62408), resourceCulture);
            }
        }
        
        public static string LocalizedText1110 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62544), resourceCulture);
            }
        }
        
        public static string LocalizedText1210 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 60841), resourceCulture);
            }
        }
        
        public static string LocalizedText1310 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 63641), resourceCulture);
            }
        }
        
        public static string LocalizedText1410 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61514), resourceCulture);
            }
        }
        
        public static string LocalizedText159 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59175), resourceCulture);
            }
        }
        
        public static string LocalizedText1610 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61258), resourceCulture);
            }
        }
        
        public static string LocalizedText1710 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62553), resourceCulture);
            }
        }
        
        public static string LocalizedText1810 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58370), resourceCulture);
            }
        }
        
        public static string LocalizedText1910 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58417), resourceCulture);
            }
        }
        
        public static string LocalizedText2010 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58418), resourceCulture);
            }
        }
        
        public static string LocalizedText2110 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59573), resourceCulture);
            }
        }
        
        public static string LocalizedText2210 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61994), resourceCulture);
            }
        }
        
        public static string LocalizedText2310 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61174), resourceCulture);
            }
        }
        
        public static string LocalizedText2410 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59880), resourceCulture);
            }
        }
        
        public static string LocalizedText2510 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61656), resourceCulture);
            }
        }
        
        public static string LocalizedText2610 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 60121), resourceCulture);
            }
        }
        
        public static string LocalizedText2710 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 57666), resourceCulture);
            }
        }
        
        public static string LocalizedText2810 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 63050), resourceCulture);
            }
        }
        
        public static string LocalizedText2910 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59967), resourceCulture);
            }
        }
        
        public static string LocalizedText3010 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59316), resourceCulture);
            }
        }
        
        public static string LocalizedText3110 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61968), resourceCulture);
            }
        }
        
        public static string LocalizedText3210 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 63358), resourceCulture);
            }
        }
        
        public static string LocalizedText3310 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62035), resourceCulture);
            }
        }
        
        public static string LocalizedText3410 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 57918), resourceCulture);
            }
        }
        
        public static string LocalizedText3510 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62397), resourceCulture);
            }
        }
        
        public static string LocalizedText3610 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58999), resourceCulture);
            }
        }
        
        public static string LocalizedText3710 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58833), resourceCulture);
            }
        }
        
        public static string LocalizedText3810 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58871), resourceCulture);
            }
        }
        
        public static string LocalizedText3910 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 57772), resourceCulture);
            }
        }
        
        public static string LocalizedText4010 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 57949), resourceCulture);
            }
        }
        
        public static string LocalizedText419 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59491), resourceCulture);
            }
        }
        
        public static string LocalizedText428 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58688), resourceCulture);
            }
        }
        
        public static string LocalizedText437 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 63032), resourceCulture);
            }
        }
        
        public static string LocalizedText446 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58236), resourceCulture);
            }
        }
    }
}
