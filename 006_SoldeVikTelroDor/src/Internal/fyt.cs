namespace SoldeVik.TelroDor.Internal
{
    internal static class fyt
    {
        public static double yss(VertexRecord record) => record.CoordZ;
    }
}
