using System;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4098
{
    public static void cucw(object item) => GC.SuppressFinalize(item);
}
