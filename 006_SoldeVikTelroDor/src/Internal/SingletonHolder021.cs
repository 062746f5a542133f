namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder021
    {
        public static object GetTargetId(KmlObject item) => item.ParentId;
    }
}
