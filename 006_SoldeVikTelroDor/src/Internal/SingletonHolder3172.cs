using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3172
    {
        public static InvalidOperationException snu() => new InvalidOperationException();
    }
}
