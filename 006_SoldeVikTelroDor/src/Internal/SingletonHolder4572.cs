using System;
using System.Reflection.Emit;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4572
    {
        public static Type syo(TypeBuilder type) => type.CreateType();
    }
}
