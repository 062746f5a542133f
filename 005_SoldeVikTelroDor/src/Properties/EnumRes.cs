/*
 * Exposes a set of read-only static string properties, each backed by a resource lookup. Every
 * getter follows the same three-step chain: it obtains a manager object from
 * ResourceManagerProvider2.GetManager, turns an empty string and its own fixed number into a key
 * through StringResourceDecoder.Decode, and hands both, together with the shared resourceCulture
 * field, to SingletonHolder3635.GetString. Nothing is cached in this part of the class, so each
 * read repeats the whole chain. The only state the getters share is resourceCulture, which is
 * declared in another part of this partial class and is read again at each call.
 */
using System.Resources;
namespace SoldeVik.TelroDor.Properties {
    internal sealed partial class EnumRes {
        /// <summary>
        /// All 45 properties share one pattern, and the numeric suffix in each property name equals
        /// the number passed to Decode in its getter. For example, LocalizedString58092 passes
        /// 58092. When adding an entry, keep name and argument in step so a reader can find the
        /// number from the name alone.
        /// </summary>
        public static string LocalizedString58092 {
            get {
                // C# evaluates arguments left to right, so GetManager runs first, then Decode("",
                // 58092), and then resourceCulture is read. Only after all three are done is
                // GetString called with them in that order. An exception from any earlier step
                // stops the chain before GetString runs, and it reaches the caller of the property
                // unchanged because nothing here catches it.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58092), resourceCulture);
            }
        }
        /// <summary>
        /// This getter differs from the one above only in its number, 57714. The manager, the empty
        /// first argument to Decode and the culture field are the same. Any change to the lookup
        /// chain therefore has to be repeated in every getter to keep them consistent.
        /// </summary>
        public static string LocalizedString57714 {
            get {
                // resourceCulture is read at call time rather than captured when the class loads.
                // If the other part of the class changes that field, the next read of any property
                // in this class uses the new value. A value already returned to a caller is not
                // updated.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57714), resourceCulture);
            }
        }
        public static string LocalizedString60885 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60885), resourceCulture);
            }
        }
        /// <summary>
        /// The numbers passed to Decode across the class are all distinct, and they run from 57367
        /// up to 63696. Reusing a number in a new property would send the same arguments to
        /// GetString as the existing one.
        /// </summary>
        public static string LocalizedString63696 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63696), resourceCulture);
            }
        }
        public static string LocalizedString59894 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59894), resourceCulture);
            }
        }
        public static string LocalizedString59968 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59968), resourceCulture);
            }
        }
        public static string LocalizedString58121 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58121), resourceCulture);
            }
        }
        public static string LocalizedString62799 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62799), resourceCulture);
            }
        }
        public static string LocalizedString63394 {
            get {
                // Because the getter is a plain expression with no branches, the property cannot
                // return anything other than what GetString returns for these arguments. Whatever
                // GetString gives back for a missing entry is passed straight through to the
                // caller.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63394), resourceCulture);
            }
        }
        public static string LocalizedString57780 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57780), resourceCulture);
            }
        }
        public static string LocalizedString62776 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62776), resourceCulture);
            }
        }
        public static string LocalizedString57534 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57534), resourceCulture);
            }
        }
        public static string LocalizedString59959 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59959), resourceCulture);
            }
        }
        /// <summary>
        /// Declaration order has no effect on behaviour. Each getter runs independently when it is
        /// read, and no property depends on another or on a static initializer in this part of the
        /// class. Entries can therefore be moved or grouped without changing results.
        /// </summary>
        public static string LocalizedString59212 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59212), resourceCulture);
            }
        }
        public static string LocalizedString62911 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62911), resourceCulture);
            }
        }
        public static string LocalizedString62352 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62352), resourceCulture);
            }
        }
        public static string LocalizedString59671 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59671), resourceCulture);
            }
        }
        public static string LocalizedString63252 {
            get {
                // The class is internal and sealed, so these public static properties can only be
                // reached from inside the same assembly and cannot be overridden. Callers use the
                // property names, so renaming one changes the name every caller must use, while
                // the number inside the getter keeps its lookup the same.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63252), resourceCulture);
            }
        }
        public static string LocalizedString61653 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61653), resourceCulture);
            }
        }
        public static string LocalizedString59192 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59192), resourceCulture);
            }
        }
        public static string LocalizedString57367 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57367), resourceCulture);
            }
        }
        public static string LocalizedString58137 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58137), resourceCulture);
            }
        }
        public static string LocalizedString62785 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62785), resourceCulture);
            }
        }
        public static string LocalizedString61888 {
            get {
                // Reading the same property twice runs GetManager, Decode and GetString twice. Any
                // cost those calls carry is paid on every read, since this class keeps no copy of
                // the earlier result. A caller that needs the string repeatedly can hold it in a
                // local variable.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61888), resourceCulture);
            }
        }
        public static string LocalizedString60718 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60718), resourceCulture);
            }
        }
        public static string LocalizedString62669 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62669), resourceCulture);
            }
        }
        public static string LocalizedString60921 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60921), resourceCulture);
            }
        }
        public static string LocalizedString62369 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62369), resourceCulture);
            }
        }
        public static string LocalizedString62695 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62695), resourceCulture);
            }
        }
        public static string LocalizedString61135 {
            get {
                // The empty string passed as the first argument to Decode is identical in every
                // getter. Only the second argument varies from property to property, so it alone
                // determines which key each getter asks for.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61135), resourceCulture);
            }
        }
        public static string LocalizedString59296 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59296), resourceCulture);
            }
        }
        public static string LocalizedString60684 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60684), resourceCulture);
            }
        }
        public static string LocalizedString57803 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57803), resourceCulture);
            }
        }
        public static string LocalizedString59533 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59533), resourceCulture);
            }
        }
        public static string LocalizedString58875 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58875), resourceCulture);
            }
        }
        public static string LocalizedString60312 {
            get {
                // When checking a getter against its name, compare the literal here with the
                // property name's suffix. For this entry both are 60312, matching the rule
                // followed throughout the class.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60312), resourceCulture);
            }
        }
        public static string LocalizedString63408 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63408), resourceCulture);
            }
        }
        public static string LocalizedString58489 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58489), resourceCulture);
            }
        }
        public static string LocalizedString61011 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61011), resourceCulture);
            }
        }
        public static string LocalizedString57506 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57506), resourceCulture);
            }
        }
        public static string LocalizedString61618 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61618), resourceCulture);
            }
        }
        public static string LocalizedString61683 {
            get {
                // Nothing in this class guards against a null result from any step. If GetManager
                // or Decode returns null, that null is passed on to GetString as it is, and what
                // happens then depends on GetString alone.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61683), resourceCulture);
            }
        }
        public static string LocalizedString57449 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57449), resourceCulture);
            }
        }
        public static string LocalizedString62626 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62626), resourceCulture);
            }
        }
        public static string LocalizedString60636 {
            get {
                // This is the last of the 45 getters, with number 60636, and it follows the same
                // chain as the others. A property added after it should copy this shape exactly:
                // GetManager first, Decode with an empty string and the property's own number,
                // then resourceCulture.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60636), resourceCulture);
            }
        }
    }
}
