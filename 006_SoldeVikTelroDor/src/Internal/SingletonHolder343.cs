namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder343
    {
        public static void pmx(KmlFeature feature, string name) => feature.Name = name;
    }
}
