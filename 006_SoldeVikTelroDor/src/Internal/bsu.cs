namespace SoldeVik.TelroDor.Internal
{
    internal static class bsu
    {
        public static void qgo(KmlObject item, string id) => item.Id = id;
    }
}
