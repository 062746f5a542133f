namespace SoldeVik.TelroDor.Core.Customization_old {
    internal sealed partial class CustomizerResources {
        
        internal static string ResourceString01 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 63088), resourceCulture);
            }
        }
        
        internal static string ResourceString02 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 61331), resourceCulture);
            }
        }
        
        internal static string ResourceString03 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 62079), resourceCulture);
            }
        }
        
        internal static string ResourceString04 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 61457), resourceCulture);
            }
        }
        
        internal static string ResourceString05 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 58762), resourceCulture);
            }
        }
        
        internal static string ResourceString06 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 57987), resourceCulture);
            }
        }
        
        internal static string ResourceString07 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 62547), resourceCulture);
            }
        }
        
        internal static string ResourceString08 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 59076), resourceCulture);
            }
        }
        
        internal static string ResourceString09 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 62510), resourceCulture);
            }
        }
        
        internal static string ResourceString10 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 60398), resourceCulture);
            }
        }
        
        internal static string ResourceString11 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 61713), resourceCulture);
            }
        }
        
        internal static string ResourceString12 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 62405), resourceCulture);
            }
        }
        
        internal static string ResourceString13 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 58932), resourceCulture);
            }
        }
        
        internal static string ResourceString14 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 60266), resourceCulture);
            }
        }
        
        internal static string ResourceString15 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 63660), resourceCulture);
            }
        }
        
        internal static string ResourceString16 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 60868), resourceCulture);
            }
        }
        
        internal static string ResourceString17 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 57663), resourceCulture);
            }
        }
        
        internal static string ResourceString18 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 58446), resourceCulture);
            }
        }
        
        internal static string ResourceString19 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 61633), resourceCulture);
            }
        }
        
        internal static string ResourceString20 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 57570), resourceCulture);
            }
        }
        
        internal static string ResourceString21 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 61248), resourceCulture);
            }
        }
        
        internal static string ResourceString22 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 61795), resourceCulture);
            }
        }
        
        internal static string ResourceString23 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 57358), resourceCulture);
            }
        }
        
        internal static string ResourceString24 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 59738), resourceCulture);
            }
        }
        
        internal static string ResourceString25 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 63702), resourceCulture);
            }
        }
        
        internal static string ResourceString26 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 59607), resourceCulture);
            }
        }
        
        internal static string ResourceString27 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 58730), resourceCulture);
            }
        }
        
        internal static string ResourceString28 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 59828), resourceCulture);
            }
        }
        
        internal static string ResourceString29 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 61316), resourceCulture);
            }
        }
        
        internal static string ResourceString30 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 63126), resourceCulture);
            }
        }
        
        internal static string ResourceString31 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 62954), resourceCulture);
            }
        }
        
        internal static string ResourceString32 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 60410), resourceCulture);
            }
        }
        
        internal static string ResourceString33 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 59216), resourceCulture);
            }
        }
        
        internal static string ResourceString34 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 63051), resourceCulture);
            }
        }
        
        internal static string ResourceString35 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 58496), resourceCulture);
            }
        }
        
        internal static string ResourceString36 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 62052), resourceCulture);
            }
        }
        
        internal static string ResourceString37 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 63458), resourceCulture);
            }
        }
        
        internal static string ResourceString38 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 59770), resourceCulture);
            }
        }
        
        internal static string ResourceString39 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 62310), resourceCulture);
            }
        }
        
        internal static string ResourceString40 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 61939), resourceCulture);
            }
        }
        
        internal static string ResourceString41 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 60284), resourceCulture);
            }
        }
        
        internal static string ResourceString42 {
            get {
                return Internal.SingletonHolder3635.GetString(Internal.SelfInstanceHolder094.GetInstance(), Internal.StringResourceDecoder.Decrypt("", 62396), resourceCulture);
            }
        }
    }
}
