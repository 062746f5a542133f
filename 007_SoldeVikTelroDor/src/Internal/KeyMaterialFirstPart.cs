namespace SoldeVik.TelroDor.Internal;

internal static class KeyMaterialFirstPart
{
    public static void Set(KeyMaterial item, byte[] value) => item.FirstPart = value;
}
