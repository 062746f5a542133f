using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3432
    {
        public static NotSupportedException CreateException(string message) => new NotSupportedException(message);
    }
}
