namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0693
{
    public static string GetMessage() => Messages.OutputMustDifferFromInput;
    public static string CreateOutputErrorMessage() => Messages.OutputMustDifferFromInput;
    public static string GetOutputConflictMessage() => Messages.OutputMustDifferFromInput;
    public static string GetIncompatibleOutputMessage() => Messages.OutputMustDifferFromInput;
}
