namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder194
{
    public static Document fjil(KmlFeature parent) => new Document(parent);
}
