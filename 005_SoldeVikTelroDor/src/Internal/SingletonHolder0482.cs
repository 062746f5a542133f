namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an attribute's field.
/// </summary>
internal static class SingletonHolder0482
{
    public static AttributeDescriptor ekwm(LayerInfo attribute) => attribute.Field;
}
