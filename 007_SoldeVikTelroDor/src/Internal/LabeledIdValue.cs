namespace SoldeVik.TelroDor.Internal;

internal static class LabeledIdValue
{
    public static void Set(LabeledId item, int value) => item.Value = value;
}
