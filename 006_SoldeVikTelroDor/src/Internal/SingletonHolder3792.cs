using ObriNo.Licensing.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3792
    {
        public static void sso(LicenseInfo info, ActivationError value) => info.ActivationErrorCode = value;
    }
}
