namespace SoldeVik.TelroDor.Internal;

internal static class MachineId
{
    public static int? Get(ResourceSession session) => session.Sequence;
}
