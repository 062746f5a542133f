namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder215
    {
        public static StyleDefinition pdb() => new StyleDefinition();
    }
}
