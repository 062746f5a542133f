namespace SoldeVik.TelroDor.Internal
{
    internal static class IntRefReader
    {
        public static string ngh(ref int value) => value.ToString();
    }
}
