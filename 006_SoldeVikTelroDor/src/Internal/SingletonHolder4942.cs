using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4942
    {
        public static NotSupportedException tbk(string message) => new NotSupportedException(message);
    }
}
