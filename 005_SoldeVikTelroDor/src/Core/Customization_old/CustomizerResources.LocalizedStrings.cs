/*
 * Exposes forty-five read-only static string properties, each of which computes its value afresh
 * on every read by calling SingletonHolder3635.GetString with three arguments: the result of
 * SelfInstanceHolder094.fbtu(), the result of StringResourceDecoder.Decrypt given an empty string
 * and an integer, and the class's static resourceCulture field. Nothing is stored between reads,
 * so each read reruns all three calls and picks up resourceCulture as it is at that moment. The
 * properties differ only in the integer passed to Decrypt, and all forty-five integers are
 * distinct and lie between 57413 and 63650.
 */
namespace SoldeVik.TelroDor.Core.Customization_old {
    using System.Diagnostics.CodeAnalysis;
    
    
    internal sealed partial class CustomizerResources {
        
        /// <summary>
        /// LocalizedString01 sets the pattern that every property below repeats. Only the integer
        /// changes, so an added property needs an integer that none of the others use, or two
        /// properties would pass identical arguments to Decrypt and to GetString.
        /// </summary>
        internal static string LocalizedString01 {
            // Only a getter is defined, so callers can read the value but never assign it. A read
            // also never reuses an earlier result.
            get {
                // C# evaluates arguments left to right, so fbtu() runs first, then Decrypt with
                // 63488, and then resourceCulture is read, all before GetString is invoked.
                // Nothing here catches exceptions, so a failure in any of these calls reaches the
                // caller of LocalizedString01 directly. Whatever GetString returns, null included,
                // is handed back without a check. 63488 is the second-largest integer in this
                // class, just below LocalizedString26's 63650.
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63488), resourceCulture);
            }
        }
        
        /// <summary>
        /// LocalizedString02 follows the same three-argument shape and differs from
        /// LocalizedString01 only by passing 62318 to Decrypt. The other arguments, the fbtu()
        /// result and resourceCulture, come from the same calls and field for every property.
        /// </summary>
        internal static string LocalizedString02 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62318), resourceCulture);
            }
        }
        
        internal static string LocalizedString03 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58264), resourceCulture);
            }
        }
        
        internal static string LocalizedString04 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59245), resourceCulture);
            }
        }
        
        internal static string LocalizedString05 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57898), resourceCulture);
            }
        }
        
        internal static string LocalizedString06 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61892), resourceCulture);
            }
        }
        
        internal static string LocalizedString07 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58137), resourceCulture);
            }
        }
        
        internal static string LocalizedString08 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58928), resourceCulture);
            }
        }
        
        internal static string LocalizedString09 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58539), resourceCulture);
            }
        }
        
        /// <summary>
        /// The only shared state these getters touch is the static resourceCulture field. If one
        /// thread changes that field between two reads of LocalizedString10 on another thread, the
        /// two reads pass different cultures to GetString even though both pass 61397 to Decrypt.
        /// </summary>
        internal static string LocalizedString10 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61397), resourceCulture);
            }
        }
        
        internal static string LocalizedString11 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58640), resourceCulture);
            }
        }
        
        internal static string LocalizedString12 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62653), resourceCulture);
            }
        }
        
        internal static string LocalizedString13 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59748), resourceCulture);
            }
        }
        
        internal static string LocalizedString14 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57926), resourceCulture);
            }
        }
        
        internal static string LocalizedString15 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57761), resourceCulture);
            }
        }
        
        internal static string LocalizedString16 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60255), resourceCulture);
            }
        }
        
        /// <summary>
        /// LocalizedString17 passes 61530, and LocalizedString42 passes 61529. Though the integers
        /// differ by only one, they are distinct arguments, so an edit that makes them equal would
        /// make the two properties issue the same Decrypt and GetString calls.
        /// </summary>
        internal static string LocalizedString17 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61530), resourceCulture);
            }
        }
        
        internal static string LocalizedString18 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62887), resourceCulture);
            }
        }
        
        internal static string LocalizedString19 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62163), resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading LocalizedString20 twice in a row calls fbtu() twice, calls Decrypt twice with
        /// 60575 and reads resourceCulture twice. A caller that reads it inside a loop of ten
        /// iterations therefore makes thirty of these calls rather than three.
        /// </summary>
        internal static string LocalizedString20 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60575), resourceCulture);
            }
        }
        
        internal static string LocalizedString21 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57443), resourceCulture);
            }
        }
        
        internal static string LocalizedString22 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62011), resourceCulture);
            }
        }
        
        internal static string LocalizedString23 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61946), resourceCulture);
            }
        }
        
        internal static string LocalizedString24 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59341), resourceCulture);
            }
        }
        
        internal static string LocalizedString25 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57478), resourceCulture);
            }
        }
        
        /// <summary>
        /// LocalizedString26 passes 63650, the largest integer given to Decrypt in this class.
        /// Apart from that number, its getter is the same as every other.
        /// </summary>
        internal static string LocalizedString26 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63650), resourceCulture);
            }
        }
        
        internal static string LocalizedString27 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59609), resourceCulture);
            }
        }
        
        /// <summary>
        /// LocalizedString28 passes 57413, the smallest integer in this class. The full spread of
        /// integers used here is therefore 63650 minus 57413, which is 6237. Only forty-five values
        /// in that span are used, one per property.
        /// </summary>
        internal static string LocalizedString28 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57413), resourceCulture);
            }
        }
        
        internal static string LocalizedString29 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59651), resourceCulture);
            }
        }
        
        internal static string LocalizedString30 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57565), resourceCulture);
            }
        }
        
        internal static string LocalizedString31 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59686), resourceCulture);
            }
        }
        
        internal static string LocalizedString32 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59230), resourceCulture);
            }
        }
        
        internal static string LocalizedString33 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61487), resourceCulture);
            }
        }
        
        internal static string LocalizedString34 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61331), resourceCulture);
            }
        }
        
        internal static string LocalizedString35 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62517), resourceCulture);
            }
        }
        
        /// <summary>
        /// LocalizedString36 passes 57519 and otherwise matches the rest. Like every getter here,
        /// it takes no lock and holds no state of its own, so concurrent reads do not wait on each
        /// other in this code.
        /// </summary>
        internal static string LocalizedString36 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57519), resourceCulture);
            }
        }
        
        internal static string LocalizedString37 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61683), resourceCulture);
            }
        }
        
        internal static string LocalizedString38 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57668), resourceCulture);
            }
        }
        
        internal static string LocalizedString39 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62193), resourceCulture);
            }
        }
        
        internal static string LocalizedString40 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62470), resourceCulture);
            }
        }
        
        internal static string LocalizedString41 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60008), resourceCulture);
            }
        }
        
        /// <summary>
        /// LocalizedString42 passes 61529, one less than LocalizedString17's 61530. The two
        /// properties are otherwise identical, so that single integer is all that tells their
        /// lookups apart.
        /// </summary>
        internal static string LocalizedString42 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61529), resourceCulture);
            }
        }
        
        internal static string LocalizedString43 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57583), resourceCulture);
            }
        }
        
        /// <summary>
        /// LocalizedString44 passes 58052, and LocalizedString45 below passes 58036. The gap
        /// between them is 16, and neither value is reused elsewhere in this class.
        /// </summary>
        internal static string LocalizedString44 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58052), resourceCulture);
            }
        }
        
        /// <summary>
        /// LocalizedString45 is the last property and follows the same rules as the rest. It
        /// recomputes on every read, reads resourceCulture at call time, lets exceptions from the
        /// three calls propagate, and returns GetString's result unchanged.
        /// </summary>
        internal static string LocalizedString45 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SelfInstanceHolder094.fbtu(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58036), resourceCulture);
            }
        }
    }
}
