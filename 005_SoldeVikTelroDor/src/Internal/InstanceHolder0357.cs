namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0357
{
    public static EngineException fgai(int code) => new EngineException(code);
}
