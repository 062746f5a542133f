/*
 * Keeps the fixed English texts for activation failures as compile-time constants in a nested
 * class. They cover an exceeded activation count, an unknown key, blocked keys, users or IPs,
 * expired maintenance, a missing version, connection errors and an unknown fallback.
 */
using ObriNo.Licensing.Core;

namespace Licensing
{
    internal static class ErrorMessages
    {
        private static class Texts
        {
            public const string ActivationLimitExceeded = "Activation number exceeded";

            public const string CdkeyNotFound = "CDKEY not found";

            public const string CdkeyOrUserBlocked = "CDKEY or User blocked";

            public const string IpBlocked = "IP blocked";

            public const string MaintenanceExpired = "Maintenance expired";

            public const string UnknownError = "Unknown error";

            public const string VersionNotFound = "Version not found";

            public const string ConnectionError = "Connection error";
        }

        public static string Get(ActivationError error)
        {
            switch (error)
            {
                case ActivationError.ActivationNumberExceeded: return Texts.ActivationLimitExceeded;
                case ActivationError.CDKeyNotFound: return Texts.CdkeyNotFound;
                case ActivationError.CDKeyOrUserBlocked: return Texts.CdkeyOrUserBlocked;
                case ActivationError.IPBlocked: return Texts.IpBlocked;
                case ActivationError.MaintenanceExpired: return Texts.MaintenanceExpired;
                case ActivationError.VersionNotFound: return Texts.VersionNotFound;
                case ActivationError.ConnectionFailed: return Texts.ConnectionError;
                default: return Texts.UnknownError;
            }
        }
    }
}
