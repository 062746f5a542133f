namespace SoldeVik.TelroDor.Core.Customization_old {
    internal sealed partial class CustomizerResources {

        internal static string ResourceText012 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57839), resourceCulture);
            }
        }
        
        internal static string ResourceText022 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63033), resourceCulture);
            }
        }

        internal static string ResourceText032 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58171), resourceCulture);
            }
        }

        internal static string ResourceText042 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57368), resourceCulture);
            }
        }

        internal static string ResourceText052 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59896), resourceCulture);
            }
        }

        internal static string ResourceText062 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58082), resourceCulture);
            }
        }

        internal static string ResourceText072 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61378), resourceCulture);
            }
        }

        internal static string ResourceText082 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61222), resourceCulture);
            }
        }

        internal static string ResourceText092 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60142), resourceCulture);
            }
        }

        internal static string ResourceText102 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62023), resourceCulture);
            }
        }

        internal static string ResourceText112 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58191), resourceCulture);
            }
        }

        internal static string ResourceText122 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58722), resourceCulture);
            }
        }

        internal static string ResourceText132 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63611), resourceCulture);
            }
        }

        internal static string ResourceText142 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63545), resourceCulture);
            }
        }

        internal static string ResourceText152 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62324), resourceCulture);
            }
        }

        internal static string ResourceText162 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57682), resourceCulture);
            }
        }

        internal static string ResourceText172 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61507), resourceCulture);
            }
        }

        internal static string ResourceText182 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58569), resourceCulture);
            }
        }

        internal static string ResourceText192 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60948), resourceCulture);
            }
        }

        internal static string ResourceText202 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58433), resourceCulture);
            }
        }

        internal static string ResourceText212 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63729), resourceCulture);
            }
        }

        internal static string ResourceText222 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60274), resourceCulture);
            }
        }

        internal static string ResourceText232 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59177), resourceCulture);
            }
        }

        internal static string ResourceText242 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58091), resourceCulture);
            }
        }

        internal static string ResourceText252 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62793), resourceCulture);
            }
        }

        internal static string ResourceText262 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59601), resourceCulture);
            }
        }

        internal static string ResourceText272 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57896), resourceCulture);
            }
        }

        internal static string ResourceText282 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63719), resourceCulture);
            }
        }

        internal static string ResourceText292 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57648), resourceCulture);
            }
        }

        internal static string ResourceText302 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61247), resourceCulture);
            }
        }

        internal static string ResourceText312 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58378), resourceCulture);
            }
        }

        internal static string ResourceText322 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62427), resourceCulture);
            }
        }

        internal static string ResourceText332 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57729), resourceCulture);
            }
        }

        internal static string ResourceText342 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60680), resourceCulture);
            }
        }

        internal static string ResourceText352 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62665), resourceCulture);
            }
        }

        internal static string ResourceText362 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62971), resourceCulture);
            }
        }

        internal static string ResourceText372 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63173), resourceCulture);
            }
        }

        internal static string ResourceText382 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57665), resourceCulture);
            }
        }

        internal static string ResourceText392 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59895), resourceCulture);
            }
        }

        internal static string ResourceText402 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59004), resourceCulture);
            }
        }

        internal static string ResourceText412 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63015), resourceCulture);
            }
        }
    }
}
