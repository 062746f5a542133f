namespace SoldeVik.TelroDor.Internal;

internal static class SessionFactory
{
    public static CallResult ecs() => LicenseEngine.NativeEngine.Load<CallResult>();
}
