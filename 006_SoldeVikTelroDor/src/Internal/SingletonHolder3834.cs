namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3834
    {
        public static bool xmk(PolylineOptions options) => options.CloseRings;
    }
}
