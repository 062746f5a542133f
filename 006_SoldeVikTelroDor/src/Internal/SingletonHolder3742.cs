namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3742
    {
        public static ErrorInfo sse() => new ErrorInfo();
    }
}
