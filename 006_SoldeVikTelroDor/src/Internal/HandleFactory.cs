namespace SoldeVik.TelroDor.Internal
{
    internal static class HandleFactory
    {
        public static HandleSource yhk() => new HandleSource();
    }
}
