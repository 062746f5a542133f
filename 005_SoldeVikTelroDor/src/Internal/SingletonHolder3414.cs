namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3414
{
    public static void ffky(AlignmentJob job) => job.WriteOutput();
}
