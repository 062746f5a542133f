namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder2722
{
    public static void SetValue(EnumValueParameter<BufferType> parameter, BufferType value) => parameter.Value = value;
}
