namespace SoldeVik.TelroDor.Internal
{
    internal static class PathBuilder
    {
        public static string nmv(string first, string second, string third, string fourth) => string.Concat(first, second, third, fourth);
    }
}
