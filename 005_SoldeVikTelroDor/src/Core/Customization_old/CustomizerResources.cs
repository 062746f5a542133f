/*
 * Exposes forty-one read-only static strings, each obtained on demand by a single call to
 * SingletonHolder3635.GetString. Every getter builds that call the same way: it takes the object
 * returned by SelfInstanceHolder094.GetResourceManager, the string StringResourceDecoder.Decrypt
 * produces from an empty string and an integer literal, and the class's resourceCulture field. The
 * integer literal is the only thing that differs between properties, and all forty-one values are
 * distinct. Nothing is cached here, so every read of any property repeats all four calls.
 */
namespace SoldeVik.TelroDor.Core.Customization_old {
    internal sealed partial class CustomizerResources {

        /// <summary>
        /// Property numbers and literals are unrelated: 01 uses 62302 and 02 uses 60065.
        /// Renumbering or reordering properties therefore never requires touching the literals,
        /// while editing a literal changes which string the property returns.
        /// </summary>
        internal static string CustomizerText01 {
            get {
                // C# evaluates arguments left to right, so GetResourceManager runs first, then
                // Decrypt, then resourceCulture is read, and only then GetString is called. No
                // try/catch surrounds this, so an exception from any of the four calls reaches the
                // caller of the property.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62302), resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter holds no state of its own. Two reads in a row give the same text only if
        /// GetString, its arguments and resourceCulture have not changed in between.
        /// </summary>
        internal static string CustomizerText02 {
            get {
                // The global:: prefix makes each name resolve from the root namespace. A type or
                // namespace named SoldeVik declared closer to this code cannot capture these
                // references.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60065), resourceCulture);
            }
        }

        /// <summary>
        /// When adding a property, copy this shape and pick a literal not already used in the
        /// class. Reusing one, such as 58975, would make two properties fetch the same string.
        /// </summary>
        internal static string CustomizerText03 {
            get {
                // resourceCulture is read on every call rather than captured once. A change to
                // that field takes effect on the next read of any property here, without reloading
                // anything.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58975), resourceCulture);
            }
        }
        
        /// <summary>
        /// Because the class is internal and sealed, only code in the same assembly can read these
        /// properties. Renaming or removing one breaks callers at compile time, not at run time.
        /// </summary>
        internal static string CustomizerText04 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63465), resourceCulture);
            }
        }

        /// <summary>
        /// A caller that reads the same property many times in a loop pays for all four calls each
        /// time. Storing the result in a local avoids the repeats but keeps that culture's text
        /// until the local is refreshed.
        /// </summary>
        internal static string CustomizerText05 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63123), resourceCulture);
            }
        }
        
        /// <summary>
        /// resourceCulture must be a static field, since a static getter can reach no instance
        /// state. It is declared in another part of this partial class.
        /// </summary>
        internal static string CustomizerText06 {
            get {
                // The empty first argument to Decrypt is the same in every getter. Only the second
                // argument, 61808 here, selects what this property returns.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61808), resourceCulture);
            }
        }
        
        internal static string CustomizerText07 {
            get {
                // Literal 59627 sits close to 59728 in CustomizerText08. Nearby values are still
                // separate inputs, so a one-digit typo quietly points the property at a different
                // string instead of failing.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59627), resourceCulture);
            }
        }
        
        internal static string CustomizerText08 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59728), resourceCulture);
            }
        }
        
        /// <summary>
        /// Each property is an expression-free wrapper around one return statement. It adds no null
        /// check or fallback, so whatever GetString returns for these arguments, null included,
        /// goes straight to the caller.
        /// </summary>
        internal static string CustomizerText09 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62240), resourceCulture);
            }
        }
        
        internal static string CustomizerText10 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61130), resourceCulture);
            }
        }
        
        /// <summary>
        /// CustomizerText11 and CustomizerText12 use 57815 and 57403, among the lowest literals in
        /// the class. All values lie between 57403 and 63644.
        /// </summary>
        internal static string CustomizerText11 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57815), resourceCulture);
            }
        }
        
        internal static string CustomizerText12 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57403), resourceCulture);
            }
        }
        
        internal static string CustomizerText13 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62465), resourceCulture);
            }
        }
        
        internal static string CustomizerText14 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59972), resourceCulture);
            }
        }
        
        internal static string CustomizerText15 {
            get {
                // The same four-call pattern applies here with 58869. Only the literal needs to
                // change when this getter is copied.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58869), resourceCulture);
            }
        }
        
        internal static string CustomizerText16 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60402), resourceCulture);
            }
        }
        
        internal static string CustomizerText17 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60057), resourceCulture);
            }
        }
        
        internal static string CustomizerText18 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58092), resourceCulture);
            }
        }
        
        internal static string CustomizerText19 {
            get {
                // Literal 63107 differs from 63123 in CustomizerText05 only in its last two
                // digits. Checking for collisions means comparing exact values, not rough ranges.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63107), resourceCulture);
            }
        }
        
        internal static string CustomizerText20 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61675), resourceCulture);
            }
        }
        
        internal static string CustomizerText21 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57453), resourceCulture);
            }
        }
        
        internal static string CustomizerText22 {
            get {
                // Nothing here ties a property to a particular caller. Any code in the assembly
                // may read CustomizerText22 at any time, and nothing in the getter requires one
                // property to be read before another.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61543), resourceCulture);
            }
        }
        
        internal static string CustomizerText23 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59118), resourceCulture);
            }
        }
        
        internal static string CustomizerText24 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62211), resourceCulture);
            }
        }
        
        internal static string CustomizerText25 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62325), resourceCulture);
            }
        }
        
        internal static string CustomizerText26 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62148), resourceCulture);
            }
        }
        
        internal static string CustomizerText27 {
            get {
                // CustomizerText27 uses 62681. As with every getter, GetResourceManager is called
                // again on each read, and this code does not reuse the object from an earlier
                // read.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62681), resourceCulture);
            }
        }
        
        internal static string CustomizerText28 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60504), resourceCulture);
            }
        }
        
        internal static string CustomizerText29 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57601), resourceCulture);
            }
        }
        
        internal static string CustomizerText30 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61335), resourceCulture);
            }
        }
        
        internal static string CustomizerText31 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58723), resourceCulture);
            }
        }
        
        internal static string CustomizerText32 {
            get {
                // CustomizerText32 (63644) and CustomizerText35 (63643) differ by one and are the
                // two highest literals in the class. Edits near either value need extra care to
                // avoid making them equal.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63644), resourceCulture);
            }
        }
        
        internal static string CustomizerText33 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61901), resourceCulture);
            }
        }
        
        internal static string CustomizerText34 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61849), resourceCulture);
            }
        }
        
        internal static string CustomizerText35 {
            get {
                // CustomizerText35 follows the same order as the others: resource-manager object,
                // then the decoded string, then the culture.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63643), resourceCulture);
            }
        }
        
        internal static string CustomizerText36 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59336), resourceCulture);
            }
        }
        
        internal static string CustomizerText37 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60145), resourceCulture);
            }
        }
        
        internal static string CustomizerText38 {
            get {
                // Since the literals are scattered, searching the class for a number is the
                // reliable way to check whether a new value is already taken. Their position in
                // the file says nothing about their value.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61622), resourceCulture);
            }
        }
        
        internal static string CustomizerText39 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62404), resourceCulture);
            }
        }
        
        internal static string CustomizerText40 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59741), resourceCulture);
            }
        }
        
        internal static string CustomizerText41 {
            get {
                // This last getter, using 60757, is built exactly like the other forty. A change
                // to the shared pattern, such as caching or a different culture source, has to be
                // repeated in all forty-one properties to keep them consistent.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60757), resourceCulture);
            }
        }
    }
}
