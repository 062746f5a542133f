using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ThreadIdProvider
{
    public static int ebo() => Environment.CurrentManagedThreadId;
}
