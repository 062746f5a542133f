namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4904
    {
        public static int xuq(FeatureBlockSource source, PolylineGeometry polyline) => source.WriteBlock(polyline);
    }
}
