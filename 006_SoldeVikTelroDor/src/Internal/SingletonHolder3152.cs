using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3152
    {
        public static UnauthorizedAccessException snq() => new UnauthorizedAccessException();
    }
}
