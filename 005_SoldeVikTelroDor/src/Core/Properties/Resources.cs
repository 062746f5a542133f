/*
 * Exposes string values through static read-only properties on the internal Resources class. Each
 * getter makes the same three-step call: it takes a manager from ResourceSource.GetManager(),
 * passes an empty string and an integer literal to StringResourceDecoder.Decrypt, then hands the
 * manager, that result and the class's resourceCulture field to SingletonHolder3635.GetString and
 * returns what comes back. No getter keeps a result, so every read repeats all three calls. In
 * every property the integer literal equals the digits in the property name.
 */
namespace SoldeVik.TelroDor.Core.Properties {
    internal sealed partial class Resources {

        /// <summary>
        /// Static, so callers read it as Resources.LocalizedText62671 without an instance. The
        /// integer given to Decrypt here is 62671, matching the name.
        /// </summary>
        public static string LocalizedText62671 {
            get {
                // C# evaluates arguments left to right, so GetManager runs first, then Decrypt,
                // then resourceCulture is read, before GetString is called.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62671)), resourceCulture);
            }
        }

        /// <summary>
        /// Only the integer literal differs from the property above; the empty first argument and
        /// the call chain are the same.
        /// </summary>
        public static string LocalizedText59776 {
            get {
                // There is no try/catch, so an exception thrown by GetManager, Decrypt or
                // GetString leaves this getter and reaches the caller.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59776)), resourceCulture);
            }
        }
        
        /// <summary>
        /// Nothing is stored between calls, so two reads in a row run GetManager, Decrypt and
        /// GetString twice each.
        /// </summary>
        public static string LocalizedText63201 {
            get {
                // resourceCulture is read on each call, so whatever value the field holds at that
                // moment is what GetString receives.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63201)), resourceCulture);
            }
        }
        
        /// <summary>
        /// To add a property of this kind, copy this shape and change both the name suffix and the
        /// literal, keeping them equal as every property here does.
        /// </summary>
        public static string LocalizedText57885 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57885)), resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal 57872 is close to 57885 above, but each property passes its own exact
        /// literal to Decrypt and no value is shared between them.
        /// </summary>
        public static string LocalizedText57872 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57872)), resourceCulture);
            }
        }
        
        /// <summary>
        /// The same manager-fetch, decode and lookup sequence applies; only 63385 is different.
        /// </summary>
        public static string LocalizedText63385 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63385)), resourceCulture);
            }
        }
        
        public static string LocalizedText60644 {
            get {
                // Changing the literal changes the second argument GetString receives, so a wrong
                // digit here makes the getter pass a different value for this property.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60644)), resourceCulture);
            }
        }
        
        public static string LocalizedText59740 {
            get {
                // The value returned is GetString's result unchanged; the getter does no trimming,
                // formatting or null handling of its own.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59740)), resourceCulture);
            }
        }
        
        public static string LocalizedText63117 {
            get {
                // The same three-call sequence, with 63117 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63117)), resourceCulture);
            }
        }
        
        public static string LocalizedText60302 {
            get {
                // The same three-call sequence, with 60302 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60302)), resourceCulture);
            }
        }
        
        public static string LocalizedText60235 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60235)), resourceCulture);
            }
        }
        
        public static string LocalizedText60437 {
            get {
                // The same three-call sequence, with 60437 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60437)), resourceCulture);
            }
        }
        
        public static string LocalizedText62851 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62851)), resourceCulture);
            }
        }
        
        public static string LocalizedText59914 {
            get {
                // The same three-call sequence, with 59914 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59914)), resourceCulture);
            }
        }
        
        public static string LocalizedText59998 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59998)), resourceCulture);
            }
        }
        
        public static string LocalizedText58476 {
            get {
                // The same three-call sequence, with 58476 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58476)), resourceCulture);
            }
        }
        
        public static string LocalizedText59210 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59210)), resourceCulture);
            }
        }
        
        public static string LocalizedText62196 {
            get {
                // The same three-call sequence, with 62196 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62196)), resourceCulture);
            }
        }
        
        public static string LocalizedText63241 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63241)), resourceCulture);
            }
        }
        
        /// <summary>
        /// LocalizedText60089Alt further down passes exactly the same arguments as this property,
        /// 60089 included. Editing one literal without the other makes the two pass different
        /// values.
        /// </summary>
        public static string LocalizedText60089 {
            get {
                // The empty string, like in every other getter, is a literal in the call and not a
                // field, so it cannot differ between properties.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60089)), resourceCulture);
            }
        }
        
        public static string LocalizedText57925 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57925)), resourceCulture);
            }
        }
        
        public static string LocalizedText59883 {
            get {
                // The same three-call sequence, with 59883 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59883)), resourceCulture);
            }
        }
        
        public static string LocalizedText63142 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63142)), resourceCulture);
            }
        }
        
        public static string LocalizedText62639 {
            get {
                // The same three-call sequence, with 62639 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62639)), resourceCulture);
            }
        }
        
        public static string LocalizedText59528 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59528)), resourceCulture);
            }
        }
        
        public static string LocalizedText57996 {
            get {
                // The same three-call sequence, with 57996 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57996)), resourceCulture);
            }
        }
        
        public static string LocalizedText59802 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59802)), resourceCulture);
            }
        }
        
        /// <summary>
        /// The name breaks the digits-equal-literal pattern only by its Alt suffix. It passes
        /// 60089, the same literal as LocalizedText60089, since two properties cannot share one
        /// name.
        /// </summary>
        public static string LocalizedText60089Alt {
            get {
                // GetString receives the same three arguments here as in LocalizedText60089, apart
                // from any change to resourceCulture between the two reads.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60089)), resourceCulture);
            }
        }
        
        public static string LocalizedText57679 {
            get {
                // The same three-call sequence, with 57679 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57679)), resourceCulture);
            }
        }
        
        public static string LocalizedText63070 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63070)), resourceCulture);
            }
        }
        
        public static string LocalizedText62044 {
            get {
                // The same three-call sequence, with 62044 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62044)), resourceCulture);
            }
        }
        
        public static string LocalizedText61888 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61888)), resourceCulture);
            }
        }
        
        public static string LocalizedText60224 {
            get {
                // The same three-call sequence, with 60224 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60224)), resourceCulture);
            }
        }
        
        public static string LocalizedText61067 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61067)), resourceCulture);
            }
        }
        
        public static string LocalizedText59170 {
            get {
                // The same three-call sequence, with 59170 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59170)), resourceCulture);
            }
        }
        
        public static string LocalizedText62536 {
            get {
                // The same three-call sequence, with 62536 as the integer.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62536)), resourceCulture);
            }
        }
        
        /// <summary>
        /// The last property follows the same rule: its name suffix 62908 is the literal passed to
        /// Decrypt.
        /// </summary>
        public static string LocalizedText62908 {
            get {
                // Like every getter in the class, it returns GetString's result directly, with no
                // fallback when that result is null or empty.
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString((SoldeVik.TelroDor.Internal.ResourceSource.GetManager()), (SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62908)), resourceCulture);
            }
        }
    }
}
