namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0554
    {
        public static EnvelopeBounds Create(double minX, double minY, double maxX, double maxY) => new EnvelopeBounds(minX, minY, maxX, maxY);
    }
}
