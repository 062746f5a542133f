namespace SoldeVik.TelroDor.Internal
{
    internal static class btm
    {
        public static Icon qhy() => new Icon();
    }
}
