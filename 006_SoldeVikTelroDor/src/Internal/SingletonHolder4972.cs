using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4972
    {
        public static ArgumentOutOfRangeException tbq(string message) => new ArgumentOutOfRangeException(message);
    }
}
