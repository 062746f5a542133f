namespace SoldeVik.TelroDor.Internal
{
    internal static class brg
    {
        public static BalloonStyle qdm() => new BalloonStyle();
    }
}
