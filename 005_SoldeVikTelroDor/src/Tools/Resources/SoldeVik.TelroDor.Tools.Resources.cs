/*
 * Exposes 47 read-only static string properties, each of which looks up one string at the moment
 * it is read. Every getter takes the same path. It asks ResourceManagerProvider.GetResourceManager
 * for a manager and turns an empty string literal and a fixed integer into a key through
 * StringResourceDecoder.Decrypt. It then hands the manager, that key and the class's
 * resourceCulture value to SingletonHolder3635.GetString and returns that result unchanged. The
 * getters write no shared state and only read resourceCulture, so they need no particular call
 * order, and because nothing is cached, every read repeats all three calls.
 */
namespace SoldeVik.TelroDor.Tools.Resources {
    internal sealed partial class Resource {

        /// <summary>
        /// Serves as the template for every property below. The only thing that differs between
        /// getters is the integer passed to Decrypt. The 47 integers in this class are all distinct
        /// and lie between 57467 (ResourceText26) and 63668 (ResourceText13), a span of 6201. The
        /// property number does not follow that integer order; ResourceText01 passes 62329 while
        /// ResourceText02 passes the smaller 60133.
        /// </summary>
        public static string ResourceText01 {
            get {
                // C# evaluates these arguments left to right, so GetResourceManager runs first,
                // then Decrypt, then resourceCulture is read. An exception from any of them leaves
                // the later ones unevaluated and propagates straight out of the getter, since
                // nothing here catches it.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62329), resourceCulture);
            }
        }
        

        /// <summary>
        /// Reading ResourceText02 twice performs both lookups twice. A caller that needs the text
        /// repeatedly can hold the result in a local instead of re-entering the getter.
        /// </summary>
        public static string ResourceText02 {
            get {
                // resourceCulture is read at call time rather than captured when the class loads,
                // so a change to it between two reads of this property is passed on to the second
                // GetString call.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60133), resourceCulture);
            }
        }
        

