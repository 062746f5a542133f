namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {
        
        public static string LocalizedText0110 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58317), cabp);
            }
        }
        
        public static string LocalizedText0210 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 57644), cabp);
            }
        }
        
        public static string LocalizedText0310 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58353), cabp);
            }
        }
        
        public static string LocalizedText0410 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62230), cabp);
            }
        }
        
        public static string LocalizedText0510 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58248), cabp);
            }
        }
        
        public static string LocalizedText0610 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62168), cabp);
            }
        }
        
        public static string LocalizedText0710 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58065), cabp);
            }
        }
        
        public static string LocalizedText0810 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 60979), cabp);
            }
        }
        
        public static string LocalizedText0910 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 60377), cabp);
            }
        }
        
        public static string LocalizedText1010 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62408), cabp);
            }
        }
        
        public static string LocalizedText1110 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62544), cabp);
            }
        }
        
        public static string LocalizedText1210 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 60841), cabp);
            }
        }
        
        public static string LocalizedText1310 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 63641), cabp);
            }
        }
        
        public static string LocalizedText1410 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61514), cabp);
            }
        }
        
        public static string LocalizedText159 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59175), cabp);
            }
        }
        
        public static string LocalizedText1610 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61258), cabp);
            }
        }
        
        public static string LocalizedText1710 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62553), cabp);
            }
        }
        
        public static string LocalizedText1810 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58370), cabp);
            }
        }
        
        public static string LocalizedText1910 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58417), cabp);
            }
        }
        
        public static string LocalizedText2010 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58418), cabp);
            }
        }
        
        public static string LocalizedText2110 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59573), cabp);
            }
        }
        
        public static string LocalizedText2210 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61994), cabp);
            }
        }
        
        public static string LocalizedText2310 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61174), cabp);
            }
        }
        
        public static string LocalizedText2410 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59880), cabp);
            }
        }
        
        public static string LocalizedText2510 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61656), cabp);
            }
        }
        
        public static string LocalizedText2610 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 60121), cabp);
            }
        }
        
        public static string LocalizedText2710 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 57666), cabp);
            }
        }
        
        public static string LocalizedText2810 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 63050), cabp);
            }
        }
        
        public static string LocalizedText2910 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59967), cabp);
            }
        }
        
        public static string LocalizedText3010 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59316), cabp);
            }
        }
        
        public static string LocalizedText3110 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 61968), cabp);
            }
        }
        
        public static string LocalizedText3210 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 63358), cabp);
            }
        }
        
        public static string LocalizedText3310 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62035), cabp);
            }
        }
        
        public static string LocalizedText3410 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 57918), cabp);
            }
        }
        
        public static string LocalizedText3510 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 62397), cabp);
            }
        }
        
        public static string LocalizedText3610 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58999), cabp);
            }
        }
        
        public static string LocalizedText3710 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58833), cabp);
            }
        }
        
        public static string LocalizedText3810 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58871), cabp);
            }
        }
        
        public static string LocalizedText3910 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 57772), cabp);
            }
        }
        
        public static string LocalizedText4010 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 57949), cabp);
            }
        }
        
        public static string LocalizedText419 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 59491), cabp);
            }
        }
        
        public static string LocalizedText428 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58688), cabp);
            }
        }
        
        public static string LocalizedText437 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 63032), cabp);
            }
        }
        
        public static string LocalizedText446 {
            get {
                return TelroDor.Internal.SingletonHolder3635.GetString(TelroDor.Internal.ResourceSource.GetManager(), TelroDor.Internal.StringResourceDecoder.Decrypt("", 58236), cabp);
            }
        }
    }
}
