namespace SoldeVik.TelroDor.Internal;

internal static class KeyMaterialSecondPart
{
    public static void Set(KeyMaterial item, byte[] value) => item.SecondPart = value;
}
