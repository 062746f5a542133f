namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2283
    {
        public static KmlFeature vky(KmlFeature feature) => feature.Parent;
    }
}
