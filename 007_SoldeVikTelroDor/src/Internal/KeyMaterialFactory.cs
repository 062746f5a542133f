namespace SoldeVik.TelroDor.Internal;

internal static class KeyMaterialFactory
{
    public static KeyMaterial Create() => new KeyMaterial();
}
