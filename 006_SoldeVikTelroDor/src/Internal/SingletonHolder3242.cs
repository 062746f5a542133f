using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3242
    {
        public static InvalidOperationException soi(string message) => new InvalidOperationException(message);
    }
}
