namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder4492
{
    public static FieldCapitalizationSettings dvro(int index) => new FieldCapitalizationSettings(index);
    public static FieldCapitalizationSettings Create(int index) => new FieldCapitalizationSettings(index);
}
