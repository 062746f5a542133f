using System;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder206
{
    public static NotSupportedException cqlm() => new NotSupportedException();
}
