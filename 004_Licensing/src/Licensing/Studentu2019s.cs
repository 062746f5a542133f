/*
 * Declares the license states, an activation-result handler signature, a one-method license check
 * contract, and static holders for shared license state.
 */
namespace Licensing
{
    public enum LicenseState
    {
        /// <summary>
        /// Default numbering makes this zero, so an unassigned LicenseState reads as not found,
        /// never valid.
        /// </summary>
        eStatusLicenseNotFound,
        eStatusLicenseExpired,
        eStatusLicenseLoadError,
        eStatusValid
    }

    internal delegate void LicenseCheckHandler(object sender, ActivationEventArgs e);

    internal interface ILicenseCheck
    {
        void Check(string value);
    }

    internal static class LicenseHolder2
    {
        public static ILicenseService Current;
    }

    internal static class LicenseService
    {
        private static ILicenseCheck _check;
        private static bool _initialized;
    }
}
