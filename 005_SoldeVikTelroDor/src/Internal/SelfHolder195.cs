namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder195
{
    public static KmlFolder fjin(KmlFeature parent) => new KmlFolder(parent);
}
