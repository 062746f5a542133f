namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4004
{
    public static NativeContext ffpm(int solver) => new NativeContext(solver);
}
