using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder039
    {
        public static FieldType GetFieldType(AttributeField field) => field.FieldType;
    }
}
