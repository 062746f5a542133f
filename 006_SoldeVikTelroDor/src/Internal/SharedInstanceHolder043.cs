using System.Threading;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder043
    {
        public static SynchronizationContext tie() => SynchronizationContext.Current;
    }
}
