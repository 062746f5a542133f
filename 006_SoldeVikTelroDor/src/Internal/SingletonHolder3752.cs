namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3752
    {
        public static void ssg(ErrorInfo info, string value) => info.Message = value;
    }
}
