namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder332
    {
        public static float pmb() => DisplayHelper.GetDpi();
    }
}
