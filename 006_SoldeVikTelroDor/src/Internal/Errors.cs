namespace SoldeVik.TelroDor.Internal
{
    internal static class Errors
    {
        public static DataException FromCode(int code) => new DataException(code, null);
    }
}
