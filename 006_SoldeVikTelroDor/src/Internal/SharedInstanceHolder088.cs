using System.Threading;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder088
    {
        public static void tls(SynchronizationContext context, SendOrPostCallback callback, object state) => context.Post(callback, state);
    }
}
