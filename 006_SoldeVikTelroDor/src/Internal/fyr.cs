namespace SoldeVik.TelroDor.Internal
{
    internal static class fyr
    {
        public static double yso(VertexRecord record) => record.CoordX;
    }
}
