/*
 * Exposes localized strings and one binary blob as static read-only properties, each looked up on
 * demand rather than stored. Every getter builds one call with three arguments, evaluated left to
 * right as C# requires: the resource manager returned by
 * ResourceManagerProvider3.GetResourceManager(), a key returned by StringResourceDecoder.Decrypt
 * for that property's integer, and the current value of Resources.resourceCulture. String
 * properties hand these to SingletonHolder3635.GetString, while LocalizedData hands them to
 * StaticInstanceHolder048.GetObject and casts the result. No getter keeps a result, so each read
 * repeats the whole lookup, and nothing here needs to be called first.
 */
namespace SoldeVik.TelroDor.Tools.Properties {
    internal sealed partial class Resources {

        /// <summary>
        /// Sets the pattern every string property below follows: only the integer passed to Decrypt
        /// differs between them, and the empty first argument is the same everywhere. Because each
        /// of the fifty properties in this class passes its own integer, between 57481 and 63594, a
        /// new entry must use a new integer or it will share a key with an existing property.
        /// </summary>
        public static string LocalizedText015 {
            get {
                // No try or catch wraps the call, so an exception thrown by GetResourceManager,
                // Decrypt or GetString reaches whoever read the property. resourceCulture is read
                // only at this moment, so a change to that field affects the next read of any
                // property here, not values a caller already holds.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62455), Resources.resourceCulture);
            }
        }
        
        /// <summary>
        /// Same lookup as the property above, differing only in the integer 57515 passed to
        /// Decrypt.
        /// </summary>
        public static string LocalizedText025 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57515), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText035 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59978), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText045 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63286), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText055 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62562), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText065 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57793), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText075 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62275), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText085 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60852), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText095 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58059), Resources.resourceCulture);
            }
        }
        
        /// <summary>
        /// The integer here, 57481, is the smallest one in the class, and 63594 in LocalizedText375
        /// is the largest. The property names do not follow the integers' order, so the integers
        /// can't be inferred from the names.
        /// </summary>
        public static string LocalizedText105 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57481), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText115 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61320), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText125 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62432), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText135 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59282), Resources.resourceCulture);
            }
        }
        
        /// <summary>
        /// Differs from every other property in the class. It goes through
        /// StaticInstanceHolder048.GetObject instead of SingletonHolder3635.GetString and returns a
        /// byte array instead of a string.
        /// </summary>
        public static byte[] LocalizedData {
            get {
                // The explicit cast to byte[] lets a null result through as null. It throws
                // InvalidCastException if the object returned is of any other type, so the
                // resource behind this key must hold raw bytes.
                return ((byte[])(SoldeVik.TelroDor.Internal.StaticInstanceHolder048.GetObject(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59804), Resources.resourceCulture)));
            }
        }
        
        /// <summary>
        /// Back to the string pattern after LocalizedData. Apart from the helper called and the
        /// return type, the key is built in exactly the same way for both kinds of property.
        /// </summary>
        public static string LocalizedText145 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62089), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText155 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59464), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText165 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58194), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText175 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58915), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText185 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63042), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText195 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58139), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText205 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58444), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText215 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59357), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText225 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59230), Resources.resourceCulture);
            }
        }
        
        /// <summary>
        /// Every read of this property calls GetResourceManager again. Any caching of the manager
        /// or of the looked-up strings has to happen inside the called helpers, since none is kept
        /// in this class.
        /// </summary>
        public static string LocalizedText235 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61744), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText245 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57949), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText255 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62098), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText265 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62961), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText275 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62336), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText285 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58197), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText295 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59110), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText305 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59901), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText315 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62435), Resources.resourceCulture);
            }
        }
        
        /// <summary>
        /// The integer 61056 is passed as a literal, so the key is worked out again through Decrypt
        /// on every read rather than once per process.
        /// </summary>
        public static string LocalizedText325 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61056), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText335 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58512), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText345 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63090), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText355 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59354), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText365 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60490), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText375 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63594), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText385 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57580), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText395 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60384), Resources.resourceCulture);
            }
        }
        
        /// <summary>
        /// From this property on, the names end in 4, then 3, then 2, and the last three drop to
        /// two digits. Only the integer argument ties a property to its entry, so renaming a
        /// property leaves its lookup unchanged.
        /// </summary>
        public static string LocalizedText404 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58462), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText414 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59154), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText423 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60467), Resources.resourceCulture);
            }
        }
        
        /// <summary>
        /// Uses the integer 63402, one of the highest here. Like the others it is never compared or
        /// range-checked in this class, and is passed straight to Decrypt.
        /// </summary>
        public static string LocalizedText433 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63402), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText442 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62135), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText452 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60603), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText462 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59218), Resources.resourceCulture);
            }
        }
        
        /// <summary>
        /// The name is shorter than the names above it, but the getter is built the same way:
        /// manager, Decrypt with its own integer 57511, then the current culture, passed to
        /// GetString.
        /// </summary>
        public static string LocalizedText47 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57511), Resources.resourceCulture);
            }
        }
        
        public static string LocalizedText48 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61474), Resources.resourceCulture);
            }
        }
        
        /// <summary>
        /// Last property in the class. Like all the string getters it returns whatever GetString
        /// produces for its key and culture, with no default, trimming or null check applied here.
        /// </summary>
        public static string LocalizedText49 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61625), Resources.resourceCulture);
            }
        }
    }
}
