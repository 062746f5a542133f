namespace SoldeVik.TelroDor.Internal
{
    internal static class LengthProvider
    {
        public static int ngv(string text) => text.Length;
    }
}
