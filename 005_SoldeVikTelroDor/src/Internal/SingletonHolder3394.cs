namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3394
{
    public static void ffku(AlignmentJob job, Envelope3 extent) => job.SetFrame(extent);
}
