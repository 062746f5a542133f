namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3854
    {
        public static bool xmo(PolylineOptions options) => options.RemoveDuplicates;
    }
}
