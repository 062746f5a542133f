// Stand-in for the licence server, which can't be had here: it holds no key and no licence, so it refuses every activation.
namespace LicenseServer
{
    public static class ActivationServer
    {
        /// <summary>
        /// The answer for a key the server doesn't hold (ActivationError.CDKeyNotFound of the licensing library).
        /// </summary>
        public const int KeyNotFound = 2;

        /// <summary>
        /// The answer for a trial or demo licence asked without a key, which the server holds for no
        /// product version (ActivationError.VersionNotFound of the licensing library).
        /// </summary>
        public const int VersionNotFound = 6;

        /// <summary>
        /// Activates a key for a user and a machine, or, without a key, hands out a trial or demo
        /// licence (mode); on success the licence data comes back.
        /// </summary>
        public static int Activate(string key, string userName, string email, string machineId, int mode, out byte[] licenseData)
        {
            licenseData = null;
            return key == null ? VersionNotFound : KeyNotFound;
        }
    }
}
