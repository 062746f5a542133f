using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DateResolver
{
    public static DateTime Invoke(ActivationContext store, string id) => store.GetExpiry(id);
}
