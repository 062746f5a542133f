using ObriNo.Licensing.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0792
    {
        public static ActivationFailure rvl(string message, ActivationError error) => new ActivationFailure(message, error);
    }
}
