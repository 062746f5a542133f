namespace SoldeVik.TelroDor.Internal
{
    internal static class fys
    {
        public static double ysq(VertexRecord record) => record.CoordY;
    }
}
