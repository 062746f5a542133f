using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ayf
{
    public static Type gwc(Type type) => type.GetElementType();
}
