using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder002
    {
        public static Type GetValueType(SimpleField field) => field.FieldType;
    }
}
