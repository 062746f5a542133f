namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3334
{
    public static AlignmentJob ffki(ProgressCallbackOptional progress) => new AlignmentJob(progress);
}
