namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The default message of a ParameterException: a hidden text that the part doesn't hold, so none (the exception's own default message).
/// </summary>
internal static class SelfInstanceHolder434
{
    public static string GetDefaultMessage() => null;
}
