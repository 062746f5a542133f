using System.Resources;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder131
    {
        public static ResourceManager tpa() => SoldeVik.TelroDor.Licensing.Resources.ResourceSource;
    }
}
