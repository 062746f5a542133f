namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2844
{
    public static string GetNegativeMaxDistanceMessage() => Messages.NegativeValuesAreNotVali;
}
