using System;
using System.Reflection;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4582
    {
        public static FieldBuilder syq(TypeBuilder type, string name, Type fieldType, FieldAttributes attributes) => type.DefineField(name, fieldType, attributes);
    }
}
