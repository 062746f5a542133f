namespace SoldeVik.TelroDor.Internal
{
    internal static class aqe
    {
        public static ToleranceOptions obe() => new ToleranceOptions();
    }
}
