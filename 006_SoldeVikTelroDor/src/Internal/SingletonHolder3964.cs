namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3964
    {
        public static ToolOptions xnk() => new ToolOptions();
    }
}
