namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4064
    {
        public static void xoe(Transform transform, Envelope2 origin) => transform.Origin = origin;
    }
}