        /// <summary>
        /// When copying this getter to add a property, pick an integer no other getter uses. That
        /// argument is the only thing distinguishing two getters, so a reused value would make both
        /// properties issue identical calls.
        /// </summary>
        public static string ResourceText03 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58984), resourceCulture);
            }
        }
        

        /// <summary>
        /// Because GetResourceManager is called on every read, the manager it returns at that
        /// moment is the one used. This class keeps no reference of its own to reuse across reads.
        /// </summary>
        public static string ResourceText04 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61186), resourceCulture);
            }
        }
        

        /// <summary>
        /// The getter returns GetString's result without any check, so whatever that method yields
        /// reaches the caller as is. Any handling of a missing entry has to happen inside those
        /// helpers or in the calling code.
        /// </summary>
        public static string ResourceText05 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59845), resourceCulture);
            }
        }
        

        /// <summary>
        /// Being static members of an internal class, this property and the rest are reachable only
        /// from code in the same assembly or an assembly granted access with InternalsVisibleTo. No
        /// instance of Resource is needed to read them.
        /// </summary>
        public static string ResourceText06 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61359), resourceCulture);
            }
        }
        

        /// <summary>
        /// No setter exists, so callers cannot replace a value through this class. The returned
        /// text changes only if what the three helpers return changes.
        /// </summary>
        public static string ResourceText07 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61917), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText08 passes 59742, which falls between ResourceText12's 59691 and
        /// ResourceText23's 59786. Values interleave across property numbers, so there is no
        /// numeric order to keep when inserting a new getter.
        /// </summary>
        public static string ResourceText08 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59742), resourceCulture);
            }
        }
        

        public static string ResourceText09 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59430), resourceCulture);
            }
        }
        

        public static string ResourceText10 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61019), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText11 passes 63486, one of six integers above 63000, the others belonging to
        /// ResourceText13, 14, 21, 27 and 45. Even the high values are scattered across the
        /// property list rather than grouped.
        /// </summary>
        public static string ResourceText11 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63486), resourceCulture);
            }
        }
        

        public static string ResourceText12 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59691), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText13 carries the largest integer in the class, 63668. Beyond that it behaves
        /// exactly like its neighbours.
        /// </summary>
        public static string ResourceText13 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63668), resourceCulture);
            }
        }
        

        public static string ResourceText14 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63454), resourceCulture);
            }
        }
        

        public static string ResourceText15 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60758), resourceCulture);
            }
        }
        

        public static string ResourceText16 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62002), resourceCulture);
            }
        }
        

        public static string ResourceText17 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58828), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText18 passes 57509, one of only two integers below 57600 alongside
        /// ResourceText26's 57467.
        /// </summary>
        public static string ResourceText18 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57509), resourceCulture);
            }
        }
        

        public static string ResourceText19 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57886), resourceCulture);
            }
        }
        

        public static string ResourceText20 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59087), resourceCulture);
            }
        }
        

        public static string ResourceText21 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63222), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText22 passes 61376, which is 17 above ResourceText06's 61359. When editing
        /// either value, check that the result still matches none of the other 46 getters.
        /// </summary>
        public static string ResourceText22 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61376), resourceCulture);
            }
        }
        

        public static string ResourceText23 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59786), resourceCulture);
            }
        }
        

        public static string ResourceText24 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58333), resourceCulture);
            }
        }
        

        public static string ResourceText25 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57650), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText26 carries the smallest integer in the class, 57467. Subtracting it from
        /// ResourceText13's 63668 gives the 6201 span that all values fall within.
        /// </summary>
        public static string ResourceText26 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57467), resourceCulture);
            }
        }
        

        public static string ResourceText27 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63537), resourceCulture);
            }
        }
        

        public static string ResourceText28 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62612), resourceCulture);
            }
        }
        

        public static string ResourceText29 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62131), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText30 uses 58733. As with every getter, reading it from several threads at once
        /// only repeats the same three read-only calls here, because this class stores nothing.
        /// </summary>
        public static string ResourceText30 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58733), resourceCulture);
            }
        }
        

        public static string ResourceText31 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60685), resourceCulture);
            }
        }
        

        public static string ResourceText32 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59828), resourceCulture);
            }
        }
        

        public static string ResourceText33 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62280), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText34 passes 60287. Like each getter, it can be read before, after or without
        /// any other property, since none of them depends on another having run first.
        /// </summary>
        public static string ResourceText34 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60287), resourceCulture);
            }
        }
        

        public static string ResourceText35 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60782), resourceCulture);
            }
        }
        

        public static string ResourceText36 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60547), resourceCulture);
            }
        }
        

        public static string ResourceText37 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58444), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText38 passes 61146, which is 40 below ResourceText04's 61186. Only the exact
        /// integer matters to the call, not how close it is to another getter's value.
        /// </summary>
        public static string ResourceText38 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61146), resourceCulture);
            }
        }
        

        public static string ResourceText39 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57927), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText40 passes 58430, which is 14 below ResourceText37's 58444, the closest pair
        /// of integers in the class.
        /// </summary>
        public static string ResourceText40 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58430), resourceCulture);
            }
        }
        

        public static string ResourceText41 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57811), resourceCulture);
            }
        }
        

        public static string ResourceText42 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61513), resourceCulture);
            }
        }
        

        public static string ResourceText43 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61648), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText44 passes 58965, which is 19 below ResourceText03's 58984. The pattern stays
        /// the same: manager first, then key, then culture.
        /// </summary>
        public static string ResourceText44 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58965), resourceCulture);
            }
        }
        

        public static string ResourceText45 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63581), resourceCulture);
            }
        }
        

        public static string ResourceText46 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61489), resourceCulture);
            }
        }
        

        /// <summary>
        /// ResourceText47, the last getter, passes 62865. A property added after it follows the
        /// same three-call shape with an integer not already listed above.
        /// </summary>
        public static string ResourceText47 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62865), resourceCulture);
            }
        }
    }
}
