namespace SoldeVik.TelroDor.Internal
{
    internal static class StageCodes
    {
        public static long ToCode(Stage stage) => (long)stage;
    }
}
