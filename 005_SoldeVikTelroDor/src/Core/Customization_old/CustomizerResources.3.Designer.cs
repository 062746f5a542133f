namespace SoldeVik.TelroDor.Core.Customization_old {
    internal sealed partial class CustomizerResources {

        #region Localized resource definitions
        internal static string LocalizedText012 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63478), resourceCulture);
            }
        }
        
        internal static string LocalizedText022 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59033), resourceCulture);
            }
        }
        
        internal static string LocalizedText032 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57610), resourceCulture);
            }
        }
        
        internal static string LocalizedText042 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57399), resourceCulture);
            }
        }
        
        internal static string LocalizedText052 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59455), resourceCulture);
            }
        }
        
        internal static string LocalizedText062 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63114), resourceCulture);
            }
        }
        
        internal static string LocalizedText072 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58412), resourceCulture);
            }
        }
        
        internal static string LocalizedText082 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58660), resourceCulture);
            }
        }
        
        internal static string LocalizedText092 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61774), resourceCulture);
            }
        }
        
        internal static string LocalizedText102 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62231), resourceCulture);
            }
        }
        
        internal static string LocalizedText112 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63610), resourceCulture);
            }
        }
        
        internal static string LocalizedText122 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57367), resourceCulture);
            }
        }
        
        internal static string LocalizedText132 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58737), resourceCulture);
            }
        }
        
        internal static string LocalizedText142 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60500), resourceCulture);
            }
        }
        
        internal static string LocalizedText152 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57656), resourceCulture);
            }
        }
        
        internal static string LocalizedText162 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61520), resourceCulture);
            }
        }
        
        internal static string LocalizedText172 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60190), resourceCulture);
            }
        }
        
        internal static string LocalizedText182 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62991), resourceCulture);
            }
        }
        
        internal static string LocalizedText192 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61688), resourceCulture);
            }
        }
        
        internal static string LocalizedText202 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61413), resourceCulture);
            }
        }
        
        internal static string LocalizedText212 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60289), resourceCulture);
            }
        }
        
        internal static string LocalizedText222 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59328), resourceCulture);
            }
        }
        
        internal static string LocalizedText232 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62410), resourceCulture);
            }
        }
        
        internal static string LocalizedText242 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61161), resourceCulture);
            }
        }
        
        internal static string LocalizedText252 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61629), resourceCulture);
            }
        }
        
        internal static string LocalizedText262 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59624), resourceCulture);
            }
        }
        
        internal static string LocalizedText272 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62891), resourceCulture);
            }
        }
        
        internal static string LocalizedText282 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60935), resourceCulture);
            }
        }
        
        internal static string LocalizedText292 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57660), resourceCulture);
            }
        }
        
        internal static string LocalizedText302 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58102), resourceCulture);
            }
        }
        
        internal static string LocalizedText312 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62363), resourceCulture);
            }
        }
        
        internal static string LocalizedText322 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63031), resourceCulture);
            }
        }
        
        internal static string LocalizedText332 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60836), resourceCulture);
            }
        }
        
        internal static string LocalizedText342 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58538), resourceCulture);
            }
        }
        
        internal static string LocalizedText352 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62541), resourceCulture);
            }
        }
        
        internal static string LocalizedText362 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59285), resourceCulture);
            }
        }
        
        internal static string LocalizedText372 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63063), resourceCulture);
            }
        }
        
        internal static string LocalizedText382 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59705), resourceCulture);
            }
        }
        
        internal static string LocalizedText392 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57851), resourceCulture);
            }
        }
        
        internal static string LocalizedText402 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61368), resourceCulture);
            }
        }
        #endregion
    }
}
