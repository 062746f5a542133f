// Stand-in for the licence server, which can't be had here: it holds no key, so it refuses every activation.
namespace LicenseServer
{
    public static class ActivationServer
    {
        /// <summary>
        /// The answer for a key the server doesn't hold (ActivationError.CDKeyNotFound of the licensing library).
        /// </summary>
        public const int KeyNotFound = 2;

        /// <summary>
        /// Activates a key for a user and a machine; on success the licence data comes back.
        /// </summary>
        public static int Activate(string key, string userName, string email, string machineId, int mode, out byte[] licenseData)
        {
            licenseData = null;
            return KeyNotFound;
        }
    }
}
