namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2194
    {
        public static Envelope2 CreateEnvelope(double minX, double maxX, double minY, double maxY) => new Envelope2(minX, maxX, minY, maxY);
    }
}
