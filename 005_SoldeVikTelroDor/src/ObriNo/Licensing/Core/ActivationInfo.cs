/*
 * Carries the outcome of an activation attempt: an error status and, on success, the raw license
 * bytes. It is a plain holder with no logic.
 */
namespace ObriNo.Licensing.Core
{
    /// <summary>
    /// ActivationInfo is the information after trying to contact the activation server and trying to retrieve the license information
    /// </summary>
    public class ActivationInfo
    {
        private ActivationError _status;
        /// <summary>
        /// The status of the activation request
        /// </summary>
        public ActivationError Status { get => _status; set => _status = value; }
        /// <summary>
        /// The array is stored by reference, not copied.
        /// </summary>
        private byte[] _licenseData;
        /// <summary>
        /// When successfully activated, it will contain the license data. This is the raw response. The library will decrypt the information to show the properties.
        /// </summary>
        public byte[] LicenseData { get => _licenseData; set => _licenseData = value; }
    }
}
