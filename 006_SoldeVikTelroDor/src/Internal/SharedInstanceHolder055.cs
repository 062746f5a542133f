namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder055
    {
        public static EntityCollection tje(DataRecord record) => (EntityCollection)record.Parent;
    }
}
