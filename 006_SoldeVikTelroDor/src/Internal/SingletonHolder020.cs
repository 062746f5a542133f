namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder020
    {
        public static object GetId(KmlObject item) => item.Id;
    }
}
