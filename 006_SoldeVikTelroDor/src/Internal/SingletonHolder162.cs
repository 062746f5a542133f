namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder162
    {
        public static string oyz(KmlFeature feature) => feature.QualifiedName;
    }
}
