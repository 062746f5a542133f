namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5002
    {
        public static int tbw(StatusCodeAttribute attribute) => attribute.Code;
    }
}
