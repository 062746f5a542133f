/*
 * Exposes read-only static string properties on CustomizerResources, each of which fetches one
 * culture-dependent string when it is read. Every getter takes the same path: it gets an object
 * from SelfInstanceHolder094.GetInstance(), passes an empty string and a property-specific integer
 * to StringResourceDecoder.Decrypt, and hands both results, together with the class's
 * resourceCulture value, to SingletonHolder3635.GetString, returning that result directly. The
 * only state the getters share is resourceCulture, read afresh at each call. Nothing is cached
 * here, so every read repeats all three calls, and no property needs another to be read first.
 */
namespace SoldeVik.TelroDor.Core.Customization_old
{
    internal sealed partial class CustomizerResources
    {

        /// <summary>
        /// The integer given to Decrypt is the only argument that varies from one property to the
        /// next; everything else in the call is identical. With no backing field, each access
        /// re-runs GetInstance, Decrypt and GetString, so a caller reading the value in a loop pays
        /// for all three every time and sees any change to resourceCulture at once.
        /// </summary>
        internal static string CustomizerText012
        {
            get
            {
                // C# evaluates arguments left to right: GetInstance runs first, then Decrypt, then
                // resourceCulture is read, and only then is GetString called. The getter has no
                // try/catch, so an exception from any of these steps propagates straight to
                // whoever read the property.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58041), resourceCulture);
            }
        }

        /// <summary>
        /// Passes 63384, the same integer CustomizerText42 passes, so with the same resourceCulture
        /// the two getters make identical calls; editing the integer in only one of them makes them
        /// diverge.
        /// </summary>
        internal static string CustomizerText022
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63384), resourceCulture);
            }
        }

        internal static string CustomizerText032
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58564), resourceCulture);
            }
        }

        internal static string CustomizerText042
        {
            get
            {
                // CustomizerText042 and CustomizerText42 differ only by a leading zero in their
                // names but pass different integers, 62110 here and 63384 there. They are
                // therefore separate lookups, and a reference to one cannot be swapped for the
                // other.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62110), resourceCulture);
            }
        }

        internal static string CustomizerText052
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58903), resourceCulture);
            }
        }

        internal static string CustomizerText062
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62218), resourceCulture);
            }
        }

        internal static string CustomizerText072
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60782), resourceCulture);
            }
        }

        internal static string CustomizerText082
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60390), resourceCulture);
            }
        }

        internal static string CustomizerText092
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60412), resourceCulture);
            }
        }

        /// <summary>
        /// Shares 61169 with CustomizerText172, so these two getters issue identical calls and can
        /// return different values only if the same call yields different results on different
        /// invocations.
        /// </summary>
        internal static string CustomizerText102
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61169), resourceCulture);
            }
        }

        internal static string CustomizerText112
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57962), resourceCulture);
            }
        }

        internal static string CustomizerText122
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61256), resourceCulture);
            }
        }

        internal static string CustomizerText132
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58140), resourceCulture);
            }
        }

        /// <summary>
        /// 63445 is the largest integer passed to Decrypt in this class, and CustomizerText382
        /// passes the smallest, 57443; every other property's integer lies between these two.
        /// </summary>
        internal static string CustomizerText142
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63445), resourceCulture);
            }
        }

        internal static string CustomizerText152
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59274), resourceCulture);
            }
        }

        internal static string CustomizerText162
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58629), resourceCulture);
            }
        }

        /// <summary>
        /// Same integer as CustomizerText102 (61169); editing either integer breaks the match
        /// between the two properties.
        /// </summary>
        internal static string CustomizerText172
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61169), resourceCulture);
            }
        }

        internal static string CustomizerText182
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61844), resourceCulture);
            }
        }

        internal static string CustomizerText192
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58945), resourceCulture);
            }
        }

        internal static string CustomizerText202
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59422), resourceCulture);
            }
        }

        internal static string CustomizerText212
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58489), resourceCulture);
            }
        }

        internal static string CustomizerText222
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58597), resourceCulture);
            }
        }

        /// <summary>
        /// Reads from several threads at once make several independent calls; nothing in this
        /// getter locks or coordinates them.
        /// </summary>
        internal static string CustomizerText232
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61902), resourceCulture);
            }
        }

        internal static string CustomizerText242
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59108), resourceCulture);
            }
        }

        internal static string CustomizerText252
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61101), resourceCulture);
            }
        }

        internal static string CustomizerText262
        {
            get
            {
                // 62697 here and 62699 on CustomizerText282 differ by only two, which is easy to
                // overlook when editing, yet they are still different arguments to Decrypt, so the
                // two getters make different calls.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62697), resourceCulture);
            }
        }

        internal static string CustomizerText272
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60008), resourceCulture);
            }
        }

        internal static string CustomizerText282
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62699), resourceCulture);
            }
        }

        internal static string CustomizerText292
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62096), resourceCulture);
            }
        }

        internal static string CustomizerText302
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61645), resourceCulture);
            }
        }

        /// <summary>
        /// Like every getter here, this one does not check what GetString returns, so any value it
        /// produces, null included if it can produce one, reaches the caller as is; callers that
        /// need a non-null string must test the result themselves.
        /// </summary>
        internal static string CustomizerText312
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60644), resourceCulture);
            }
        }

        internal static string CustomizerText322
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59859), resourceCulture);
            }
        }

        internal static string CustomizerText332
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62065), resourceCulture);
            }
        }

        internal static string CustomizerText342
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61447), resourceCulture);
            }
        }

        /// <summary>
        /// resourceCulture is read at the moment of access, so setting it between two reads of this
        /// property can change which culture GetString is asked for, even though the integer stays
        /// 63292.
        /// </summary>
        internal static string CustomizerText352
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63292), resourceCulture);
            }
        }

        internal static string CustomizerText362
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58464), resourceCulture);
            }
        }

        internal static string CustomizerText372
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59762), resourceCulture);
            }
        }

        internal static string CustomizerText382
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57443), resourceCulture);
            }
        }

        internal static string CustomizerText392
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58064), resourceCulture);
            }
        }

        internal static string CustomizerText402
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62495), resourceCulture);
            }
        }

        internal static string CustomizerText412
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60553), resourceCulture);
            }
        }

        /// <summary>
        /// The properties above are named with a two-digit number followed by 2, but this name and
        /// CustomizerText43 carry a plain number, so they sit outside that sequence when listing or
        /// adding entries. Despite the different naming, this getter is built and called exactly
        /// like the rest.
        /// </summary>
        internal static string CustomizerText42
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63384), resourceCulture);
            }
        }

        /// <summary>
        /// 57775 is not passed by any other property in this class, so this getter is the only one
        /// making this exact call.
        /// </summary>
        internal static string CustomizerText43
        {
            get
            {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SelfInstanceHolder094.GetInstance(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57775), resourceCulture);
            }
        }
    }
}
