/*
 * Reports the host as available once a shared token is non-null.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FrameworkModuleHelper
    {
        public static bool IsHostAvailable { get { return SoldeVikTokens.GoogleMapsPlatformToken != null; } }
    }
}
