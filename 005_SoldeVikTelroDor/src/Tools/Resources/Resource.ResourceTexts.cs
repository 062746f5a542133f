/*
 * Exposes read-only static string properties on the partial Resource class, each of which fetches
 * one text at the moment it is read. Every getter takes the same path: it asks
 * ResourceManagerProvider for a resource manager and turns a fixed number into a key through
 * StringResourceDecoder.Decrypt. It then hands both values, with the class's resourceCulture
 * field, to SingletonHolder3635.GetString and returns that call's result unchanged. The only state
 * the properties share is resourceCulture, which all of them read. Nothing is cached, so reads may
 * come in any order and each read repeats the whole lookup.
 */
namespace SoldeVik.TelroDor.Tools.Resources;

internal sealed partial class Resource
{
    /// <summary>
    /// Reads the entry whose Decrypt argument is 61385. The suffix in the property name has no
    /// arithmetic link to that number, so a name cannot be worked out from a key, or a key from a
    /// name.
    /// </summary>
    public static string ResourceText012
    {
        get
        {
            // C# evaluates the arguments left to right, so GetResourceManager runs first, then
            // Decrypt, then resourceCulture is read. No getter here catches anything, so an
            // exception from any of these calls, or from GetString, reaches the caller of the
            // property unchanged.
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61385), resourceCulture);
        }
    }
    
    /// <summary>
    /// The numbers do not rise with the names. ResourceText012 passes 61385, this property passes
    /// 61946 and ResourceText032 drops to 57765, so sorting properties by name says nothing about
    /// the order of their keys.
    /// </summary>
    public static string ResourceText022
    {
        get
        {
            // GetResourceManager is called again on every read. Whether two reads get the same
            // manager instance is decided inside the provider, not in this getter.
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61946), resourceCulture);
        }
    }

    /// <summary>
    /// Only the numeric argument differs between these getters. Each of the 43 properties, from
    /// ResourceText012 to ResourceText432 in steps of ten, passes a number no other property uses.
    /// </summary>
    public static string ResourceText032
    {
        get
        {
            // resourceCulture is read at call time rather than captured once. If it is assigned
            // between two reads of this property, the second read passes the new value to
            // GetString.
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 57765), resourceCulture);
        }
    }
    
    public static string ResourceText042
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 59964), resourceCulture);
        }
    }
    
    /// <summary>
    /// This property passes 61032 and ResourceText232 passes 61037. Numbers this close make a
    /// one-digit slip easy, and the compiler cannot catch it, because any integer is accepted and
    /// only changes which argument reaches Decrypt.
    /// </summary>
    public static string ResourceText052
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61032), resourceCulture);
        }
    }
    
    public static string ResourceText062
    {
        get
        {
            // The properties have getters only, so callers can read them but never assign them.
            // Every value comes from the lookup chain, never from a stored field.
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 57944), resourceCulture);
        }
    }
    
    public static string ResourceText072
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63122), resourceCulture);
        }
    }
    
    /// <summary>
    /// Because the whole chain runs on each access, a caller that needs this text many times, for
    /// example inside a loop, can read the property once into a local variable.
    /// </summary>
    public static string ResourceText082
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60589), resourceCulture);
        }
    }
    
    public static string ResourceText092
    {
        get
        {
            // SingletonHolder3635 is written with global:: and resolves from the root namespace.
            // The two Internal references beside it are not written that way, so they resolve
            // against the enclosing namespaces, searched from the innermost outward.
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 58303), resourceCulture);
        }
    }
    
    public static string ResourceText102
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60995), resourceCulture);
        }
    }
    
    /// <summary>
    /// Internal.StringResourceDecoder is looked up first as
    /// SoldeVik.TelroDor.Tools.Resources.Internal, then in each outer namespace in turn. Adding a
    /// namespace or type named Internal closer in would silently change which decoder every getter
    /// binds to.
    /// </summary>
    public static string ResourceText112
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62328), resourceCulture);
        }
    }
    
    public static string ResourceText122
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60359), resourceCulture);
        }
    }
    
    public static string ResourceText132
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 59652), resourceCulture);
        }
    }
    
    /// <summary>
    /// The argument SoldeVik.TelroDor.Internal.ResourceManagerProvider also lacks global::. A
    /// namespace or type named SoldeVik declared inside an enclosing namespace would capture this
    /// reference for all properties at once.
    /// </summary>
    public static string ResourceText142
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61129), resourceCulture);
        }
    }
    
    public static string ResourceText152
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61259), resourceCulture);
        }
    }
    
    public static string ResourceText162
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 58579), resourceCulture);
        }
    }
    
    public static string ResourceText172
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60090), resourceCulture);
        }
    }

    /// <summary>
    /// To add an entry, copy this getter, give the property a new name and pass a number no other
    /// property uses. A duplicate number would make two properties issue identical calls.
    /// </summary>
    public static string ResourceText182
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61596), resourceCulture);
        }
    }
    
    public static string ResourceText192
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 59845), resourceCulture);
        }
    }
    
    public static string ResourceText202
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63606), resourceCulture);
        }
    }
    
    public static string ResourceText212
    {
        get
        {
            // The class is static-accessed and sealed partial, so these properties need no
            // instance. Other members of the same class, such as resourceCulture, are shared with
            // these getters at compile time.
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 58606), resourceCulture);
        }
    }
    
    public static string ResourceText222
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63577), resourceCulture);
        }
    }
    
    public static string ResourceText232
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61037), resourceCulture);
        }
    }

    /// <summary>
    /// The property names are public, and callers bind to them by name. Renaming one, even while
    /// keeping its number, breaks every caller of the old name, while changing only the number
    /// keeps callers compiling but changes what they receive.
    /// </summary>
    public static string ResourceText242
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61624), resourceCulture);
        }
    }

    public static string ResourceText252
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63140), resourceCulture);
        }
    }
    
    public static string ResourceText262
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61477), resourceCulture);
        }
    }
    
    public static string ResourceText272
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 59320), resourceCulture);
        }
    }
    
    public static string ResourceText282
    {
        get
        {
            // At 63739 this is the largest number in the set. The smallest is 57426, used by
            // ResourceText362, and every other property passes a value between the two.
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63739), resourceCulture);
        }
    }
    
    public static string ResourceText292
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63126), resourceCulture);
        }
    }
    
    public static string ResourceText302
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62418), resourceCulture);
        }
    }
    
    public static string ResourceText312
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61605), resourceCulture);
        }
    }
    
    public static string ResourceText322
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62758), resourceCulture);
        }
    }
    
    /// <summary>
    /// Nothing in the getter checks the value GetString returns. Whatever it yields for this key
    /// and culture, including any empty or missing result, goes straight to the caller.
    /// </summary>
    public static string ResourceText332
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 59815), resourceCulture);
        }
    }
    
    public static string ResourceText342
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61458), resourceCulture);
        }
    }
    
    public static string ResourceText352
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 58286), resourceCulture);
        }
    }
    
    public static string ResourceText362
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 57426), resourceCulture);
        }
    }
    
    public static string ResourceText372
    {
        get
        {
            // This getter follows the same left-to-right order as the others. A failure in
            // GetResourceManager means Decrypt is never called for 61424 on that read.
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61424), resourceCulture);
        }
    }
    
    public static string ResourceText382
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 62119), resourceCulture);
        }
    }
    
    public static string ResourceText392
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61000), resourceCulture);
        }
    }
    
    public static string ResourceText402
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 61246), resourceCulture);
        }
    }
    
    /// <summary>
    /// Reads are independent of one another. Reading this property never affects what any other
    /// property returns, apart from effects inside the called helpers, which this getter does not
    /// control.
    /// </summary>
    public static string ResourceText412
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 59046), resourceCulture);
        }
    }
    
    public static string ResourceText422
    {
        get
        {
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 63269), resourceCulture);
        }
    }
    
    public static string ResourceText432
    {
        get
        {
            // ResourceText432 is the last property and passes 60470. The closing brace that
            // follows ends this part of the partial class, so any new entry belongs above it with
            // its own unused number.
            return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager(), Internal.StringResourceDecoder.Decrypt("", 60470), resourceCulture);
        }
    }
}
