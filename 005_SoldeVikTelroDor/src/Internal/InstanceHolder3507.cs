using System;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder3507
{
    public static Type cski(Type type) => type.GetGenericTypeDefinition();
}
