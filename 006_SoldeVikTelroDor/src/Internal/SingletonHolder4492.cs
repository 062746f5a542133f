using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4492
    {
        public static Type sxy(Type type) => DelegateBridge.GetNativeType(type);
    }
}
