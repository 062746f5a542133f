using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The descriptor of a field to create like the given one.
/// </summary>
internal static class FieldDescriptorFactory
{
    public static FieldDescriptor dznk(IFieldDefinition field) => new FieldDescriptor
    {
        Name = field.Name,
        Alias = field.AliasName,
        ModelName = field.ModelName,
        Type = field.FieldType,
        DomainFixed = field.IsDomainFixed,
        IsNullable = field.IsNullable,
        IsRequired = field.IsRequired,
        IsEditable = field.IsEditable,
        Length = field.Length,
        Precision = field.Precision,
        Scale = field.Scale,
        DefaultValue = field.DefaultValue,
        Visible = field.IsVisible
    };
}
