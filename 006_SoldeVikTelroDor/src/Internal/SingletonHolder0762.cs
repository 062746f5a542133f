using ObriNo.Licensing.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0762
    {
        public static ActivationError rvf(LicenseInfo info) => info.ActivationErrorCode;
    }
}
