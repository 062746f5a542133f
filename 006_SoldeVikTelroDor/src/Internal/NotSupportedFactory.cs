using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class NotSupportedFactory
    {
        public static NotSupportedException Create() => new NotSupportedException();
    }
}
