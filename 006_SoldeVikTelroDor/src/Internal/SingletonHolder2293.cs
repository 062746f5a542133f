namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2293
    {
        public static string vla(KmlFeature feature) => feature.Name;
    }
}
