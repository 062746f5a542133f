namespace SoldeVik.TelroDor.Internal;

internal static class LabeledIdLabel
{
    public static void Set(LabeledId item, string value) => item.Label = value;
}
