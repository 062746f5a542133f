/*
 * Exposes read-only static string properties on CustomizerResources, and each one is worked out
 * again on every read because the getters store nothing themselves. Every getter takes the same
 * path. It fetches an object from SelfInstanceHolder094.GetInstance and calls
 * StringResourceDecoder.Decrypt with an empty first argument and an integer of its own. It then
 * passes both results, with the class's resourceCulture value, to SingletonHolder3635.GetString
 * and returns that result. The only state the properties share is resourceCulture, so they can be
 * read in any order, and a change to resourceCulture shows up on the next read of any of them.
 */
namespace SoldeVik.TelroDor.Core.Customization_old {
    internal sealed partial class CustomizerResources {
        
        /// <summary>
        /// Each read runs the full chain of GetInstance, then Decrypt, then GetString. There is no
        /// try or catch, so the cost of those calls, and any exception they throw, comes back on
        /// every access and goes straight to the caller.
        /// </summary>
        internal static string LocalizedText014 {
            get {
                // C# evaluates arguments left to right, so GetInstance runs before Decrypt, and
                // resourceCulture is read only after both have returned. If either of those calls
                // throws, GetString is never invoked.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63286), resourceCulture);
            }
        }
        
        /// <summary>
        /// Built the same way as LocalizedText014, and only the integer given to Decrypt differs. A
        /// new property of this kind would copy the same getter body with its own integer.
        /// </summary>
        internal static string LocalizedText024 {
            get {
                // The global:: prefix makes SingletonHolder3635 and SelfInstanceHolder094 resolve
                // from the root namespace, so a nested namespace or type called SoldeVik cannot
                // shadow them. StringResourceDecoder has no prefix and resolves through the normal
                // search of the enclosing namespaces.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60106), resourceCulture);
            }
        }
        
        internal static string LocalizedText034 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61922), resourceCulture);
            }
        }
        
        internal static string LocalizedText044 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60923), resourceCulture);
            }
        }
        
        internal static string LocalizedText054 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61389), resourceCulture);
            }
        }
        
        internal static string LocalizedText064 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60582), resourceCulture);
            }
        }
        
        internal static string LocalizedText074 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57683), resourceCulture);
            }
        }
        
        internal static string LocalizedText084 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62537), resourceCulture);
            }
        }
        
        internal static string LocalizedText094 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61631), resourceCulture);
            }
        }
        
        internal static string LocalizedText104 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57518), resourceCulture);
            }
        }
        
        internal static string LocalizedText114 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58294), resourceCulture);
            }
        }
        
        internal static string LocalizedText124 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59986), resourceCulture);
            }
        }
        
        internal static string LocalizedText134 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58206), resourceCulture);
            }
        }
        
        internal static string LocalizedText144 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58817), resourceCulture);
            }
        }
        
        internal static string LocalizedText154 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58072), resourceCulture);
            }
        }
        
        internal static string LocalizedText164 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58145), resourceCulture);
            }
        }
        
        internal static string LocalizedText174 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59705), resourceCulture);
            }
        }
        
        internal static string LocalizedText184 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62951), resourceCulture);
            }
        }
        
        internal static string LocalizedText194 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61391), resourceCulture);
            }
        }
        
        internal static string LocalizedText204 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61647), resourceCulture);
            }
        }
        
        internal static string LocalizedText214 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63485), resourceCulture);
            }
        }
        
        internal static string LocalizedText224 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58271), resourceCulture);
            }
        }
        
        internal static string LocalizedText234 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60601), resourceCulture);
            }
        }
        
        internal static string LocalizedText244 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60510), resourceCulture);
            }
        }
        
        internal static string LocalizedText254 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62772), resourceCulture);
            }
        }
        
        internal static string LocalizedText264 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61894), resourceCulture);
            }
        }
        
        internal static string LocalizedText274 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62143), resourceCulture);
            }
        }
        
        internal static string LocalizedText284 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63723), resourceCulture);
            }
        }
        
        internal static string LocalizedText294 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57866), resourceCulture);
            }
        }
        
        internal static string LocalizedText304 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62351), resourceCulture);
            }
        }
        
        internal static string LocalizedText314 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59959), resourceCulture);
            }
        }
        
        internal static string LocalizedText324 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63612), resourceCulture);
            }
        }
        
        internal static string LocalizedText334 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61598), resourceCulture);
            }
        }
        
        internal static string LocalizedText344 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62200), resourceCulture);
            }
        }
        
        internal static string LocalizedText354 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61688), resourceCulture);
            }
        }
        
        internal static string LocalizedText364 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62189), resourceCulture);
            }
        }
        
        internal static string LocalizedText374 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60202), resourceCulture);
            }
        }
        
        internal static string LocalizedText384 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63390), resourceCulture);
            }
        }
        
        internal static string LocalizedText394 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57831), resourceCulture);
            }
        }
        
        internal static string LocalizedText404 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63137), resourceCulture);
            }
        }
        
        /// <summary>
        /// The names from here on end in 3 or 2 rather than 4, but the getter body is unchanged.
        /// Nothing in these getters depends on the property name.
        /// </summary>
        internal static string LocalizedText413 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58384), resourceCulture);
            }
        }
        
        internal static string LocalizedText423 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61864), resourceCulture);
            }
        }
        
        internal static string LocalizedText432 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63170), resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, this returns the GetString result directly with no check or
        /// fallback, so a null or empty value from that call would reach the caller unchanged.
        /// </summary>
        internal static string LocalizedText442 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62730), resourceCulture);
            }
        }
    }
}
