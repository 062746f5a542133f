namespace SoldeVik.TelroDor.Core.Customization_old {
    /// <summary>
    ///   Immutable strongly-typed resource class.
    /// </summary>
    internal sealed partial class CustomizerResources {
        
        
        internal static string LocalizedText01 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63417), resourceCulture);
            }
        }
        
        internal static string LocalizedText02 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57878), resourceCulture);
            }
        }
        
        internal static string LocalizedText03 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62687), resourceCulture);
            }
        }
        
        internal static string LocalizedText04 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61904), resourceCulture);
            }
        }
        
        internal static string LocalizedText05 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59615), resourceCulture);
            }
        }
        
        internal static string LocalizedText06 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60341), resourceCulture);
            }
        }
        
        internal static string LocalizedText07 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59705), resourceCulture);
            }
        }
        
        internal static string LocalizedText08 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62921), resourceCulture);
            }
        }
        
        internal static string LocalizedText09 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61683), resourceCulture);
            }
        }
        
        internal static string LocalizedText10 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63130), resourceCulture);
            }
        }
        
        internal static string LocalizedText11 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60859), resourceCulture);
            }
        }
        
        internal static string LocalizedText12 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58534), resourceCulture);
            }
        }
        
        internal static string LocalizedText13 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57817), resourceCulture);
            }
        }
        
        internal static string LocalizedText14 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60419), resourceCulture);
            }
        }
        
        internal static string LocalizedText15 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60826), resourceCulture);
            }
        }
        
        internal static string LocalizedText16 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60629), resourceCulture);
            }
        }
        
        internal static string LocalizedText17 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63579), resourceCulture);
            }
        }
        
        internal static string LocalizedText18 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58173), resourceCulture);
            }
        }
        
        internal static string LocalizedText19 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60375), resourceCulture);
            }
        }
        
        internal static string LocalizedText20 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63159), resourceCulture);
            }
        }
        
        internal static string LocalizedText21 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57994), resourceCulture);
            }
        }
        
        internal static string LocalizedText22 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58652), resourceCulture);
            }
        }
        
        internal static string LocalizedText23 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59522), resourceCulture);
            }
        }
        
        internal static string LocalizedText24 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61063), resourceCulture);
            }
        }
        
        internal static string LocalizedText25 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62694), resourceCulture);
            }
        }
        
        internal static string LocalizedText26 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63618), resourceCulture);
            }
        }
        
        internal static string LocalizedText27 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58221), resourceCulture);
            }
        }
        
        internal static string LocalizedText28 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62908), resourceCulture);
            }
        }
        
        internal static string LocalizedText29 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61210), resourceCulture);
            }
        }
        
        internal static string LocalizedText30 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57404), resourceCulture);
            }
        }
        
        internal static string LocalizedText31 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60108), resourceCulture);
            }
        }
        
        internal static string LocalizedText32 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62442), resourceCulture);
            }
        }
        
        internal static string LocalizedText33 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61808), resourceCulture);
            }
        }
        
        internal static string LocalizedText34 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62574), resourceCulture);
            }
        }
        
        internal static string LocalizedText35 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61513), resourceCulture);
            }
        }
        
        internal static string LocalizedText36 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60262), resourceCulture);
            }
        }
        
        internal static string LocalizedText37 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60626), resourceCulture);
            }
        }
        
        internal static string LocalizedText38 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63170), resourceCulture);
            }
        }
        
        internal static string LocalizedText39 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59254), resourceCulture);
            }
        }
        
        internal static string LocalizedText40 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58836), resourceCulture);
            }
        }
        
        internal static string LocalizedText41 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61539), resourceCulture);
            }
        }
        
        internal static string LocalizedText42 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60324), resourceCulture);
            }
        }
    }
}
