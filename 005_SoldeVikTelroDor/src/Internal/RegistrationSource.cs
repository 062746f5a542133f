namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the fields of a GPX context's feature type.
/// </summary>
internal static class RegistrationSource
{
    public static AttributeDescriptor[] fiha(GpxContext context) => context.Schemas;
}
