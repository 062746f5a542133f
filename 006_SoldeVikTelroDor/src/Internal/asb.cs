namespace SoldeVik.TelroDor.Internal
{
    internal static class asb
    {
        public static int oez(DataRecord record) => record.GetHashCode();
    }
}
