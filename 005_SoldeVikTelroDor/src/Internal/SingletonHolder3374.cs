namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3374
{
    public static void ffkq(AlignmentJob job, AlignmentOptions2 options) => job.SetOptions(options);
}
