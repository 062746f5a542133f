using System;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4522
    {
        public static CustomAttributeBuilder sye(Type type) => DelegateBridge.GetMarshalAttribute(type);
    }
}
