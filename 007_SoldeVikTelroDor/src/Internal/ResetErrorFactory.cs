using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ResetErrorFactory
{
    public static NotSupportedException ebq() => new NotSupportedException();
}
