namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder022
    {
        public static object GetDefaultValue(AttributeField field) => field.Value;
    }
}
