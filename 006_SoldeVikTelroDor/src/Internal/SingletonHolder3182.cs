using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3182
    {
        public static ExternalException snw() => new ExternalException();
    }
}
