using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class NamedFieldFactory
    {
        public static NamedField Create(string name, FieldType fieldType) => new NamedField(name, fieldType);
    }
}
