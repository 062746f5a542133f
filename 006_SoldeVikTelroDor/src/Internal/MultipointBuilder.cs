namespace SoldeVik.TelroDor.Internal
{
    internal static class MultipointBuilder
    {
        public static PointSet Build(Point[] points) => new PointSet(points);
    }
}
