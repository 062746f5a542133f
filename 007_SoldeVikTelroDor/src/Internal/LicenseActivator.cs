/*
 * Exposes license key listing and activation as thin static wrappers. ParseKeyList forwards to
 * FetchKeyList with a null second string and a count of zero, and FetchKeyList passes the shared
 * store handle to oi.eco. The four activation methods all funnel into Activate. They differ in
 * whether the key fills the activation slot or the release slot, and in whether a code and number
 * are passed along. Activate builds a context from a new session, runs the request, and turns the
 * resulting error value either into a session for the resource or into a thrown exception.
 */
namespace SoldeVik.TelroDor.Internal;

internal static class LicenseActivator
{
    /// <summary>
    /// The meaning of the null second string and zero count is decided by oi.eco, not here.
    /// </summary>
    public static LicenseDetails[] ParseKeyList(
        string text
    )
    {
        return FetchKeyList(text, null, 0);
    }
    public static LicenseDetails[] FetchKeyList(
        string first, string second, int count
    )
    {
        return oi.eco(StoreContext.Handle, first, second, count);
    }
    /// <summary>
    /// The key goes into the activation slot, and no code is passed, with a number of zero.
    /// </summary>
    public static ResourceSession RequestActivation(
        string key, CachedResource resource
    )
    {
        return Activate(key, null, resource, null, 0);
    }
    public static ResourceSession RequestActivationWithKey(
        string key, CachedResource resource, string code, int number
    )
    {
        return Activate(key, null, resource, code, number);
    }
    /// <summary>
    /// The key goes into the release slot, as in ConfirmActivation, but without a code or number.
    /// </summary>
    public static ResourceSession RequestDeactivation(
        string key, CachedResource resource
    )
    {
        return Activate(null, key, resource, null, 0);
    }
    public static ResourceSession ConfirmActivation(
        string key, CachedResource resource, string code, int number
    )
    {
        return Activate(null, key, resource, code, number);
    }
    /// <summary>
    /// In every call from this class, exactly one of activationKey and releaseKey is non-null. The
    /// resource is converted by om.ecw for the request, and the original is passed unchanged to
    /// os.ede to build the returned session.
    /// </summary>
    private static ResourceSession Activate(
        string activationKey, string releaseKey, CachedResource resource, string code, int number
    )
    {
        ActivationContext context = ConnectionFactory.ecu(SessionFactory.ecs());
        ActivationResult result = oo.ecy(context, activationKey, releaseKey, om.ecw(resource), code, number);
        ObriNo.Licensing.Core.ActivationError error = op.eda(result);
        // Only OK returns a value, and every other outcome throws through ot.edg with a message
        // and an error code. ShippingClientNotDefined, HostIDRequired and any unlisted value all
        // fall into the default branch. They are reported as Unknown, so callers cannot tell them
        // apart.
        switch (error)
        {
        case ObriNo.Licensing.Core.ActivationError.OK:
            return os.ede(resource, oq.edc(result));
        case ObriNo.Licensing.Core.ActivationError.ActivationNumberExceeded:
            throw ot.edg(StringDecryptor.DecryptString("", 62032), ObriNo.Licensing.Core.ActivationError.ActivationNumberExceeded);
        case ObriNo.Licensing.Core.ActivationError.CDKeyNotFound:
            throw ot.edg(StringDecryptor.DecryptString("", 57985), ObriNo.Licensing.Core.ActivationError.CDKeyNotFound);
        case ObriNo.Licensing.Core.ActivationError.CDKeyOrUserBlocked:
            throw ot.edg(StringDecryptor.DecryptString("", 58083), ObriNo.Licensing.Core.ActivationError.CDKeyOrUserBlocked);
        case ObriNo.Licensing.Core.ActivationError.IPBlocked:
            throw ot.edg(StringDecryptor.DecryptString("", 61578), ObriNo.Licensing.Core.ActivationError.IPBlocked);
        case ObriNo.Licensing.Core.ActivationError.MaintenanceExpired:
            throw ot.edg(StringDecryptor.DecryptString("", 62477), ObriNo.Licensing.Core.ActivationError.MaintenanceExpired);
        case ObriNo.Licensing.Core.ActivationError.VersionNotFound:
            throw ot.edg(StringDecryptor.DecryptString("", 58220), ObriNo.Licensing.Core.ActivationError.VersionNotFound);
        case ObriNo.Licensing.Core.ActivationError.ConnectionFailed:
            throw ot.edg(StringDecryptor.DecryptString("", 59266), ObriNo.Licensing.Core.ActivationError.ConnectionFailed);
        case ObriNo.Licensing.Core.ActivationError.ShippingClientNotDefined:
        case ObriNo.Licensing.Core.ActivationError.HostIDRequired:
        default:
            throw ot.edg(StringDecryptor.DecryptString("", 63724), ObriNo.Licensing.Core.ActivationError.Unknown);
        }
    }
    private static class ActivationMessages
    {
        public const string ActivationNumberExceeded = "Activation number exceeded";
        public const string CdKeyNotFound = "CDKEY not found";
        public const string CdKeyOrUserBlocked = "CDKEY or User blocked";
        public const string IpBlocked = "IP blocked";
        public const string MaintenanceExpired = "Maintenance expired";
        public const string UnknownError = "Unknown error";
        public const string VersionNotFound = "Version not found";
        public const string ConnectionFailed = "Connection error";
    }
}
