using SoldeVik.Core.Data;
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

internal static class FieldDescriptorFactory
{
    public static FieldDescriptor dznk(IFieldDefinition field) => FieldDescriptorMapper.FromField(field);
}
